/*
 * Tests for the Util classes and the registration checks, each starting from the clean state that
 * TestBase sets up. They check behaviour through public results and through the stores themselves.
 * config.dat is parsed as XML, the Run key is read directly, and AppRegistry plants values to
 * simulate trials, a clock turned back and bad codes. CommonTests does not derive from TestBase
 * because it only touches a folder that it creates and deletes itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.Win32;
using JalmeNix;
using Util;
using Xunit;

namespace JalmeNix.Tests
{
    public class ConfigurationManagerTests : TestBase
    {
        private readonly ConfigurationManager _config = new ConfigurationManager();

        [Fact]
        public void ExclusionListAddsRefusesDuplicatesAndRemoves()
        {
            Assert.True(_config.AddToExclusionList("/Data/Photos", EXCLUSION_ITEM_TYPE.FOLDER));
            // Paths compare without regard to case, so the second add is refused.
            Assert.False(_config.AddToExclusionList("/data/PHOTOS", EXCLUSION_ITEM_TYPE.FOLDER));

            ExclusionItem item = _config.GetExclusionList().Single();
            // The stored item keeps the path's original casing and the type's name as text, while
            // the path list gives the lowercase form.
            Assert.Equal("/Data/Photos", item.Path);
            Assert.Equal("FOLDER", item.Type);
            Assert.Equal(new[] { "/data/photos" }, _config.GetExclusionPathList());

            // Removal matches the lowercase path. Once nothing is left, a second removal returns
            // false.
            Assert.True(_config.RemoveFromExclusionList("/data/photos"));
            Assert.Empty(_config.GetExclusionList());
            Assert.False(_config.RemoveFromExclusionList("/data/photos"));
        }

        [Fact]
        public void SystemExclusionListIsKeptApart()
        {
            Assert.True(_config.AddToSystemExclusionList("/Sys/Kernel.img", EXCLUSION_ITEM_TYPE.FILE));

            ExclusionItem item = _config.GetSystemExclusionList().Single();
            Assert.Equal("/Sys/Kernel.img", item.Path);
            Assert.Equal("FILE", item.Type);
            Assert.Equal(new[] { "/sys/kernel.img" }, _config.GetSystemExclusionPathList());
            // System exclusions live in their own store, so the user list stays empty.
            Assert.Empty(_config.GetExclusionList());
        }

        [Fact]
        public void AddScanReportReplacesThePreviousReport()
        {
            Assert.True(_config.AddScanReport(new List<Infections> {
                new Infections { FilePath = "/a.exe", VirusName = "Old", CleanupStatus = "Removed" } }));
            // The second report replaces the first rather than adding to it.
            Assert.True(_config.AddScanReport(new List<Infections> {
                new Infections { FilePath = "/b.exe", VirusName = "New", CleanupStatus = "Quarantined" } }));

            XmlDocument doc = new XmlDocument();
            doc.Load("config.dat");
            // Expects one InfectionList/Item element under the root. Its text holds the path, and
            // its infectionType and cleanStatus attributes hold the virus name and status.
            XmlElement item = Assert.Single(doc.DocumentElement.SelectNodes("InfectionList/Item").Cast<XmlElement>());
            Assert.Equal("/b.exe", item.InnerText);
            Assert.Equal("New", item.GetAttribute("infectionType"));
            Assert.Equal("Quarantined", item.GetAttribute("cleanStatus"));
        }
    }

    public class SettingsManagerTests : TestBase
    {
        [Fact]
        public void MinimizeOnExitRoundTrips()
        {
            // The value reads false because Reset deleted the key before the test started.
            Assert.False(SettingsManager.IsMinimizeOnExit());
            Assert.True(SettingsManager.SetMinimizeOnExit(true));
            Assert.True(SettingsManager.IsMinimizeOnExit());
            Assert.True(SettingsManager.SetMinimizeOnExit(false));
            Assert.False(SettingsManager.IsMinimizeOnExit());
        }

        [Fact]
        public void ScanScheduleIsStoredAndRegistersTheTask()
        {
            Assert.True(SettingsManager.SetScanSchedule(SCAN_SCHEDULES.BIWEEKLY));
            Assert.Equal(SCAN_SCHEDULES.BIWEEKLY, SettingsManager.GetScanSchedule());
            // Storing a schedule and registering the task go together, and NONE removes the task
            // again.
            Assert.True(TaskRegistered());

            Assert.True(SettingsManager.SetScanSchedule(SCAN_SCHEDULES.NONE));
            Assert.Equal(SCAN_SCHEDULES.NONE, SettingsManager.GetScanSchedule());
            Assert.False(TaskRegistered());
        }

        [Fact]
        public void AutoLoadWritesAndDeletesTheRunValue()
        {
            Assert.True(SettingsManager.SetAutoLoad(true));
            Assert.True(SettingsManager.GetAutoLoadSetting());
            // Only the values under Run are compared, so the name the program gives its value does
            // not matter.
            Assert.Contains(System.Windows.Forms.Application.ExecutablePath, RunValues());

            Assert.True(SettingsManager.SetAutoLoad(false));
            Assert.False(SettingsManager.GetAutoLoadSetting());
            Assert.DoesNotContain(System.Windows.Forms.Application.ExecutablePath, RunValues());
        }

        private static List<string> RunValues()
        {
            // CreateSubKey opens the Run key or creates it, so a missing key gives an empty list
            // rather than an exception.
            using (RegistryKey run = Registry.CurrentUser.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run"))
            {
                return run.GetValueNames().Select(name => (string)run.GetValue(name)).ToList();
            }
        }
    }

    public class RegistrationManagerTests : TestBase
    {
        [Fact]
        public void FreshInstallStartsTheTrial()
        {
            // A fresh install is expected to create an app key of exactly MAXSIZE_APPKEY digits,
            // plus a UTC start time within the last minute.
            Assert.Equal(RegistrationStatus.Not_Registered, RegistrationManager.CheckRegistrationStatus());
            Assert.Matches("^[0-9]{" + Constants.MAXSIZE_APPKEY + "}$", AppRegistry.Read(Constants.APPKEY_NAME));
            Assert.InRange(long.Parse(AppRegistry.Read(Constants.APPINIT_NAME)), DateTime.UtcNow.AddMinutes(-1).Ticks, DateTime.UtcNow.Ticks);
            // The status check itself shows no notice; the trial notice seen in the page tests
            // comes from the pages.
            Assert.Empty(Notices);
        }

        [Fact]
        public void TrialExpiresAfterFifteenDays()
        {
            // Fourteen days is still within the trial, but sixteen days has expired.
            StartTrial(14);
            Assert.Equal(RegistrationStatus.Not_Registered, RegistrationManager.CheckRegistrationStatus());
            StartTrial(16);
            Assert.Equal(RegistrationStatus.Expired, RegistrationManager.CheckRegistrationStatus());
        }

        [Fact]
        public void ClockTurnedBackIsInvalid()
        {
            // The first call creates the trial values. A last-run time a day in the future then
            // looks like a clock turned back.
            RegistrationManager.CheckRegistrationStatus();
            AppRegistry.Write(Constants.APPLASTRUN_NAME, DateTime.UtcNow.AddDays(1).Ticks.ToString());

            Assert.Equal(RegistrationStatus.Invalid_Registration, RegistrationManager.CheckRegistrationStatus());
            Assert.Equal(new[] { "Invalid Registration info detected." }, Notices);
        }

        [Fact]
        public void MalformedRegistrationCodeIsInvalid()
        {
            RegistrationManager.CheckRegistrationStatus();
            // A value that is not a well-formed code is planted over whatever the first call
            // stored.
            AppRegistry.Write(Constants.APPREGKEY_NAME, "ABC-not-a-code");

            Assert.Equal(RegistrationStatus.Invalid_Registration, RegistrationManager.CheckRegistrationStatus());
            Assert.Equal(new[] { "Invalid Registration info detected." }, Notices);
        }

        [Fact]
        public void WrongRegistrationCodeIsRejected()
        {
            string appKey = CodeGenerator.GetUniqueNumericKeyOfLength("APP", Constants.MAXSIZE_APPKEY);
            // A made-up code is refused for a freshly generated app key.
            Assert.False(RegistrationManager.ValidateRegistrationCode("005" + new string('0', 42), appKey));
        }
    }

    public class CommonTests
    {
        [Fact]
        public void ThreatDefinitionsNeedAllFourDatabases()
        {
            string database = Path.Combine(Directory.GetCurrentDirectory(), "database");
            Directory.CreateDirectory(database);
            try
            {
                // Before each write, the check must still fail. It passes only after the fourth
                // file exists, even though every file is empty, so only their presence counts.
                string[] files = { "bytecode.cvd", "daily.cvd", "main.cvd", "safebrowsing.cvd" };
                foreach (string file in files)
                {
                    Assert.False(Common.CheckThreatDefinitions());
                    File.WriteAllText(Path.Combine(database, file), "");
                }
                Assert.True(Common.CheckThreatDefinitions());
            }
            finally
            {
                // Runs even when an assertion fails, so the folder never outlives the test.
                Directory.Delete(database, true);
            }
        }
    }
}
