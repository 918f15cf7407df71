/*
 * Builds the main window from two tab pages and a tray icon, and turns a user close into hiding.
 * The setting is read afresh on every close, so a change on the Settings page takes effect at
 * once. A double-click on the tray icon brings the hidden window back.
 */
using System;
using System.Windows.Forms;
using Util;

namespace JalmeNix
{
    /// <summary>
    /// Main window holding the Scan Report and Settings pages. When the Settings page's
    /// minimise-on-exit setting is on, closing hides the window to the system tray.
    /// </summary>
    public class MainForm : Form
    {
        private TabControl tabPages;
        private TabPage tabScanReport;
        private TabPage tabSettings;
        private NotifyIcon trayIcon;

        public MainForm()
        {
            this.tabPages = new TabControl();
            this.tabScanReport = new TabPage("Scan Report");
            this.tabSettings = new TabPage("Settings");
            this.trayIcon = new NotifyIcon();
            this.tabScanReport.Controls.Add(new ScanReport());
            this.tabSettings.Controls.Add(new LSSettings());
            this.tabPages.Controls.Add(this.tabScanReport);
            this.tabPages.Controls.Add(this.tabSettings);
            this.tabPages.Dock = DockStyle.Fill;
            // Takes the icon the form has at this point, which is the default form icon because
            // none has been set yet.
            this.trayIcon.Icon = this.Icon;
            this.trayIcon.Text = "JalmeNix";
            this.trayIcon.DoubleClick += new EventHandler(this.trayIcon_DoubleClick);
            this.ClientSize = new System.Drawing.Size(650, 425);
            this.Controls.Add(this.tabPages);
            this.Text = "JalmeNix";
            this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing && SettingsManager.IsMinimizeOnExit())
            {
                // Cancelling keeps the form, and with it Application.Run, alive. The icon appears
                // only now, so it never shows beside a visible window.
                e.Cancel = true;
                this.Hide();
                this.trayIcon.Visible = true;
            }
            else
            {
                // Any other close, such as a system shutdown or a close with the setting off,
                // removes the icon so that it does not linger in the tray.
                this.trayIcon.Dispose();
            }
        }

        private void trayIcon_DoubleClick(object sender, EventArgs e)
        {
            this.trayIcon.Visible = false;
            this.Show();
        }
    }
}
