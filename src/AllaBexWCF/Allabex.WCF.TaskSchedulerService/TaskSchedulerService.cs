using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Allabex.Core.Utils;

namespace Allabex.WCF.TaskSchedulerService
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class TaskSchedulerService : ITaskSchedulerService
    {
        private readonly Dictionary<string, ScheduledTask> m_tasks = new Dictionary<string, ScheduledTask>();

        private Timer m_timer;

        public event ServiceError.ServiceErrorEventHandler Error;

        public string Description => Constants.ServiceDescription;

        public string Brief => Constants.ServiceName;

        public void StartService()
        {
            m_timer = new Timer(OnTimer, null, 0, 1000);
        }

        public void StopService()
        {
            m_timer?.Dispose();
            m_timer = null;
        }

        public string Address(ServiceHost host)
        {
            return String.Join("\n", host.Description.Endpoints.Select(endpoint => endpoint.Address.Uri));
        }

        public void ScheduleTask(ScheduledTask task)
        {
            lock (m_tasks)
            {
                m_tasks[task.Name] = task;
            }
        }

        public ScheduledTask[] GetTasks()
        {
            lock (m_tasks)
            {
                return m_tasks.Values.ToArray();
            }
        }

        public static void WriteInfoToLog(string message)
        {
            EventLog.WriteEntry(Constants.ServiceName, message, EventLogEntryType.Information);
        }

        public static void WriteErrorToLog(string message)
        {
            EventLog.WriteEntry(Constants.ServiceName, message, EventLogEntryType.Error);
        }

        private void OnTimer(object state)
        {
            lock (m_tasks)
            {
                var now = DateTime.UtcNow;
                foreach (var task in m_tasks.Values)
                {
                    var startTime = task.StartTime.ToUniversalTime();
                    if (startTime <= now && (task.LastRun == null || task.LastRun.Value.ToUniversalTime() < startTime))
                    {
                        Run(task, now);
                    }
                }
            }
        }

        private void Run(ScheduledTask task, DateTime now)
        {
            task.LastRun = now;
            if (task.Interval != TimeSpan.Zero)
            {
                task.StartTime += task.Interval;
            }
            try
            {
                Process.Start(new ProcessStartInfo(task.Command, task.Arguments) { UseShellExecute = false }).Dispose();
                task.LastError = null;
            }
            catch (Exception ex)
            {
                task.LastError = ex.GetExceptionMessage();
                Error?.Invoke(this, new ServiceError.ServiceErrorEventArgs(ex));
            }
        }
    }
}
