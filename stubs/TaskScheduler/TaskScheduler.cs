// STAND-IN for the Windows Task Scheduler library (namespace Microsoft.Win32.TaskScheduler), which
// drives a Windows service that this machine lacks. It holds only the members that
// Util.SettingsManager calls, and keeps each registered task as one text file (its description,
// actions and triggers) in the user's local application data, so that tasks outlive a run.
// Nothing runs the tasks.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Win32.TaskScheduler
{
    [Flags]
    public enum DaysOfTheWeek : short
    {
        Sunday = 1, Monday = 2, Tuesday = 4, Wednesday = 8, Thursday = 16, Friday = 32, Saturday = 64
    }

    public abstract class Action
    {
    }

    public class ExecAction : Action
    {
        private readonly string _command;

        /// <summary>
        /// This stub drops the working directory argument, whereas the library's ExecAction keeps
        /// it as WorkingDirectory.
        /// </summary>
        public ExecAction(string path, string arguments, string workingDirectory)
        {
            _command = path + " " + arguments;
        }

        public override string ToString()
        {
            return "Exec " + _command;
        }
    }

    public abstract class Trigger
    {
    }

    public class DailyTrigger : Trigger
    {
        public short DaysInterval { get; set; } = 1;

        public override string ToString()
        {
            return string.Format("Daily, every {0} day(s)", DaysInterval);
        }
    }

    public class WeeklyTrigger : Trigger
    {
        public short WeeksInterval { get; set; } = 1;
        public DaysOfTheWeek DaysOfWeek { get; set; } = DaysOfTheWeek.Sunday;

        public override string ToString()
        {
            return string.Format("Weekly, every {0} week(s) on {1}", WeeksInterval, DaysOfWeek);
        }
    }

    public class MonthlyTrigger : Trigger
    {
        public override string ToString()
        {
            return "Monthly, on day 1";
        }
    }

    public class RegistrationInfo
    {
        public string Description { get; set; }
    }

    public class TaskDefinition
    {
        public RegistrationInfo RegistrationInfo { get; } = new RegistrationInfo();
        public List<Action> Actions { get; } = new List<Action>();
        public List<Trigger> Triggers { get; } = new List<Trigger>();
    }

    public class Task
    {
    }

    public class TaskFolder
    {
        private readonly string _directory;

        internal TaskFolder(string directory)
        {
            _directory = directory;
        }

        internal string TaskFile(string name)
        {
            return Path.Combine(_directory, name + ".task");
        }

        public void DeleteTask(string name)
        {
            File.Delete(TaskFile(name));
        }

        public Task RegisterTaskDefinition(string path, TaskDefinition definition)
        {
            List<string> lines = new List<string>();
            lines.Add("Description: " + definition.RegistrationInfo.Description);
            definition.Actions.ForEach(a => lines.Add("Action: " + a));
            definition.Triggers.ForEach(t => lines.Add("Trigger: " + t));
            Directory.CreateDirectory(_directory);
            File.WriteAllLines(TaskFile(path), lines);
            return new Task();
        }
    }

    public class TaskService : IDisposable
    {
        public TaskService()
        {
            RootFolder = new TaskFolder(Path.Combine(Environment.GetFolderPath(
                Environment.SpecialFolder.LocalApplicationData), "TaskScheduler"));
        }

        public TaskFolder RootFolder { get; private set; }

        /// <summary>
        /// searchAllFolders is ignored here and only the root folder's file is checked; the library
        /// also searches subfolders when it is true.
        /// </summary>
        public Task FindTask(string name, bool searchAllFolders)
        {
            return File.Exists(RootFolder.TaskFile(name)) ? new Task() : null;
        }

        public TaskDefinition NewTask()
        {
            return new TaskDefinition();
        }

        /// <summary>
        /// This stub does nothing on Dispose; the library's TaskService releases its connection to
        /// the scheduler service.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
