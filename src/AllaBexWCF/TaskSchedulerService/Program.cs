using System;
using System.ServiceProcess;

namespace Allabex.TaskSchedulerService
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // With no arguments the process is assumed to be started by the Service Control
            // Manager.
            if (args.Length == 0) RunAsWindowsService();
            else
            {
                // Only the first argument is read. Lower-casing lets "/Console" match too.
                switch (args[0].ToLower())
                {
                    case "/console":
                    case "-console":
                        RunAsConsoleServer();
                        break;
                    default:
                        // Waits for Enter so the usage text stays visible.
                        Console.WriteLine("TaskSchedulerService.exe [/console]");
                        Console.ReadLine();
                        break;
                }
            }
        }

        static void RunAsConsoleServer()
        {
            ConsoleTaskSchedulerService.Run();
        }

        static void RunAsWindowsService()
        {
            ServiceBase.Run(new ServiceBase[]
            {
                new TaskSchedulerWindowsService()
            });
        }
    }
}
