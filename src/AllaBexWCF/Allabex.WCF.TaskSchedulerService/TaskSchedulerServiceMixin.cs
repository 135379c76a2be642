using System.Diagnostics;

namespace Allabex.WCF.TaskSchedulerService
{
    public static class TaskSchedulerServiceMixin
    {
        public static void InitTaskSchedulerService()
        {
            if (!EventLog.SourceExists(Constants.ServiceName))
            {
                EventLog.CreateEventSource(Constants.ServiceName, "Application");
            }
        }
    }
}
