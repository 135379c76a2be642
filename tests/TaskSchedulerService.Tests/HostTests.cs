using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceProcess;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Allabex.TaskSchedulerService;
using Xunit;

namespace Allabex.WCF.TaskSchedulerService.Tests
{
    public class HostTests
    {
        private static readonly string m_exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TaskSchedulerService.exe");

        private static Process Start(string fileName, string arguments, string eventLog = null)
        {
            var info = new ProcessStartInfo(fileName, arguments) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            if (eventLog != null)
            {
                info.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + eventLog;
            }
            return Process.Start(info);
        }

        private static string WaitFor(Func<string> read, string pattern)
        {
            for (var i = 0; i < 300; i++)
            {
                var match = Regex.Match(read(), pattern);
                if (match.Success)
                {
                    return match.Groups[match.Groups.Count - 1].Value;
                }
                Thread.Sleep(100);
            }
            throw new System.TimeoutException(pattern + " not seen in:\n" + read());
        }

        private static ITaskSchedulerService Client(string address)
        {
            return new ChannelFactory<ITaskSchedulerService>(new BasicHttpBinding(), address).CreateChannel();
        }

        [Fact]
        public void AnyOtherArgumentPrintsUsageAndEndsOnEnter()
        {
            using (var process = Start("mono", $"\"{m_exe}\" /x"))
            {
                process.StandardInput.WriteLine();
                Assert.True(process.WaitForExit(30000));
                Assert.Equal("TaskSchedulerService.exe [/console]", process.StandardOutput.ReadToEnd().Trim());
            }
        }

        [Fact]
        public void InstallerRegistersTheWindowsServiceToStartAutomaticallyAsLocalSystem()
        {
            var installer = new TaskSchedulerServiceInstaller();
            var service = installer.Installers.OfType<ServiceInstaller>().Single();

            Assert.Equal(new TaskSchedulerWindowsService().ServiceName, service.ServiceName);
            Assert.Equal(ServiceStartMode.Automatic, service.StartType);
            Assert.Equal(ServiceAccount.LocalSystem, installer.Installers.OfType<ServiceProcessInstaller>().Single().Account);
        }

        [Fact]
        public void ConsoleServerRunsScheduledTasksAndPrintsErrors()
        {
            var path = SchedulerTests.TempPath();
            using (var process = Start("mono", $"\"{m_exe}\" /console"))
            {
                var output = new StringBuilder();
                process.OutputDataReceived += (sender, args) => { lock (output) output.AppendLine(args.Data); };
                process.BeginOutputReadLine();
                Func<string> read = () => { lock (output) return output.ToString(); };

                var client = Client(WaitFor(read, @"Service started on:\s+(\S+)"));
                client.ScheduleTask(new ScheduledTask { Name = "fails", Command = "/no/such/command", StartTime = DateTime.Now });
                client.ScheduleTask(SchedulerTests.Append("runs", path));
                WaitFor(read, "Error: .+");
                WaitFor(() => File.Exists(path) ? "done" : "", "done");

                var tasks = client.GetTasks();
                Assert.NotNull(tasks.Single(task => task.Name == "runs").LastRun);
                Assert.NotEmpty(tasks.Single(task => task.Name == "fails").LastError);
                Assert.Contains($"{Constants.ServiceDescription} ({Constants.ServiceName})", read());

                process.StandardInput.WriteLine();
                Assert.True(process.WaitForExit(30000));
            }
        }

        [Fact]
        public void WindowsServiceRunsUnderMonoServiceAndLogsStartAndStop()
        {
            var dir = Directory.CreateDirectory(SchedulerTests.TempPath()).FullName;
            var path = Path.Combine(dir, "ran");
            var lockFile = Path.Combine(dir, "service.lock");
            Func<string> read = () => String.Concat(Directory.GetFiles(dir, "*.log", SearchOption.AllDirectories).Select(File.ReadAllText));
            Start("mono-service", $"-l:\"{lockFile}\" \"{m_exe}\"", dir).WaitForExit();

            Client(WaitFor(read, "Service started on: \"(.+)\"")).ScheduleTask(SchedulerTests.Append("runs", path));
            WaitFor(() => File.Exists(path) ? "done" : "", "done");

            Start("kill", File.ReadAllText(lockFile).Trim()).WaitForExit();
            WaitFor(read, "Service stopped.");
        }
    }
}
