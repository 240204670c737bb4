/*
 * Main sets up Windows Forms rendering, can pin the process to one processor, and hands an
 * SOLE_ServerRpc built from the first command-line argument to SingleApplication.Run.
 * _DeviceVolumeMonitor is a NativeWindow that compares each message it gets with a registered
 * window message and passes that message's WParam to its DeviceVolumeMonitor.
 */
using log4net;
using Microsoft.Win32;
using SingleInstance;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using UtilityLib;

namespace DRASARIO
{
    public class DeviceVolumeMonitorException : ApplicationException
    {
        public DeviceVolumeMonitorException(string aMessage)
          : base(aMessage)
        {
        }
    }

    internal class _DeviceVolumeMonitor : NativeWindow
    {
        private DeviceVolumeMonitor fMonitor;
        /// <summary>
        /// Zero means the message id has not been registered yet.
        /// </summary>
        private uint queryCancelAutoPlay = 0;

        [DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
        private static extern uint RegisterWindowMessage(string lpString);

        public _DeviceVolumeMonitor(DeviceVolumeMonitor aMonitor)
        {
            fMonitor = aMonitor;
        }

        protected override void WndProc(ref Message aMessage)
        {
            base.WndProc(ref aMessage);
            // Registration happens on the first message; if RegisterWindowMessage fails it returns
            // zero, so it is tried again on the next message.
            if (queryCancelAutoPlay == 0)
            {
                queryCancelAutoPlay = RegisterWindowMessage("millewin_event");
            }

            if (aMessage.Msg == queryCancelAutoPlay)
            {
                fMonitor.TriggerEvents(false, (int)aMessage.WParam);
            }
        }
    }

    internal static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            String lParam = string.Empty;
            if (Environment.ProcessorCount > 1)
            {
                // The affinity mask 2 sets only bit 1, so the process runs only on the second
                // logical processor, which a single-processor machine lacks.
                Process.GetCurrentProcess().ProcessorAffinity = (IntPtr)2;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Without arguments lParam stays empty, and any arguments after the first are ignored.
            if (args.Length > 0)
            {
                lParam = args[0];
            }

            SingleApplication.Run(new SOLE_ServerRpc(lParam));
        }
    }
}
