using System;
using System.ServiceModel;
using System.ServiceProcess;
using Allabex.Core.Utils;
using Allabex.WCF.TaskSchedulerService;

namespace Allabex.TaskSchedulerService
{
    public partial class TaskSchedulerWindowsService : ServiceBase
    {
        private static Allabex.WCF.TaskSchedulerService.TaskSchedulerService m_service;

        private static ServiceHost m_serviceHost;

        public TaskSchedulerWindowsService()
        {
            InitializeComponent();

            this.ServiceName = Constants.ServiceName;
            // These override the true values set in InitializeComponent, so pause/continue and
            // shutdown requests are not accepted.
            this.CanPauseAndContinue = false;
            this.CanShutdown = false;

            // Initialization and the host are built once per process here. OnStart and OnStop only
            // start and stop them.
            TaskSchedulerServiceMixin.InitTaskSchedulerService();

            m_service = new Allabex.WCF.TaskSchedulerService.TaskSchedulerService();

            m_service.Error += OnError;

            m_serviceHost = new ServiceHost(m_service);
        }

        protected override void OnStart(string[] args)
        {
            try
            {
                m_service.StartService();

                // The scheduler is started before the host opens, so no calls are accepted until
                // it is running.
                m_serviceHost.Open();

                WriteInfoToLog($"Service started on: \"{m_service.Address(m_serviceHost)}\"");
            }
            catch (Exception ex)
            {
                WriteErrorToLog(ex.GetExceptionMessage());
                // Rethrowing after logging lets the Service Control Manager see that the start
                // failed.
                throw;
            }
        }

        protected override void OnStop()
        {
            try
            {
                // The scheduler stops before the host closes.
                m_service.StopService();

                m_serviceHost.Close();

                WriteInfoToLog("Service stopped.");
            }
            catch (Exception ex)
            {
                WriteErrorToLog(ex.GetExceptionMessage());
                // Rethrowing lets the Service Control Manager report the failed stop.
                throw;
            }
        }

        private void OnError(object sender, ServiceError.ServiceErrorEventArgs args)
        {
            WriteErrorToLog(args.Exception.GetExceptionMessage());
        }

        private void WriteInfoToLog(string message)
        {
            Allabex.WCF.TaskSchedulerService.TaskSchedulerService.WriteInfoToLog(message);
        }

        private void WriteErrorToLog(string message)
        {
            Allabex.WCF.TaskSchedulerService.TaskSchedulerService.WriteErrorToLog(message);
        }
    }
}
