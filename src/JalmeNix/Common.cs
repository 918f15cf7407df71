/*
 * Checks that the antivirus definition files are present and shows modal notification dialogs,
 * plus two plain property holders for scan results and exclusions. CheckThreatDefinitions looks
 * for a fixed set of four files in a "database" folder under the process's current working
 * directory, so the answer depends on where the process was started rather than where the
 * executable lives. The ShowNotification overloads build a NotificationBox, turn WinForms button
 * choices into its own notification type, show it modally and dispose of it once it closes.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace JalmeNix
{
    public class Common
    {
        #region World Wide Variables

        /// <summary>
        /// Returns false as soon as the folder or any one of the four files is missing, and true
        /// only when all of them exist. Only existence is checked, not content.
        /// </summary>
        public static bool CheckThreatDefinitions()
        {
            String strPath = Directory.GetCurrentDirectory() + "/database";
            String[] threatDefFiles = {"bytecode.cvd", "daily.cvd", "main.cvd", "safebrowsing.cvd"};

            if (!Directory.Exists(strPath))
            {
                return false;
            }
            foreach (String cur in threatDefFiles)
            {
                if (!File.Exists(strPath + "/" + cur))
                {
                    return false;
                }
            }
            return true;
        }


        #endregion

        #region Common Methods
        /// <summary>
        /// Shows the box with whatever NotificationType it has by default. Disposal happens after
        /// ShowDialog returns, so the DialogResult handed back is already complete.
        /// </summary>
        public static DialogResult ShowNotification(String message)
        {
            NotificationBox nb = new NotificationBox(message);
            using (nb)
                return nb.ShowDialog();
        }

        public static DialogResult ShowNotification(String message, String title, MessageBoxButtons messageType)
        {
            NotificationBox nb = new NotificationBox(message);
            // Buttons without a matching type, such as YesNoCancel or RetryCancel, fall to the
            // default and get an OK-only box.
            switch (messageType)
            {
                case MessageBoxButtons.OKCancel:
                    nb.NotificationType = MessageNotificationType.OKCANCEL;
                    break;
                case MessageBoxButtons.YesNo:
                    nb.NotificationType = MessageNotificationType.YESNO;
                    break;
                case MessageBoxButtons.OK:
                    nb.NotificationType = MessageNotificationType.OKONLY;
                    break;
                default:
                    nb.NotificationType = MessageNotificationType.OKONLY;
                    break;
            }
            using (nb)
                return nb.ShowDialog();
        }

        public static DialogResult ShowNotification(String message, String title, MessageBoxButtons messageType, MessageBoxIcon icon)
        {
            NotificationBox nb = new NotificationBox(message);
            switch (messageType)
            {
                case MessageBoxButtons.OKCancel:
                    nb.NotificationType = MessageNotificationType.OKCANCEL;
                    break;
                case MessageBoxButtons.YesNo:
                    nb.NotificationType = MessageNotificationType.YESNO;
                    break;
                case MessageBoxButtons.OK:
                    nb.NotificationType = MessageNotificationType.OKONLY;
                    break;
                default:
                    nb.NotificationType = MessageNotificationType.OKONLY;
                    break;
            }
            using (nb)
                return nb.ShowDialog();
        }
        #endregion
    }

    /// <summary>
    /// Plain holder for one detection: the file path, the name reported for it and a cleanup status
    /// text.
    /// </summary>
    public class Infections
    {
        public string FilePath { get; set; }
        public string VirusName { get; set; }
        public string CleanupStatus { get; set; }
    }

    public class ExclusionItem
    {
        public string Path { get; set; }
        public string Type { get; set; }
    }
}
