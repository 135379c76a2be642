using System;
using System.Runtime.Serialization;

namespace Allabex.WCF.TaskSchedulerService
{
    [DataContract]
    public class ScheduledTask
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Command { get; set; }

        [DataMember]
        public string Arguments { get; set; }

        [DataMember]
        public DateTime StartTime { get; set; }

        /// <summary>
        /// Zero runs the task once.
        /// </summary>
        [DataMember]
        public TimeSpan Interval { get; set; }

        [DataMember]
        public DateTime? LastRun { get; set; }

        [DataMember]
        public string LastError { get; set; }
    }
}
