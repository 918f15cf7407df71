/*
 * Builds a fixed-size modal prompt whose buttons follow NotificationType. Buttons are added in
 * OnLoad rather than in the constructor, so callers set NotificationType after construction and
 * before ShowDialog. The DialogResult of the pressed button closes the dialog and is what
 * ShowDialog returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JalmeNix
{
    /// <summary>
    /// Modal message box of the program. ShowDialog returns the DialogResult of the button pressed.
    /// </summary>
    public class NotificationBox : Form
    {
        private Label lblMessage;
        private FlowLayoutPanel pnlButtons;

        public MessageNotificationType NotificationType { get; set; }

        public NotificationBox(String message)
        {
            this.lblMessage = new Label();
            this.pnlButtons = new FlowLayoutPanel();
            this.lblMessage.Location = new Point(12, 12);
            this.lblMessage.Size = new Size(356, 70);
            this.lblMessage.Text = message;
            this.pnlButtons.Dock = DockStyle.Bottom;
            // Right to left: the first button added sits at the far right, so Cancel and No end up
            // to the right of OK and Yes.
            this.pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            this.pnlButtons.Height = 36;
            this.ClientSize = new Size(380, 122);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "JalmeNix";
        }

        protected override void OnLoad(EventArgs e)
        {
            switch (NotificationType)
            {
                case MessageNotificationType.OKCANCEL:
                    AddButton("Cancel", DialogResult.Cancel);
                    AddButton("OK", DialogResult.OK);
                    break;
                case MessageNotificationType.YESNO:
                    AddButton("No", DialogResult.No);
                    AddButton("Yes", DialogResult.Yes);
                    break;
                // OKONLY and any other value give a single OK button.
                default:
                    AddButton("OK", DialogResult.OK);
                    break;
            }
            base.OnLoad(e);
        }

        private void AddButton(String text, DialogResult result)
        {
            Button btn = new Button();
            btn.Text = text;
            btn.DialogResult = result;
            this.pnlButtons.Controls.Add(btn);
            // Each new button replaces the previous one as AcceptButton, so Enter presses the
            // leftmost button: OK or Yes.
            this.AcceptButton = btn;
        }
    }
}
