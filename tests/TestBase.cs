/*
 * Gives every settings and UI test the same clean start and an automatic responder for the
 * program's modal prompts. The reset runs both before and after each test. Dispose unhooks the
 * responder before restoring config.dat. The assembly attribute runs tests one at a time because
 * they share one registry key, one config file, the task store and the screen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using JalmeNix;
using Microsoft.Win32.TaskScheduler;
using Util;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalmeNix.Tests
{
    /// <summary>
    /// Starts each test from a fresh registry key, no scan task and no Run value, and puts
    /// config.dat back afterwards. Every NotificationBox raised meanwhile is answered with
    /// Answer and its message kept in Notices.
    /// </summary>
    public abstract class TestBase : IDisposable
    {
        protected readonly RegistryManager AppRegistry = new RegistryManager();
        protected readonly List<string> Notices = new List<string>();
        protected string Answer = "OK";
        /// <summary>
        /// Read from the working directory at construction, so a missing config.dat fails every
        /// test before it starts.
        /// </summary>
        private readonly string _config = File.ReadAllText("config.dat");

        protected TestBase()
        {
            Reset();
            Application.Idle += AnswerNotifications;
        }

        public void Dispose()
        {
            Application.Idle -= AnswerNotifications;
            File.WriteAllText("config.dat", _config);
            Reset();
        }

        private void Reset()
        {
            // Runs before the key tree is deleted, because the Run value lives under another key
            // that the deletion would not reach.
            SettingsManager.SetAutoLoad(false);
            // Passing false means a key that is already gone is no error.
            AppRegistry.BaseRegistryKey.DeleteSubKeyTree(AppRegistry.SubKey, false);
            using (TaskService ts = new TaskService())
            {
                ts.RootFolder.DeleteTask(Constants.SETTING_TASKSCHEDULER_NAME);
            }
        }

        protected static bool TaskRegistered()
        {
            using (TaskService ts = new TaskService())
            {
                return ts.FindTask(Constants.SETTING_TASKSCHEDULER_NAME, true) != null;
            }
        }

        protected void StartTrial(int daysAgo)
        {
            AppRegistry.Write(Constants.APPKEY_NAME, "123456789012");
            // The start time is stored as UTC ticks, daysAgo days before now; for example, 16 puts
            // it sixteen days back.
            AppRegistry.Write(Constants.APPINIT_NAME, DateTime.UtcNow.AddDays(-daysAgo).Ticks.ToString());
        }

        /// <summary>
        /// Application.Idle also fires inside a ShowDialog loop, so a prompt raised during a test
        /// call is answered there without blocking the test.
        /// </summary>
        private void AnswerNotifications(object sender, EventArgs e)
        {
            // ToList takes a snapshot because clicking a button closes its box and changes
            // OpenForms during the loop.
            foreach (NotificationBox box in Application.OpenForms.OfType<NotificationBox>().ToList())
            {
                Button button = box.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>()
                    .FirstOrDefault(b => b.Text == Answer) ?? (Button)box.AcceptButton;
                // A box that already has a DialogResult is being closed. Skipping it keeps later
                // idle events from recording the same prompt twice.
                if (box.Visible && box.DialogResult == DialogResult.None && button != null)
                {
                    Notices.Add(box.Controls.OfType<Label>().Single().Text);
                    button.PerformClick();
                }
            }
        }

        /// <summary>Shows the form, or the page in a form, and lets it load.</summary>
        protected static Form Host(Control page)
        {
            Form form = page as Form;
            if (form == null)
            {
                form = new Form();
                form.ClientSize = page.Size;
                form.Controls.Add(page);
            }
            form.Show();
            Pump();
            return form;
        }

        protected static void Pump()
        {
            // Ten rounds of DoEvents, each followed by 10 ms of sleep, give about 100 ms for
            // queued layout, painting and closing to run.
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        protected static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants by Name. It throws if there is not exactly one match, or if
            // that match is not of type T.
            return (T)parent.Controls.Find(name, true).Single();
        }
    }
}
