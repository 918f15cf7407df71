/*
 * A user control showing scanned threats in a two-column list, with even rows shaded, and setting
 * up its Fix Now and Buy Now buttons and side image from the registration status when it loads.
 * The constructor builds the layout, attaches a list extender and fills the list with ten rows. On
 * load, a failed registration check shows a notification and leaves Fix Now disabled.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Util;

namespace JalmeNix
{
    public class ScanReport : UserControl
    {
        private IContainer components;
        private Panel pnlScanSummary;
        private Label label2;
        private ListView ivThreats;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private PictureBox pbxAdv;
        private Button btnBuyNow;
        private Button btnFixNow;

        /// <summary>
        /// Frees the designer components only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlScanSummary = new System.Windows.Forms.Panel();
            this.btnBuyNow = new System.Windows.Forms.Button();
            this.btnFixNow = new System.Windows.Forms.Button();
            this.pbxAdv = new System.Windows.Forms.PictureBox();
            this.ivThreats = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlScanSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxAdv)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlScanSummary
            // 
            this.pnlScanSummary.BackColor = System.Drawing.Color.Transparent;
            this.pnlScanSummary.BackgroundImage = global::JalmeNix.Properties.Resources.PanelBG_Plain1;
            this.pnlScanSummary.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pnlScanSummary.Controls.Add(this.btnBuyNow);
            this.pnlScanSummary.Controls.Add(this.btnFixNow);
            this.pnlScanSummary.Controls.Add(this.pbxAdv);
            this.pnlScanSummary.Controls.Add(this.ivThreats);
            this.pnlScanSummary.Controls.Add(this.label2);
            this.pnlScanSummary.Location = new System.Drawing.Point(4, 14);
            this.pnlScanSummary.Name = "pnlScanSummary";
            this.pnlScanSummary.Size = new System.Drawing.Size(613, 370);
            this.pnlScanSummary.TabIndex = 0;
            // 
            // btnBuyNow
            // 
            this.btnBuyNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBuyNow.Image = global::JalmeNix.Properties.Resources.buy_now_active;
            this.btnBuyNow.Location = new System.Drawing.Point(260, 247);
            this.btnBuyNow.Name = "btnBuyNow";
            this.btnBuyNow.Size = new System.Drawing.Size(100, 34);
            this.btnBuyNow.TabIndex = 39;
            this.btnBuyNow.UseVisualStyleBackColor = true;
            // 
            // btnFixNow
            // 
            this.btnFixNow.Enabled = false;
            this.btnFixNow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFixNow.Image = global::JalmeNix.Properties.Resources.fix_now1;
            this.btnFixNow.Location = new System.Drawing.Point(107, 247);
            this.btnFixNow.Name = "btnFixNow";
            this.btnFixNow.Size = new System.Drawing.Size(100, 34);
            this.btnFixNow.TabIndex = 38;
            this.btnFixNow.UseVisualStyleBackColor = true;
            // 
            // pbxAdv
            // 
            this.pbxAdv.BackgroundImage = global::JalmeNix.Properties.Resources.sidebar;
            this.pbxAdv.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbxAdv.Image = global::JalmeNix.Properties.Resources.sidebar_text;
            this.pbxAdv.Location = new System.Drawing.Point(451, 3);
            this.pbxAdv.Name = "pbxAdv";
            this.pbxAdv.Size = new System.Drawing.Size(158, 356);
            this.pbxAdv.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbxAdv.TabIndex = 37;
            this.pbxAdv.TabStop = false;
            // 
            // ivThreats
            // 
            this.ivThreats.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ivThreats.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                this.columnHeader1,
                this.columnHeader2});
            this.ivThreats.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ivThreats.FullRowSelect = true;
            this.ivThreats.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.ivThreats.Location = new System.Drawing.Point(7, 75);
            this.ivThreats.MultiSelect = false;
            this.ivThreats.Name = "ivThreats";
            this.ivThreats.Size = new System.Drawing.Size(441, 150);
            this.ivThreats.TabIndex = 36;
            this.ivThreats.UseCompatibleStateImageBehavior = false;
            this.ivThreats.View = System.Windows.Forms.View.Details;
            this.ivThreats.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.ivThreats_DrawSubItem);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Threat";
            this.columnHeader1.Width = 150;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Affected File";
            this.columnHeader2.Width = 270;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(4, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(142, 18);
            this.label2.TabIndex = 35;
            this.label2.Text = "Threats Identified:";
            // 
            // ScanReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlScanSummary);
            this.Name = "ScanReport";
            this.Size = new System.Drawing.Size(636, 394);
            this.Load += new System.EventHandler(this.ScanReport_Load);
            this.pnlScanSummary.ResumeLayout(false);
            this.pnlScanSummary.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxAdv)).EndInit();
            this.ResumeLayout(false);

        }
        public ScanReport()
        {
            InitializeComponent();
            ivThreats.FullRowSelect = true;
            new CustomControls.ListViewExtender(ivThreats);

            // Fills ten rows, item0 to item9, each with its index as the Affected File text, so
            // row 3 reads "item3" and "3".
            for (int i = 0; i < 10; i++)
            {
                ListViewItem item = ivThreats.Items.Add("item" + i);
                item.SubItems.Add(i.ToString());
            }
        }

        private void ivThreats_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            // Shades even rows only (0, 2, 4, ...), giving alternating row colours. The colour is set
            // only once: setting it repaints the row, which would draw it again without end.
            if (e.ItemIndex % 2 == 0 && e.SubItem.BackColor != Color.FromArgb(0xFC, 0xEF, 0xD5))
            {
                e.SubItem.BackColor = Color.FromArgb(0xFC, 0xEF, 0xD5);
            }
        }

        private void ScanReport_Load(object sender, System.EventArgs e)
        {
            // Runs once, when the page loads, so the status check and its notification are shown
            // once.
            RegistrationStatus rs = RegistrationManager.CheckRegistrationStatus();
            // Expired and Invalid_Registration skip this branch, so Fix Now stays disabled as
            // InitializeComponent left it.
            if (rs != RegistrationStatus.Expired && rs != RegistrationStatus.Invalid_Registration)
            {
                switch (rs)
                {
                    case RegistrationStatus.Not_Registered:
                        Common.ShowNotification(Constants.TRIAL_PERIOD_MESSAGE);
                        break;
                    // Any status other than Not_Registered hides the side image and Buy Now.
                    default:
                        pbxAdv.Visible = false;
                        btnBuyNow.Visible = false;
                        break;

                }
                // Reached for the trial status and all other non-failed statuses alike, so Fix Now
                // is enabled in both cases.
                btnFixNow.Visible = true;
                btnFixNow.Enabled = true;
                btnFixNow.Image = Properties.Resources.fix_now_active;
            }
            else
            {
                Common.ShowNotification(Constants.VALIDATION_EXPIRED_MESSAGE);
            }

        }

    }
}
