using System;
using System.ServiceModel;
using Allabex.Core.Utils;
using Allabex.WCF.TaskSchedulerService;

namespace Allabex.TaskSchedulerService
{
    /// <summary>
    /// Console-mode host for the scheduler. Fields are static so the event handlers below can reach
    /// the service and host.
    /// </summary>
    public class ConsoleTaskSchedulerService
    {
        private static Allabex.WCF.TaskSchedulerService.TaskSchedulerService m_service;

        private static ServiceHost m_serviceHost;

        public static void Run()
        {
            try
            {
                TaskSchedulerServiceMixin.InitTaskSchedulerService();

                m_service = new Allabex.WCF.TaskSchedulerService.TaskSchedulerService();

                m_service.StartService();
                m_service.Error += OnError;

                Console.WriteLine();
                Console.WriteLine("**************************************************");
                Console.WriteLine($"{m_service.Description} ({m_service.Brief})");
                Console.WriteLine("**************************************************");
                Console.WriteLine();

                // ServiceHost(object) hosts this existing instance, so WCF requires the service
                // type to use InstanceContextMode.Single.
                m_serviceHost = new ServiceHost(m_service);
                // Handlers are attached before Open so the Opened address message is printed.
                m_serviceHost.Opened += OnHostOpened;
                m_serviceHost.Closed += OnHostClosed;
                m_serviceHost.Open();

                Console.WriteLine("\nPress <Enter> to exit.\n");
                Console.ReadLine();
            }
            catch (Exception ex)
            {
                // Failures in init, start or Open land here. Waiting for Enter keeps the message
                // on screen.
                Console.WriteLine(ex.GetExceptionMessage());
                Console.WriteLine("\nPress <Enter> to exit.\n");
                Console.ReadLine();
            }
        }

        private static void OnHostOpened(object sender, EventArgs e)
        {
            Console.WriteLine("Service started on:\n" + m_service.Address(m_serviceHost) + "\n");
        }

        private static void OnHostClosed(object sender, EventArgs e)
        {
            Console.WriteLine("Service stoped.\n");
        }

        private static void OnError(object sender, ServiceError.ServiceErrorEventArgs args)
        {
            Console.WriteLine("Error: " + args.Exception.GetExceptionMessage() + "\n");
        }
    }
}
