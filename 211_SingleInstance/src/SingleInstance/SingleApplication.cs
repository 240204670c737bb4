using System.IO;
using System.Reflection;
using System.Threading;

namespace SingleInstance
{
    public class SingleApplication
    {
        private const int SW_RESTORE = 9; //{Activate and display the window. If the window is minimized or maximized, 
        //the system restores it to its original size and position. 
        //An application should specify this flag when restoring a minimized window}
        private static Mutex mutex;
        public SingleApplication() {}

        public static bool Run()
        {
            if (IsAlreadyRunning())
            {
                return false;
            }
            return true;
        }

        private static bool IsAlreadyRunning()
        {
            var str = Assembly.GetExecutingAssembly().Location;
            FileSystemInfo fileInfo = new FileInfo(str);

            var onlyname = fileInfo.Name;

            bool createdNew;
            // The name is built from the executable's file name under the Global prefix, so copies
            // started from any folder or session count as the same application.
            mutex = new Mutex(true, @"Global\" + onlyname, out createdNew);
            // The mutex is released at once; afterwards only the existence of the named object
            // marks a running copy, and the static field keeps it referenced.
            if (createdNew)
                mutex.ReleaseMutex();

            return !createdNew;
        }
    }
}
