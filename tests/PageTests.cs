/*
 * UI tests that host the real main window and Settings page, work their controls, and check both
 * what is shown and what reaches the registry, config.dat and the scan task. Notices holds the
 * text of every message box that TestBase answered, so each test can assert which prompts appeared
 * and how often. ClickCell and ScreenPixel go past the public API. One runs the list's mouse-click
 * handling directly, and the other reads drawn pixels off the screen, so the form must really be
 * shown and not covered.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Util;
using Xunit;

namespace JalmeNix.Tests
{
    public class MainFormTests : TestBase
    {
        [Fact]
        public void MainWindowHoldsBothPages()
        {
            // Find throws unless exactly one control of each name exists, so this also checks that
            // each page is added only once.
            using (MainForm form = new MainForm())
            {
                Assert.Equal("JalmeNix", form.Text);
                Find<ScanReport>(form, "ScanReport");
                Find<LSSettings>(form, "LSSettings");
            }
        }

        [Fact]
        public void ClosingHidesToTrayOnlyWhenMinimiseIsOn()
        {
            SettingsManager.SetMinimizeOnExit(true);
            // Form.Close counts as a UserClosing close, so the hide-to-tray branch runs; Pump lets
            // the closing messages finish.
            MainForm form = (MainForm)Host(new MainForm());
            form.Close();
            Pump();
            Assert.False(form.IsDisposed);
            Assert.False(form.Visible);

            SettingsManager.SetMinimizeOnExit(false);
            // The same hidden form is shown again. With the setting now off, Close goes through,
            // and a modeless form that closes is disposed.
            form.Show();
            form.Close();
            Pump();
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void ScanReportShowsTheTrialNoticeOnceAndEnablesFixing()
        {
            using (Form form = Host(new MainForm()))
            {
                // No registration is stored, so this is the trial case. Two refreshes check that
                // repainting does not repeat the trial notice.
                form.Refresh();
                Pump();
                form.Refresh();
                Pump();
                Assert.Equal(new[] { Constants.TRIAL_PERIOD_MESSAGE }, Notices);
                Assert.True(Find<Button>(form, "btnFixNow").Enabled);
                Assert.True(Find<Button>(form, "btnBuyNow").Visible);

                ListView list = Find<ListView>(form, "ivThreats");
                // The first row is expected in that exact background colour and the second in the
                // list's own BackColor, both read from the screen.
                Assert.Equal(Color.FromArgb(0xFC, 0xEF, 0xD5).ToArgb(), ScreenPixel(list, 0).ToArgb());
                Assert.Equal(list.BackColor.ToArgb(), ScreenPixel(list, 1).ToArgb());
            }
        }

        private static Color ScreenPixel(ListView list, int row)
        {
            // Samples 3 pixels in from the row's left edge, halfway down. For example, a row at
            // X=0, Y=20 and 17 high is sampled at (3, 28), since 17/2 is 8.
            Rectangle bounds = list.Items[row].Bounds;
            using (Bitmap pixel = new Bitmap(1, 1))
            {
                using (Graphics g = Graphics.FromImage(pixel))
                {
                    g.CopyFromScreen(list.PointToScreen(new Point(bounds.X + 3, bounds.Y + bounds.Height / 2)), Point.Empty, new Size(1, 1));
                }
                return pixel.GetPixel(0, 0);
            }
        }
    }

    public class LSSettingsTests : TestBase
    {
        /// <summary>
        /// A separate ConfigurationManager seeds and inspects the same exclusion list the page
        /// shows; its writes go to config.dat, which TestBase puts back.
        /// </summary>
        private readonly ConfigurationManager _config = new ConfigurationManager();

        [Fact]
        public void OpeningThePageLoadsTheStoredSettings()
        {
            // Values are planted in the registry before the page exists, so they are what it
            // loads; "1" is the stored form of on.
            AppRegistry.Write(Constants.SETTING_MINIMIZEONEXIT, "1");
            AppRegistry.Write(Constants.SETTING_SETRUNATSTARTUP, "1");
            AppRegistry.Write(Constants.SETTING_SCANSCHEDULE, "BIWEEKLY");
            using (Form form = Host(new LSSettings()))
            {
                // Stored settings do not change the registration state, so loading still raises
                // exactly the trial notice.
                Assert.Equal(new[] { Constants.TRIAL_PERIOD_MESSAGE }, Notices);
                Assert.True(Find<CheckBox>(form, "chkMinimize").Checked);
                Assert.True(Find<CheckBox>(form, "chkAutoLoad").Checked);
                // The box is expected checked because a schedule other than NONE is stored, and
                // only the matching radio button is on.
                Assert.True(Find<CheckBox>(form, "chkAutoScan").Checked);
                Assert.True(Find<RadioButton>(form, "rdoBiWeekly").Checked);
                Assert.False(Find<RadioButton>(form, "rdoWeekly").Checked);
                Assert.Equal(SCAN_SCHEDULES.BIWEEKLY, SettingsManager.GetScanSchedule());
            }
        }

        [Fact]
        public void ExpiredTrialLocksThePage()
        {
            // Sixteen days is past the trial. One seeded folder gives the list a row to click.
            StartTrial(16);
            _config.AddToExclusionList("/srv/keep", EXCLUSION_ITEM_TYPE.FOLDER);
            using (Form form = Host(new LSSettings()))
            {
                Assert.Equal(new[] { Constants.VALIDATION_EXPIRED_MESSAGE }, Notices);
                Assert.False(Find<Button>(form, "btnBrowseFile").Enabled);
                Assert.False(Find<Button>(form, "btnBrowseFolder").Enabled);
                Assert.All(new[] { "rdoDaily", "rdoWeekly", "rdoBiWeekly", "rdoMonthly" },
                    name => Assert.False(Find<RadioButton>(form, name).Enabled));

                // Column 1 holds the remove buttons, as the last test shows. On a locked page, the
                // click raises no new prompt and leaves the stored list unchanged.
                ClickCell(Find<ListView>(form, "ivIgnoreList"), 0, 1);
                Assert.Single(Notices);
                Assert.Equal(new[] { "/srv/keep" }, _config.GetExclusionPathList());
            }
        }

        [Fact]
        public void AutomaticScanningStoresTheScheduleAndTask()
        {
            using (Form form = Host(new LSSettings()))
            {
                CheckBox chkAutoScan = Find<CheckBox>(form, "chkAutoScan");
                // Setting Checked runs the handler at once, so the assertions need no Pump.
                chkAutoScan.Checked = true;
                // Checking the box alone is expected to pick WEEKLY and register the task.
                Assert.Equal(SCAN_SCHEDULES.WEEKLY, SettingsManager.GetScanSchedule());
                Assert.True(TaskRegistered());

                Find<RadioButton>(form, "rdoMonthly").PerformClick();
                Assert.Equal(SCAN_SCHEDULES.MONTHLY, SettingsManager.GetScanSchedule());

                // Unchecking stores NONE and removes the task again.
                chkAutoScan.Checked = false;
                Assert.Equal(SCAN_SCHEDULES.NONE, SettingsManager.GetScanSchedule());
                Assert.False(TaskRegistered());
            }
        }

        [Fact]
        public void MinimiseAndStartUpBoxesWriteTheirSettings()
        {
            using (Form form = Host(new LSSettings()))
            {
                // Each box writes its setting as soon as it changes, in both directions.
                Find<CheckBox>(form, "chkMinimize").Checked = true;
                Find<CheckBox>(form, "chkAutoLoad").Checked = true;
                Assert.True(SettingsManager.IsMinimizeOnExit());
                Assert.True(SettingsManager.GetAutoLoadSetting());

                Find<CheckBox>(form, "chkMinimize").Checked = false;
                Find<CheckBox>(form, "chkAutoLoad").Checked = false;
                Assert.False(SettingsManager.IsMinimizeOnExit());
                Assert.False(SettingsManager.GetAutoLoadSetting());
            }
        }

        [Fact]
        public void RemoveButtonAsksBeforeRemoving()
        {
            _config.AddToExclusionList("/srv/one", EXCLUSION_ITEM_TYPE.FOLDER);
            _config.AddToExclusionList("/srv/two.exe", EXCLUSION_ITEM_TYPE.FILE);
            using (Form form = Host(new LSSettings()))
            {
                ListView list = Find<ListView>(form, "ivIgnoreList");
                // Drops the trial notice raised on load, so the counts below start at zero.
                Notices.Clear();

                // A click in the path column is no button and asks nothing.
                ClickCell(list, 0, 0);
                Assert.Empty(Notices);

                // Answering No keeps both rows on screen and both entries in config.dat.
                Answer = "No";
                ClickCell(list, 0, 1);
                Assert.Single(Notices);
                Assert.Equal(2, list.Items.Count);
                Assert.Equal(2, _config.GetExclusionList().Count);

                Answer = "Yes";
                ClickCell(list, 0, 1);
                // The paths here are already lower case, so the path list, which is lowercased,
                // can be compared as written.
                Assert.Equal(new[] { "/srv/two.exe" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Equal(new[] { "/srv/two.exe" }, _config.GetExclusionPathList());
            }
        }

        private static void ClickCell(ListView list, int row, int column)
        {
            // Aims at the cell's centre; for example, a cell at X=100, 80 wide, Y=20, 17 high
            // gives the point (140, 28).
            Rectangle cell = list.Items[row].SubItems[column].Bounds;
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
            // OnMouseClick is protected, so it is called by reflection. It raises MouseClick as a
            // real click would, without moving the real mouse.
            typeof(Control).GetMethod("OnMouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(list, new object[] { click });
            Pump();
        }
    }
}
