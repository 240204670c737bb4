using System;
using System.Windows.Forms;

namespace QueueMonitor
{
    internal static class Program
    {
        /// <summary>
        /// Opens the queue activity form.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new QueueActivity());
        }
    }
}
