using System;
using System.IO;
using System.Reflection;
using Elvetia.Scheduler;
using Xunit;

namespace Scheduler.Tests
{
    public class SchedulerTests
    {
        static readonly bool[] Every = { true, true, true, true, true, true, true };

        static ScheduledTask Task(string name, string time, bool[] dow = null, params string[] args)
        {
            return new ScheduledTask { Description = name, Time = time, DowFlags = dow ?? Every, Executable = "sh", WorkingDirectory = "/bin", Arguments = args };
        }

        [Fact]
        public void DueTasksAcrossMidnightFollowTheirWeekday()
        {
            var db = new SchedulerDatabase();
            db.Add(Task("late", "23:30"));
            db.Add(Task("early", "00:10", new[] { false, true, false, false, false, false, false })); // Monday only
            db.Add(Task("noon", "12:00"));
            // Sunday 2026-12-13 23:00 to Monday 00:30
            var found = db.GetTasks(new DateTime(2026, 12, 13, 23, 0, 0), new DateTime(2026, 12, 14, 0, 30, 0));
            Assert.Equal(new[] { "late", "early" }, Array.ConvertAll(found, t => t.Description));
            // begin inclusive, end exclusive
            Assert.Single(db.GetTasks("12:00", "12:01", DayOfWeek.Friday));
            Assert.Empty(db.GetTasks("11:00", "12:00", DayOfWeek.Friday));
            db.DeleteTask(db.FindTaskByDescription("noon"));
            Assert.Null(db.FindTaskByDescription("noon"));
        }

        [Fact]
        public void TaskAtTheLastMinuteIsDueInAWindowAcrossMidnight()
        {
            var db = new SchedulerDatabase();
            db.Add(Task("last", "23:59"));
            var found = db.GetTasks(new DateTime(2026, 12, 13, 23, 58, 0), new DateTime(2026, 12, 14, 0, 1, 0));
            Assert.Equal(new[] { "last" }, Array.ConvertAll(found, t => t.Description));
        }

        [Fact]
        public void TimesAreValidatedAndCompared()
        {
            Assert.True(TimeUtils.LessOrEquals("08.30", "08:30"));
            Assert.False(TimeUtils.Less("08:30", "08:30"));
            Assert.True(TimeUtils.Less("08:59", "09:00"));
            Assert.False(TimeUtils.TimeIsValid("8:30"));
            Assert.False(TimeUtils.TimeIsValid("24:00"));
            Assert.False(TimeUtils.TimeIsValid("12:3"));
            Assert.Throws<ArgumentException>(() => TimeUtils.Less("25:00", "09:00"));
        }

        [Fact]
        public void TaskListRoundTripsThroughXmlFile()
        {
            var dao = new SchedulerDatabaseDAO();
            var db = new SchedulerDatabase();
            db.Add(Task("backup", "02:15", null, "/tmp/a b", "x"));
            string file = Path.GetTempFileName();
            dao.WriteToFile(file, db);
            var back = dao.LoadDatabase(file).FindTaskByDescription("backup");
            Assert.Equal("02:15", back.Time);
            Assert.Equal(new[] { "/tmp/a b", "x" }, back.Arguments);
            Assert.Equal(7, back.DowFlags.Length);
            Assert.Throws<InvalidOperationException>(() => dao.LoadFromString("<other/>"));
        }

        [Fact]
        public void ArgumentsAreJoinedAndQuoted()
        {
            var p = Task("t", "10:00", null, "/A=x", "a b", "q\"t", "").CreateProcessOfMyself();
            Assert.Equal("/A=x \"a b\" \"q\"\"t\" \"\" ", p.StartInfo.Arguments);
            Assert.Equal("/bin/sh", p.StartInfo.FileName);
        }

        [Fact]
        public void ExecuteRunsTheProgramAndReturnsItsExitCode()
        {
            string file = Path.Combine(Path.GetTempPath(), "sched test " + Guid.NewGuid().ToString("N"));
            Assert.Equal(3, Task("t", "10:00", null, "-c", "echo ok > \"$0\"; exit 3", file).Execute());
            Assert.Equal("ok", File.ReadAllText(file).Trim());
            Assert.Equal(1, new ScheduledTask { Executable = "missing.exe", WorkingDirectory = "/bin", Arguments = new string[0] }.Execute());
        }

        class Service : global::GestioneTaskService.GestioneTaskService
        {
            public void Start() { OnStart(new string[0]); }
        }

        [Fact]
        public void ServiceRunsTasksDueSinceItsLastCheck()
        {
            string dir = Path.GetDirectoryName(typeof(global::GestioneTaskService.GestioneTaskService).Assembly.Location);
            string outFile = Path.Combine(Path.GetTempPath(), "svc_" + Guid.NewGuid().ToString("N"));
            DateTime prev = DateTime.Now.AddMinutes(-1);
            var db = new SchedulerDatabase();
            db.Add(Task("write", prev.ToString("HH:mm"), null, "-c", "date > \"$0\"", outFile));
            new SchedulerDatabaseDAO().WriteToFile(Path.Combine(dir, "scheduled_tasks.xml"), db);
            try
            {
                var svc = new Service();
                svc.Start();
                typeof(global::GestioneTaskService.GestioneTaskService).GetField("lastCheck", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(svc, prev);
                svc.OnTimer(null, null);
                svc.Stop();
                Assert.True(File.Exists(outFile));
            }
            finally
            {
                File.Delete(Path.Combine(dir, "scheduled_tasks.xml"));
            }
        }
    }
}
