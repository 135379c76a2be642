using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Allabex.WCF.TaskSchedulerService.Tests
{
    public class SchedulerTests
    {
        internal static ScheduledTask Append(string name, string path, TimeSpan interval = default(TimeSpan))
        {
            return new ScheduledTask { Name = name, Command = "/bin/sh", Arguments = $"-c \"echo x >> {path}\"", StartTime = DateTime.Now, Interval = interval };
        }

        internal static string TempPath()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        }

        private static int Lines(string path)
        {
            return File.Exists(path) ? File.ReadAllLines(path).Length : 0;
        }

        [Fact]
        public void OneOffTaskRunsOnceRepeatingTaskAgainAndSameNameReplaces()
        {
            var dir = Directory.CreateDirectory(TempPath()).FullName;
            var service = new TaskSchedulerService();
            service.ScheduleTask(new ScheduledTask { Name = "once", Command = "/no/such/command", StartTime = DateTime.Now });
            service.ScheduleTask(Append("once", Path.Combine(dir, "once")));
            service.ScheduleTask(Append("repeat", Path.Combine(dir, "repeat"), TimeSpan.FromSeconds(1)));

            service.StartService();
            Thread.Sleep(4000);
            service.StopService();

            Assert.Equal(1, Lines(Path.Combine(dir, "once")));
            Assert.InRange(Lines(Path.Combine(dir, "repeat")), 2, 5);
            Assert.Equal(2, service.GetTasks().Length);
            Assert.All(service.GetTasks(), task => Assert.Null(task.LastError));
        }

        [Fact]
        public void FailingTaskRaisesErrorAndOthersStillRun()
        {
            var path = TempPath();
            var service = new TaskSchedulerService();
            Exception error = null;
            service.Error += (sender, args) => error = args.Exception;
            service.ScheduleTask(new ScheduledTask { Name = "fails", Command = "/no/such/command", StartTime = DateTime.Now });
            service.ScheduleTask(Append("runs", path));

            service.StartService();
            Thread.Sleep(2000);
            service.StopService();

            Assert.NotNull(error);
            Assert.Equal(1, Lines(path));
            var failed = service.GetTasks().Single(task => task.Name == "fails");
            Assert.NotNull(failed.LastRun);
            Assert.Contains(error.Message, failed.LastError);
        }
    }
}
