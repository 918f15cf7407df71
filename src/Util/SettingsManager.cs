/*
 * Saves user preferences as registry values through RegistryManager and keeps outside state in
 * step with them. Each setter writes its value first and returns false if that write fails.
 * Readers treat a missing or unexpected value as the default off state. The scan schedule is also
 * turned into a Windows Task Scheduler task that relaunches the executable with AUTORUN=1, and the
 * startup option adds or removes an entry under the current user's Run key.
 */
using System;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;

namespace Util
{
    public class SettingsManager
    {
        public static Boolean SetMinimizeOnExit(Boolean minimize)
        {
            RegistryManager rm = new RegistryManager();
            // Stored as "1" or "0"; IsMinimizeOnExit treats only an exact "1" as true.
            if (!rm.Write(Constants.SETTING_MINIMIZEONEXIT, minimize ? "1" : "0"))
            {
                return false;
            }
            return true;
        }

        public static Boolean IsMinimizeOnExit()
        {
            RegistryManager rm = new RegistryManager();
            String val = rm.Read(Constants.SETTING_MINIMIZEONEXIT);
            if (String.IsNullOrEmpty(val))
            {
                return false;
            }
            if (val.Equals("1"))
            {
                return true;
            }
            return false;
        }

        public static Boolean SetScanSchedule(JalmeNix.SCAN_SCHEDULES schedule)
        {
            RegistryManager rm = new RegistryManager();
            // The enum name is stored, and GetScanSchedule matches it back by name. The registry
            // is written before the task is touched, so a failed write leaves the existing task
            // unchanged.
            if (!rm.Write(Constants.SETTING_SCANSCHEDULE, schedule.ToString()))
            {
                return false;
            }

            using (TaskService ts = new TaskService())
            {
                // Any existing task is deleted before a new one is registered, so at most one task
                // with this name remains. For NONE the deletion alone turns scheduling off.
                // Exceptions from TaskService are not caught here.
                if (ts.FindTask(Constants.SETTING_TASKSCHEDULER_NAME, true) != null)
                {
                    // Remove the existing task
                    ts.RootFolder.DeleteTask(Constants.SETTING_TASKSCHEDULER_NAME);
                }

                if (schedule != JalmeNix.SCAN_SCHEDULES.NONE)
                {
                    // Create a new task definition and assign properties
                    TaskDefinition td = ts.NewTask();
                    td.RegistrationInfo.Description = "Schedule JalmeNix for Auto Run";

                    // Create an action that will launch this application whenever the trigger fires
                    td.Actions.Add(new ExecAction(System.Windows.Forms.Application.ExecutablePath, "AUTORUN=1", null));

                    // Daily fires every day, weekly every Monday and biweekly every second Monday.
                    // The monthly trigger is added without setting any days or months in this
                    // code.
                    switch (schedule)
                    {
                        case JalmeNix.SCAN_SCHEDULES.DAILY:
                            DailyTrigger dt = new DailyTrigger();
                            dt.DaysInterval = 1;
                            td.Triggers.Add(dt);
                            break;
                        case JalmeNix.SCAN_SCHEDULES.WEEKLY:
                            WeeklyTrigger wt = new WeeklyTrigger();
                            wt.WeeksInterval = 1;
                            wt.DaysOfWeek = DaysOfTheWeek.Monday;
                            td.Triggers.Add(wt);
                            break;
                        case JalmeNix.SCAN_SCHEDULES.BIWEEKLY:
                            WeeklyTrigger bwt = new WeeklyTrigger();
                            bwt.WeeksInterval = 2;
                            bwt.DaysOfWeek = DaysOfTheWeek.Monday;
                            td.Triggers.Add(bwt);
                            break;
                        case JalmeNix.SCAN_SCHEDULES.MONTHLY:
                            MonthlyTrigger mt = new MonthlyTrigger();
                            td.Triggers.Add(mt);
                            break;
                    }

                    // Register the task in the root folder
                    ts.RootFolder.RegisterTaskDefinition(Constants.SETTING_TASKSCHEDULER_NAME, td);
                }

            }
            return true;
        }

        /// <summary>
        /// An empty or unrecognised value, such as "HOURLY", returns NONE.
        /// </summary>
        public static JalmeNix.SCAN_SCHEDULES GetScanSchedule()
        {
            RegistryManager rm = new RegistryManager();
            JalmeNix.SCAN_SCHEDULES selection = JalmeNix.SCAN_SCHEDULES.NONE;
            String val = rm.Read(Constants.SETTING_SCANSCHEDULE);
            if (String.IsNullOrEmpty(val))
            {
                selection = JalmeNix.SCAN_SCHEDULES.NONE;
            }
            else if (val == JalmeNix.SCAN_SCHEDULES.NONE.ToString())
            {
                selection = JalmeNix.SCAN_SCHEDULES.NONE;
            }
            else if (val == JalmeNix.SCAN_SCHEDULES.DAILY.ToString())
            {
                selection = JalmeNix.SCAN_SCHEDULES.DAILY;
            }
            else if (val == JalmeNix.SCAN_SCHEDULES.WEEKLY.ToString())
            {
                selection = JalmeNix.SCAN_SCHEDULES.WEEKLY;
            }
            else if (val == JalmeNix.SCAN_SCHEDULES.BIWEEKLY.ToString())
            {
                selection = JalmeNix.SCAN_SCHEDULES.BIWEEKLY;
            }
            else if (val == JalmeNix.SCAN_SCHEDULES.MONTHLY.ToString())
            {
                selection = JalmeNix.SCAN_SCHEDULES.MONTHLY;
            }
            return selection;
        }

        /// <summary>
        /// The Run entry is named after the uppercased product name and points at the current
        /// executable path. Only that write decides the return value; the result of the later flag
        /// write is ignored.
        /// </summary>
        public static Boolean SetAutoLoad(Boolean autoLoadOnStartup)
        {
            RegistryManager rm;
            if (autoLoadOnStartup)
            {
                rm = new RegistryManager();
                rm.BaseRegistryKey = Registry.CurrentUser;
                rm.SubKey = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run";
                if (!rm.Write(System.Windows.Forms.Application.ProductName.ToUpper(), System.Windows.Forms.Application.ExecutablePath))
                {
                    return false;
                }

                rm = new RegistryManager();
                rm.Write(Constants.SETTING_SETRUNATSTARTUP, "1");
            }
            else
            {
                rm = new RegistryManager();
                rm.BaseRegistryKey = Registry.CurrentUser;
                rm.SubKey = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run";
                // If removing the Run entry fails, false is returned before the stored flag is set
                // to "0", so the flag keeps its old value.
                if (!rm.DeleteKey(System.Windows.Forms.Application.ProductName.ToUpper()))
                {
                    return false;
                }

                rm = new RegistryManager();
                rm.Write(Constants.SETTING_SETRUNATSTARTUP, "0");
            }
            return true;
        }

        /// <summary>
        /// Reports the stored flag written by SetAutoLoad, not whether the Run entry actually
        /// exists; only "1" means enabled.
        /// </summary>
        public static Boolean GetAutoLoadSetting()
        {
            RegistryManager rm = new RegistryManager();
            String val = rm.Read(Constants.SETTING_SETRUNATSTARTUP);
            if (String.IsNullOrEmpty(val))
            {
                return false;
            }
            if (val.Equals("1"))
            {
                return true;
            }
            return false;
        }

    }
}
