/*
 * Provides a settings panel where the user turns minimise-on-close, start-up loading and automatic
 * scanning on or off, picks a scan interval, and manages a list of excluded files and folders. The
 * constructor builds the controls, adds a clickable button column to the exclusion list and fills
 * that list from ConfigurationManager. The Load handler then applies the registration status and
 * reads the saved settings through SettingsManager. Each checkbox and radio button writes its
 * change back through SettingsManager as soon as CheckedChanged fires, so there is no separate
 * save step. Exclusion adds and removes go through ConfigurationManager and, when they succeed,
 * rebuild the whole list; the IsApplicationActive flag set by the registration check decides
 * whether rows may be removed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CustomControls;
using JalmeNix.Properties;
using Util;

namespace JalmeNix
{
	/// <summary>
	/// User control for the settings panel; it keeps the standard checkbox and radio controls but
	/// paints its own glyphs over them in Paint handlers.
	/// </summary>
	public class LSSettings : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Owns the three ImageLists created in InitializeComponent, so disposing it in Dispose
		/// releases them along with the control.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox chkMinimize;
		private System.Windows.Forms.CheckBox chkAutoLoad;
		private System.Windows.Forms.CheckBox chkAutoScan;
		/// <summary>
		/// Image 0 is the checked glyph and image 1 the unchecked one; the three checkbox Paint
		/// handlers rely on that order.
		/// </summary>
		private System.Windows.Forms.ImageList imlCheckBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.RadioButton rdoDaily;
		private System.Windows.Forms.RadioButton rdoWeekly;
		private System.Windows.Forms.RadioButton rdoBiWeekly;
		private System.Windows.Forms.RadioButton rdoMonthly;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Column 0 shows the excluded path; column 1 becomes a button column in the constructor,
		/// and clicking it removes the row's entry.
		/// </summary>
		private System.Windows.Forms.ListView ivIgnoreList;
		/// <summary>
		/// Same index rule as imlCheckBox: 0 for a checked radio, 1 for an unchecked one.
		/// </summary>
		private System.Windows.Forms.ImageList imlRadioBtn;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Button btnBrowseFile;
		/// <summary>
		/// Sidebar picture, hidden only when the registration check returns a status other than
		/// expired, invalid or not registered.
		/// </summary>
		private System.Windows.Forms.PictureBox pbxAdv;
		private System.Windows.Forms.Button btnBrowseFolder;
		private System.Windows.Forms.ImageList imageList1;
		/// <summary>
		/// False only after the Load handler finds an expired or invalid registration; while false,
		/// the remove button in the list does nothing.
		/// </summary>
		private bool IsApplicationActive;

		public LSSettings ()
		{
			// Starts true so that row removal works until the registration check in the Load
			// handler says otherwise.
			IsApplicationActive = true;
			// The controls must exist before the lines below configure ivIgnoreList.
			InitializeComponent ();
			ivIgnoreList.FullRowSelect = true;
			ListViewExtender listViewExtender = new ListViewExtender (ivIgnoreList);
			// Index 1 is columnHeader2, the 24-pixel column; clicks there raise
			// lvButtonAction_Click with the clicked row in e.Item.
			ListViewButtonColumn btnAction = new ListViewButtonColumn (1);
			btnAction.Click += new EventHandler<ListViewColumnMouseEventArgs> (lvButtonAction_Click);
			btnAction.FixedWidth = true;
			listViewExtender.AddColumn (btnAction);
			// The list is filled here, before Load runs, so the rows are shown whatever the
			// registration status turns out to be.
			LoadExclusionList ();
		}

		/// <summary>
		/// Clears and refills the view from stored configuration on every call, so it can follow
		/// any add or remove without leaving stale rows; an empty stored list leaves the view
		/// empty.
		/// </summary>
		private void LoadExclusionList ()
		{
			ivIgnoreList.Items.Clear ();
			ConfigurationManager cfgMgr = new ConfigurationManager ();
			System.Collections.Generic.List<ExclusionItem> exclusionList = cfgMgr.GetExclusionList ();
			foreach (ExclusionItem exItem in exclusionList) {
				// The row text is the path, and lvButtonAction_Click passes that same text back to
				// RemoveFromExclusionList as the key.
				ListViewItem item = ivIgnoreList.Items.Add (exItem.Path);
				// Fills column 1, the button column, with the path again as its cell text.
				item.SubItems.Add (exItem.Path);
			}
		}

		/// <summary>
		/// Confirms with the user, asks ConfigurationManager to drop the entry whose path is the
		/// clicked row's text, and rebuilds the list if that succeeds.
		/// </summary>
		private void lvButtonAction_Click (object sender, ListViewColumnMouseEventArgs e)
		{
			// With an expired or invalid registration the click is ignored without any prompt.
			if (!IsApplicationActive) {
				return;
			}
			if (Common.ShowNotification ("Are you sure to remove the item from the Exclusion List?", "Confirm Action", System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.Yes) {
				// remove from exclusion list 
				ConfigurationManager cfgMgr = new ConfigurationManager ();
				// The list is reloaded only when the store reports success; otherwise the row
				// stays as it was.
				if (cfgMgr.RemoveFromExclusionList (e.Item.Text)) {
					// reload exclusion list
					LoadExclusionList ();
				}
			}

		}

		/// <summary>
		/// Draws the image at the control's origin so it covers the system glyph, and the control
		/// Text begins with spaces so the label is drawn clear of it. The checked state picks image
		/// 0 and the unchecked state picks image 1, matching the key names set in
		/// InitializeComponent.
		/// </summary>
		private void chkAutoScan_Paint (object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// draw from same imagelist but with different indexes
			if (chkAutoScan.Checked) {
				// draw check-mark
				e.Graphics.DrawImageUnscaled (imlCheckBox.Images [0], 0, 0);
			} else {
				// draw no-check
				e.Graphics.DrawImageUnscaled (imlCheckBox.Images [1], 0, 0);
			}
		}

		/// <summary>
		/// Same drawing rule as chkAutoScan_Paint, chosen by chkAutoLoad.Checked.
		/// </summary>
		private void chkAutoLoad_Paint (object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// draw from same imagelist but with different indexes
			if (chkAutoLoad.Checked) {
				// draw check-mark
				e.Graphics.DrawImageUnscaled (imlCheckBox.Images [0], 0, 0);
			} else {
				// draw no-check
				e.Graphics.DrawImageUnscaled (imlCheckBox.Images [1], 0, 0);
			}
		}

		/// <summary>
		/// Same drawing rule as chkAutoScan_Paint, chosen by chkMinimize.Checked.
		/// </summary>
		private void chkMinimize_Paint (object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// draw from same imagelist but with different indexes
			if (chkMinimize.Checked) {
				// draw check-mark
				e.Graphics.DrawImageUnscaled (imlCheckBox.Images [0], 0, 0);
			} else {
				// draw no-check
				e.Graphics.DrawImageUnscaled (imlCheckBox.Images [1], 0, 0);
			}
		}

		/// <summary>
		/// Radio buttons use imlRadioBtn with the same index rule, drawn at the origin over the
		/// standard radio glyph.
		/// </summary>
		private void rdoDaily_Paint (object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// draw from same imagelist but with different indexes
			if (rdoDaily.Checked) {
				// draw checked
				e.Graphics.DrawImageUnscaled (imlRadioBtn.Images [0], 0, 0);
			} else {
				// draw un-checked
				e.Graphics.DrawImageUnscaled (imlRadioBtn.Images [1], 0, 0);
			}
		}

		/// <summary>
		/// Same radio drawing rule, chosen by rdoWeekly.Checked.
		/// </summary>
		private void rdoWeekly_Paint (object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// draw from same imagelist but with different indexes
			if (rdoWeekly.Checked) {
				// draw checked
				e.Graphics.DrawImageUnscaled (imlRadioBtn.Images [0], 0, 0);
			} else {
				// draw un-checked
				e.Graphics.DrawImageUnscaled (imlRadioBtn.Images [1], 0, 0);
			}
		}

		/// <summary>
		/// Same radio drawing rule, chosen by rdoBiWeekly.Checked.
		/// </summary>
		private void rdoBiWeekly_Paint (object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// draw from same imagelist but with different indexes
			if (rdoBiWeekly.Checked) {
				// draw checked
				e.Graphics.DrawImageUnscaled (imlRadioBtn.Images [0], 0, 0);
			} else {
				// draw un-checked
				e.Graphics.DrawImageUnscaled (imlRadioBtn.Images [1], 0, 0);
			}
		}

		/// <summary>
		/// Same radio drawing rule, chosen by rdoMonthly.Checked.
		/// </summary>
		private void rdoMonthly_Paint (object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// draw from same imagelist but with different indexes
			if (rdoMonthly.Checked) {
				// draw checked
				e.Graphics.DrawImageUnscaled (imlRadioBtn.Images [0], 0, 0);
			} else {
				// draw un-checked
				e.Graphics.DrawImageUnscaled (imlRadioBtn.Images [1], 0, 0);
			}
		}

		private void txtBrowse_KeyDown (object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Marks every key press as handled, so typing cannot change the text of the control it
			// is attached to.
			e.SuppressKeyPress = true;
		}

		/// <summary>
		/// Applies the registration status to the controls first, then reads the stored settings
		/// into them. Because the CheckedChanged handlers are already attached, each assignment
		/// that changes a value runs its handler and writes through SettingsManager again.
		/// </summary>
		private void LSSettings_Load (object sender, System.EventArgs e)
		{
			// Only the values Expired, Invalid_Registration and Not_Registered get special
			// treatment; any other status takes the final branch.
			RegistrationStatus regStatus = RegistrationManager.CheckRegistrationStatus ();

			// if it expired or registration is not working, application
			// will not allow any modifications in the advanced tab

			if (regStatus == RegistrationStatus.Expired || regStatus == RegistrationStatus.Invalid_Registration) {
				// Both add buttons and all interval radios are disabled, so no new exclusions can
				// be added and no interval can be chosen.
				btnBrowseFile.Enabled = false;
				btnBrowseFolder.Enabled = false;
				rdoDaily.Enabled = false;
				rdoWeekly.Enabled = false;
				rdoBiWeekly.Enabled = false;
				rdoMonthly.Enabled = false;
				// Also blocks removal through the list's button column, which is not a Control and
				// cannot be disabled like the buttons above.
				this.IsApplicationActive = false;
				// also show balloon that your license time period has expired.
				Common.ShowNotification (Constants.VALIDATION_EXPIRED_MESSAGE);
			} else if (regStatus == RegistrationStatus.Not_Registered) {
				// allow normal operations but will just show the messages that 
				// application is running in trial mode
				Common.ShowNotification (Constants.TRIAL_PERIOD_MESSAGE);
			} else {
				// Only this branch hides the sidebar; in trial mode it stays visible, and the
				// buttons and radios keep their designer state, which is enabled.
				pbxAdv.Visible = false;
				btnBrowseFile.Enabled = true;
				btnBrowseFolder.Enabled = true;
				rdoDaily.Enabled = true;
				rdoWeekly.Enabled = true;
				rdoBiWeekly.Enabled = true;
				rdoMonthly.Enabled = true;
				this.IsApplicationActive = true;
			}

			// load auto_load
			chkAutoLoad.Checked = SettingsManager.GetAutoLoadSetting ();
			// load minimize on close
			chkMinimize.Checked = SettingsManager.IsMinimizeOnExit ();

			// load scan schedule setting
			var scanSchedule = SettingsManager.GetScanSchedule ();

			// Maps the stored schedule onto the checkbox and radios. For DAILY, setting
			// chkAutoScan true runs its handler, which finds no radio checked, checks rdoWeekly
			// and saves WEEKLY; setting rdoDaily then unchecks rdoWeekly, and the handlers that
			// fire save DAILY last, so the stored value ends as loaded.
			switch (scanSchedule) {
			// false is already the designer default, so no CheckedChanged fires and nothing is
			// written back.
			case SCAN_SCHEDULES.NONE:
				chkAutoScan.Checked = false;
				EnableDisableScanSchedules (false);
				break;
			case SCAN_SCHEDULES.DAILY:
				chkAutoScan.Checked = true;
				EnableDisableScanSchedules (true);
				rdoDaily.Checked = true;
				break;
			case SCAN_SCHEDULES.WEEKLY:
				chkAutoScan.Checked = true;
				EnableDisableScanSchedules (true);
				rdoWeekly.Checked = true;
				break;
			case SCAN_SCHEDULES.BIWEEKLY:
				chkAutoScan.Checked = true;
				EnableDisableScanSchedules (true);
				rdoBiWeekly.Checked = true;
				break;
			case SCAN_SCHEDULES.MONTHLY:
				chkAutoScan.Checked = true;
				EnableDisableScanSchedules (true);
				rdoMonthly.Checked = true;
				break;
			// An unrecognised value is shown as auto-scan off, like NONE, and no event fires
			// because the box is already unchecked.
			default:
				chkAutoScan.Checked = false;
				EnableDisableScanSchedules (false);
				break;
			}
		}

		/// <summary>
		/// Enable or disable controls based on the setting for Automatically run scheduled scans
		/// </summary>
		/// <param name="enable">If set to <c>true</c> enable.</param>
		private void EnableDisableScanSchedules (bool enable)
		{
			// Only Enabled changes; Checked is kept, so turning auto-scan back on brings back the
			// last chosen interval.
			rdoDaily.Enabled = enable;
			rdoWeekly.Enabled = enable;
			rdoBiWeekly.Enabled = enable;
			rdoMonthly.Enabled = enable;
		}

		/// <summary>
		/// Saves the new state and, if the write fails, reports an error and unchecks the box.
		/// </summary>
		private void chkMinimize_CheckedChanged (object sender, System.EventArgs e)
		{
			if (!SettingsManager.SetMinimizeOnExit (chkMinimize.Checked)) {
				Common.ShowNotification ("Unable to write configuration settings.", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				// If the box was checked, reverting it re-enters this handler, which tries to
				// write false. A second failure shows a second message, and after that Checked is
				// already false, so no further event fires.
				chkMinimize.Checked = false;
			}
		}

		private void chkAutoLoad_CheckedChanged (object sender, System.EventArgs e)
		{
			// The Load handler's assignment also arrives here when the saved value is true,
			// writing that value back.
			if (chkAutoLoad.Checked) {
				// create tasks for auto starting user interface and service
				SettingsManager.SetAutoLoad (true);
			} else {
				// remove tasks for auto starting user interface and service here
				SettingsManager.SetAutoLoad (false);
			}
		}

		/// <summary>
		/// Enables or disables the interval radios to match the box and saves the resulting
		/// schedule.
		/// </summary>
		private void chkAutoScan_CheckedChanged (object sender, System.EventArgs e)
		{
			if (chkAutoScan.Checked) {
				EnableDisableScanSchedules (true);
				// Falls back to weekly when no interval has been chosen yet. Checking rdoWeekly
				// fires rdoWeekly_CheckedChanged, which saves WEEKLY before the call below saves
				// it again.
				if (!rdoWeekly.Checked && !rdoBiWeekly.Checked && !rdoMonthly.Checked && !rdoDaily.Checked) {
					rdoWeekly.Checked = true;
				}
			} else {
				// The radios keep their Checked state while disabled, ready for the next time the
				// box is checked.
				EnableDisableScanSchedules (false);				
			}
			// When unchecked this saves NONE, because SetScanSchedule ignores the radios then.
			SetScanSchedule ();
		}

		/// <summary>
		/// Each radio handler recomputes the whole schedule. Unchecking a sibling also fires its
		/// handler, so one click can write twice, and the later write reflects the newly checked
		/// radio.
		/// </summary>
		private void rdoWeekly_CheckedChanged (object sender, System.EventArgs e)
		{
			SetScanSchedule ();
		}

		private void rdoBiWeekly_CheckedChanged (object sender, System.EventArgs e)
		{
			SetScanSchedule ();
		}

		private void rdoMonthly_CheckedChanged (object sender, System.EventArgs e)
		{
			SetScanSchedule ();
		}

		private void rdoDaily_CheckedChanged (object sender, System.EventArgs e)
		{
			SetScanSchedule ();
		}

		/// <summary>
		/// Builds the schedule from the current control state and stores it, with no check against
		/// the value already stored.
		/// </summary>
		private void SetScanSchedule ()
		{
			// Stays NONE when auto-scan is off, and also when it is on but no radio is checked.
			SCAN_SCHEDULES scanSchedule = SCAN_SCHEDULES.NONE;
			if (chkAutoScan.Checked) {
				// find out which scan schedule radio button is checked				
				if (rdoDaily.Checked) {
					scanSchedule = SCAN_SCHEDULES.DAILY;
				}
				if (rdoMonthly.Checked) {
					scanSchedule = SCAN_SCHEDULES.MONTHLY;
				}
				if (rdoBiWeekly.Checked) {
					scanSchedule = SCAN_SCHEDULES.BIWEEKLY;
				}
				// Later checks overwrite earlier ones, so if several radios were checked at once
				// WEEKLY would win, then BIWEEKLY, MONTHLY, DAILY. The radios share one container,
				// so normally at most one is checked.
				if (rdoWeekly.Checked) {
					scanSchedule = SCAN_SCHEDULES.WEEKLY;
				}
			}
			SettingsManager.SetScanSchedule (scanSchedule);
		}

		/// <summary>
		/// Lets the user pick a folder and stores it as a folder exclusion; cancelling changes
		/// nothing.
		/// </summary>
		private void btnBrowseFolder_Click (object sender, System.EventArgs e)
		{
			FolderBrowserDialog dlgBrowser = new FolderBrowserDialog ();
			if (dlgBrowser.ShowDialog () == System.Windows.Forms.DialogResult.OK) {
				// add to exclusion list
				string path = dlgBrowser.SelectedPath;
				ConfigurationManager cfgMgr = new ConfigurationManager ();
				// The type tag marks the entry as a folder; the list is rebuilt only if the store
				// reports success.
				if (cfgMgr.AddToExclusionList (path, EXCLUSION_ITEM_TYPE.FOLDER)) {
					LoadExclusionList ();
				}

			}
			// Releases the dialog once its result has been read.
			dlgBrowser.Dispose ();
		}

		/// <summary>
		/// Same flow as btnBrowseFolder_Click, but picks a single file and tags the entry as a
		/// file.
		/// </summary>
		private void btnBrowseFile_Click (object sender, System.EventArgs e)
		{
			OpenFileDialog dlgBrowser = new OpenFileDialog ();
			if (dlgBrowser.ShowDialog () == System.Windows.Forms.DialogResult.OK) {
				// add to exclusion list
				string filePath = dlgBrowser.FileName;
				ConfigurationManager cfgMgr = new ConfigurationManager ();
				if (cfgMgr.AddToExclusionList (filePath, EXCLUSION_ITEM_TYPE.FILE)) {
					LoadExclusionList ();
				}

			}
			dlgBrowser.Dispose ();
		}

		/// <summary>
		/// components holds the image lists; the child controls in Controls are disposed by
		/// base.Dispose.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose ();
			}
			base.Dispose (disposing);
		}

		private void InitializeComponent ()
		{
			// Container that the ImageLists below are created in, which ties their lifetime to
			// this control through Dispose.
			this.components = new System.ComponentModel.Container ();
			// Reads the serialized image streams for the two glyph ImageLists and the image for
			// pictureBox1 from this control's resources.
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof(LSSettings));
			this.chkMinimize = new System.Windows.Forms.CheckBox ();
			this.imlCheckBox = new System.Windows.Forms.ImageList (this.components);
			this.chkAutoLoad = new System.Windows.Forms.CheckBox ();
			this.chkAutoScan = new System.Windows.Forms.CheckBox ();
			this.label1 = new System.Windows.Forms.Label ();
			this.rdoDaily = new System.Windows.Forms.RadioButton ();
			this.rdoWeekly = new System.Windows.Forms.RadioButton ();
			this.rdoBiWeekly = new System.Windows.Forms.RadioButton ();
			this.rdoMonthly = new System.Windows.Forms.RadioButton ();
			this.label2 = new System.Windows.Forms.Label ();
			this.ivIgnoreList = new System.Windows.Forms.ListView ();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader ();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader ();
			this.imlRadioBtn = new System.Windows.Forms.ImageList (this.components);
			this.btnBrowseFolder = new System.Windows.Forms.Button ();
			this.pbxAdv = new System.Windows.Forms.PictureBox ();
			this.btnBrowseFile = new System.Windows.Forms.Button ();
			this.pictureBox1 = new System.Windows.Forms.PictureBox ();
			this.imageList1 = new System.Windows.Forms.ImageList (this.components);
			((System.ComponentModel.ISupportInitialize)(this.pbxAdv)).BeginInit ();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit ();
			// Layout is held off while the properties are set and resumed at the end, so the
			// controls are not laid out once per property.
			this.SuspendLayout ();
			// 
			// chkMinimize
			// 
			this.chkMinimize.AutoSize = true;
			this.chkMinimize.Font = new System.Drawing.Font ("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkMinimize.ImageList = this.imlCheckBox;
			this.chkMinimize.Location = new System.Drawing.Point (27, 40);
			this.chkMinimize.Name = "chkMinimize";
			this.chkMinimize.Size = new System.Drawing.Size (350, 21);
			this.chkMinimize.TabIndex = 0;
			// The leading spaces push the label to the right of the glyph that chkMinimize_Paint
			// draws at the origin.
			this.chkMinimize.Text = "     Minimise to system tray when  program is closed";
			this.chkMinimize.UseVisualStyleBackColor = true;
			// Attached here, before the Load handler sets Checked from saved settings, so that
			// assignment also runs this handler.
			this.chkMinimize.CheckedChanged += new System.EventHandler (this.chkMinimize_CheckedChanged);
			this.chkMinimize.Paint += new System.Windows.Forms.PaintEventHandler (this.chkMinimize_Paint);
			// 
			// imlCheckBox
			// 
			this.imlCheckBox.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject ("imlCheckBox.ImageStream")));
			this.imlCheckBox.TransparentColor = System.Drawing.Color.Transparent;
			// Index 0 is the checked image and index 1 the unchecked one, the order the Paint
			// handlers index by.
			this.imlCheckBox.Images.SetKeyName (0, "checkbox_checked.png");
			this.imlCheckBox.Images.SetKeyName (1, "checkbox.png");
			// 
			// chkAutoLoad
			// 
			this.chkAutoLoad.AutoSize = true;
			this.chkAutoLoad.Font = new System.Drawing.Font ("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkAutoLoad.ImageList = this.imlCheckBox;
			this.chkAutoLoad.Location = new System.Drawing.Point (27, 66);
			this.chkAutoLoad.Name = "chkAutoLoad";
			this.chkAutoLoad.Size = new System.Drawing.Size (297, 21);
			this.chkAutoLoad.TabIndex = 1;
			this.chkAutoLoad.Text = "     Load automatically at windows start up  ";
			this.chkAutoLoad.UseVisualStyleBackColor = true;
			this.chkAutoLoad.CheckedChanged += new System.EventHandler (this.chkAutoLoad_CheckedChanged);
			this.chkAutoLoad.Paint += new System.Windows.Forms.PaintEventHandler (this.chkAutoLoad_Paint);
			// 
			// chkAutoScan
			// 
			this.chkAutoScan.AutoSize = true;
			this.chkAutoScan.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.chkAutoScan.Font = new System.Drawing.Font ("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.chkAutoScan.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.chkAutoScan.ImageList = this.imlCheckBox;
			this.chkAutoScan.Location = new System.Drawing.Point (27, 93);
			this.chkAutoScan.Name = "chkAutoScan";
			this.chkAutoScan.Size = new System.Drawing.Size (223, 21);
			this.chkAutoScan.TabIndex = 2;
			this.chkAutoScan.Text = "     Activate automatic scanning";
			this.chkAutoScan.UseVisualStyleBackColor = true;
			this.chkAutoScan.CheckedChanged += new System.EventHandler (this.chkAutoScan_CheckedChanged);
			this.chkAutoScan.Paint += new System.Windows.Forms.PaintEventHandler (this.chkAutoScan_Paint);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font ("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point (3, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size (69, 18);
			this.label1.TabIndex = 3;
			this.label1.Text = "Settings";
			// 
			// rdoDaily
			// 
			this.rdoDaily.AutoSize = true;
			this.rdoDaily.Font = new System.Drawing.Font ("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rdoDaily.Location = new System.Drawing.Point (63, 120);
			this.rdoDaily.Name = "rdoDaily";
			this.rdoDaily.Size = new System.Drawing.Size (55, 19);
			this.rdoDaily.TabIndex = 4;
			// Each radio is a tab stop, so keyboard users can reach the interval choice.
			this.rdoDaily.TabStop = true;
			this.rdoDaily.Text = " Daily";
			this.rdoDaily.UseVisualStyleBackColor = true;
			this.rdoDaily.CheckedChanged += new System.EventHandler (this.rdoDaily_CheckedChanged);
			this.rdoDaily.Paint += new System.Windows.Forms.PaintEventHandler (this.rdoDaily_Paint);
			// 
			// rdoWeekly
			// 
			this.rdoWeekly.AutoSize = true;
			this.rdoWeekly.Font = new System.Drawing.Font ("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rdoWeekly.Location = new System.Drawing.Point (142, 120);
			this.rdoWeekly.Name = "rdoWeekly";
			this.rdoWeekly.Size = new System.Drawing.Size (67, 19);
			this.rdoWeekly.TabIndex = 5;
			this.rdoWeekly.TabStop = true;
			this.rdoWeekly.Text = " Weekly";
			this.rdoWeekly.UseVisualStyleBackColor = true;
			this.rdoWeekly.CheckedChanged += new System.EventHandler (this.rdoWeekly_CheckedChanged);
			this.rdoWeekly.Paint += new System.Windows.Forms.PaintEventHandler (this.rdoWeekly_Paint);
			// 
			// rdoBiWeekly
			// 
			this.rdoBiWeekly.AutoSize = true;
			this.rdoBiWeekly.Font = new System.Drawing.Font ("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rdoBiWeekly.Location = new System.Drawing.Point (232, 120);
			this.rdoBiWeekly.Name = "rdoBiWeekly";
			this.rdoBiWeekly.Size = new System.Drawing.Size (82, 19);
			this.rdoBiWeekly.TabIndex = 6;
			this.rdoBiWeekly.TabStop = true;
			this.rdoBiWeekly.Text = " Bi-Weekly";
			this.rdoBiWeekly.UseVisualStyleBackColor = true;
			this.rdoBiWeekly.CheckedChanged += new System.EventHandler (this.rdoBiWeekly_CheckedChanged);
			this.rdoBiWeekly.Paint += new System.Windows.Forms.PaintEventHandler (this.rdoBiWeekly_Paint);
			// 
			// rdoMonthly
			// 
			this.rdoMonthly.AutoSize = true;
			this.rdoMonthly.Font = new System.Drawing.Font ("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rdoMonthly.Location = new System.Drawing.Point (334, 120);
			this.rdoMonthly.Name = "rdoMonthly";
			this.rdoMonthly.Size = new System.Drawing.Size (71, 19);
			this.rdoMonthly.TabIndex = 7;
			this.rdoMonthly.TabStop = true;
			this.rdoMonthly.Text = " Monthly";
			this.rdoMonthly.UseVisualStyleBackColor = true;
			this.rdoMonthly.CheckedChanged += new System.EventHandler (this.rdoMonthly_CheckedChanged);
			this.rdoMonthly.Paint += new System.Windows.Forms.PaintEventHandler (this.rdoMonthly_Paint);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font ("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point (3, 148);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size (87, 18);
			this.label2.TabIndex = 8;
			this.label2.Text = "Ignore List";
			// 
			// ivIgnoreList
			// 
			this.ivIgnoreList.BorderStyle = System.Windows.Forms.BorderStyle.None;
			// Two columns: the 400-pixel path column and the 24-pixel column the constructor turns
			// into buttons.
			this.ivIgnoreList.Columns.AddRange (new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader1,
				this.columnHeader2
			});
			this.ivIgnoreList.Font = new System.Drawing.Font ("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ivIgnoreList.FullRowSelect = true;
			// With no header, the two columns read as a plain list of paths with an action button
			// per row.
			this.ivIgnoreList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.ivIgnoreList.Location = new System.Drawing.Point (7, 199);
			// Only one row can be selected at a time.
			this.ivIgnoreList.MultiSelect = false;
			this.ivIgnoreList.Name = "ivIgnoreList";
			this.ivIgnoreList.Size = new System.Drawing.Size (441, 97);
			this.ivIgnoreList.TabIndex = 9;
			this.ivIgnoreList.UseCompatibleStateImageBehavior = false;
			this.ivIgnoreList.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Width = 400;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Width = 24;
			// 
			// imlRadioBtn
			// 
			this.imlRadioBtn.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject ("imlRadioBtn.ImageStream")));
			this.imlRadioBtn.TransparentColor = System.Drawing.Color.Transparent;
			// Same 0 for checked, 1 for unchecked order as imlCheckBox, used by the radio Paint
			// handlers.
			this.imlRadioBtn.Images.SetKeyName (0, "radio_checked.png");
			this.imlRadioBtn.Images.SetKeyName (1, "radio.png");
			// 
			// btnBrowseFolder
			// 
			this.btnBrowseFolder.BackColor = System.Drawing.Color.Transparent;
			// The flat style with no border leaves the background image as the button's only
			// visible content.
			this.btnBrowseFolder.BackgroundImage = global::JalmeNix.Properties.Resources.add_folder;
			this.btnBrowseFolder.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btnBrowseFolder.FlatAppearance.BorderSize = 0;
			this.btnBrowseFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBrowseFolder.ForeColor = System.Drawing.Color.Transparent;
			this.btnBrowseFolder.Location = new System.Drawing.Point (89, 309);
			this.btnBrowseFolder.Name = "btnBrowseFolder";
			this.btnBrowseFolder.Size = new System.Drawing.Size (80, 31);
			this.btnBrowseFolder.TabIndex = 38;
			this.btnBrowseFolder.UseVisualStyleBackColor = false;
			this.btnBrowseFolder.Click += new System.EventHandler (this.btnBrowseFolder_Click);
			// 
			// pbxAdv
			// 
			this.pbxAdv.BackgroundImage = global::JalmeNix.Properties.Resources.sidebar;
			this.pbxAdv.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pbxAdv.Image = global::JalmeNix.Properties.Resources.sidebar_text;
			// Placed at the right edge, beside the settings and the list, and spanning almost the
			// full height of the control.
			this.pbxAdv.Location = new System.Drawing.Point (452, 7);
			this.pbxAdv.Name = "pbxAdv";
			this.pbxAdv.Size = new System.Drawing.Size (154, 356);
			this.pbxAdv.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pbxAdv.TabIndex = 37;
			this.pbxAdv.TabStop = false;
			// 
			// btnBrowseFile
			// 
			this.btnBrowseFile.BackColor = System.Drawing.Color.Transparent;
			this.btnBrowseFile.BackgroundImage = global::JalmeNix.Properties.Resources.add_file;
			this.btnBrowseFile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.btnBrowseFile.FlatAppearance.BorderSize = 0;
			this.btnBrowseFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBrowseFile.ForeColor = System.Drawing.Color.Transparent;
			this.btnBrowseFile.Location = new System.Drawing.Point (270, 309);
			this.btnBrowseFile.Name = "btnBrowseFile";
			this.btnBrowseFile.Size = new System.Drawing.Size (80, 31);
			this.btnBrowseFile.TabIndex = 12;
			this.btnBrowseFile.UseVisualStyleBackColor = false;
			this.btnBrowseFile.Click += new System.EventHandler (this.btnBrowseFile_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject ("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point (6, 170);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size (442, 28);
			// AutoSize makes the picture box take the image's own size, replacing the size set
			// just above.
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 10;
			this.pictureBox1.TabStop = false;
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size (16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// LSSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			// Controls added earlier sit in front of those added later when they overlap.
			this.Controls.Add (this.btnBrowseFolder);
			this.Controls.Add (this.pbxAdv);
			this.Controls.Add (this.btnBrowseFile);
			this.Controls.Add (this.pictureBox1);
			this.Controls.Add (this.ivIgnoreList);
			this.Controls.Add (this.label2);
			this.Controls.Add (this.rdoMonthly);
			this.Controls.Add (this.rdoBiWeekly);
			this.Controls.Add (this.rdoWeekly);
			this.Controls.Add (this.rdoDaily);
			this.Controls.Add (this.label1);
			this.Controls.Add (this.chkAutoScan);
			this.Controls.Add (this.chkAutoLoad);
			this.Controls.Add (this.chkMinimize);
			this.Name = "LSSettings";
			this.Size = new System.Drawing.Size (613, 370);
			// Registration and saved settings are applied only when the control is first loaded,
			// after the constructor has already filled the exclusion list.
			this.Load += new System.EventHandler (this.LSSettings_Load);
			((System.ComponentModel.ISupportInitialize)(this.pbxAdv)).EndInit ();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit ();
			// Resumes layout without an immediate pass, then forces a single pass with all
			// properties in place.
			this.ResumeLayout (false);
			this.PerformLayout ();

		}
	}
}
