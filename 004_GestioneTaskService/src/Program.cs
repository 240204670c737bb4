using System.ServiceProcess;

namespace GestioneTaskService
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            // A single service runs in this process; Run blocks until the service control manager
            // stops it.
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[] 
	            { 
		            new GestioneTaskService() 
	            };
            ServiceBase.Run(ServicesToRun);
        }

    }
}
