using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Linq;
using System.ServiceProcess;
using Allabex.WCF.TaskSchedulerService;

namespace Allabex.TaskSchedulerService
{
    [RunInstaller(true)]
    public partial class TaskSchedulerServiceInstaller : Installer
    {
        /// <summary>
        /// BeforeInstall removes any existing service with the same name so that reinstalling does
        /// not fail.
        /// </summary>
        public TaskSchedulerServiceInstaller()
        {
            // https://stackoverflow.com/questions/1195478/how-to-make-a-net-windows-service-start-right-after-the-installation
            this.BeforeInstall += OnBeforeInstall;

            InitializeComponent();

            // serviceInstaller exists only after InitializeComponent, so these assignments must
            // follow it.
            serviceInstaller.ServiceName = Constants.ServiceName;
            serviceInstaller.DisplayName = Constants.ServiceDisplayName;
            serviceInstaller.Description = Constants.ServiceDescription;
        }

        /// <summary>
        /// Start service after install.
        /// </summary>
        /// <param name="savedState"></param>
        protected override void OnAfterInstall(System.Collections.IDictionary savedState)
        {
            base.OnAfterInstall(savedState);

            using (ServiceController sc = new ServiceController(serviceInstaller.ServiceName))
            {
                // Automatic start type takes effect only at the next boot, so the service is
                // started explicitly after registration.
                sc.Start();
            }
        }

        /// <summary>
        /// https://stackoverflow.com/questions/1195478/how-to-make-a-net-windows-service-start-right-after-the-installation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnBeforeInstall(object sender, InstallEventArgs e)
        {
            var services = ServiceController.GetServices();
            // Service names are compared ignoring case, as Windows treats them.
            if (services.Any((s) => { return String.Equals(s.ServiceName, Constants.ServiceName, StringComparison.OrdinalIgnoreCase); }))
            {
                // A separate installer removes the old registration and shares this install's
                // Context, so its output goes to the same log.
                var ServiceInstallerObj = new ServiceInstaller();
                ServiceInstallerObj.Context = Context;
                ServiceInstallerObj.ServiceName = Constants.ServiceName;
                ServiceInstallerObj.Uninstall(null);
            }
        }
    }
}
