using System.ServiceModel;

namespace Allabex.WCF.TaskSchedulerService
{
    [ServiceContract]
    public interface ITaskSchedulerService
    {
        [OperationContract]
        void ScheduleTask(ScheduledTask task);

        [OperationContract]
        ScheduledTask[] GetTasks();
    }
}
