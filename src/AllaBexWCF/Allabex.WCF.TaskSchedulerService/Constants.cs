namespace Allabex.WCF.TaskSchedulerService
{
    public static class Constants
    {
        public const string ServiceName = "AllabexTaskScheduler";

        public const string ServiceDisplayName = "Allabex Task Scheduler";

        public const string ServiceDescription = "Runs the scheduled tasks of the Allabex system";
    }
}
