/*
 * Exposes a WinForms window to COM callers by hosting a single MilleFSEDownloaderSingleton form on
 * its own STA background thread and forwarding calls to it with Invoke, so the form's code runs on
 * its own UI thread. Show creates the thread and form when no usable one exists, waits for the
 * window handle, then forwards; later calls reuse the live form. The static form reference is
 * shared by every instance of this class. The other methods and the property setters do nothing
 * while no form exists.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DAO_BASE;
using Eu.Teltaza.MilleCommons;
using Eu.Teltaza.MilleCommons.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading;

namespace MilleFSEDownloader
{
    /// <summary>
    /// ClassInterfaceType.None exposes only IMilleFSEDownloader to COM, and clients create the
    /// class by this ProgId.
    /// </summary>
    [ComVisible(true)]
    [ProgId("MilleFSEDownloader")]
    [ClassInterface(ClassInterfaceType.None)]
    public class MilleFSEDownloader: IMilleFSEDownloader
    {
        private static Thread _formThread = null;
        private static MilleFSEDownloaderSingleton _instance = null;
        public void Show(string patientId, string jsonParams)
        {
            // A form that is disposed or has no handle cannot take Invoke, so a new thread and
            // form replace it.
            if (_instance != null && _instance.IsHandleCreated && !_instance.IsDisposed)
            {
                _instance.Invoke((Action)(() => _instance.Show(patientId, jsonParams)));
                return;
            }

            _formThread = new Thread(() =>
            {
                _instance = new MilleFSEDownloaderSingleton();
                Application.Run(_instance);
            });

            // STA is required for the WinForms message loop, and IsBackground stops this thread
            // from keeping the process alive.
            _formThread.SetApartmentState(ApartmentState.STA);
            _formThread.IsBackground = true;
            _formThread.Start();

            // Invoke needs a created handle, so this polls every 10 ms until the form thread has
            // one.
            while (_instance == null || !_instance.IsHandleCreated)
            {
                Thread.Sleep(10);
            }

            _instance.Invoke((Action)(() => _instance.Show(patientId, jsonParams)));
        }

        public void Reset(string patientId, string jsonParams)
        {
            _instance?.Invoke((Action)(() => _instance.Reset(patientId, jsonParams)));
        }

        public void LoadDocumentList(string json, string msg)
        {
            _instance?.Invoke((Action)(() => _instance.LoadDocumentList(json, msg)));
        }

        public void UpdateDocumentStatus(string json, string msg)
        {
            _instance?.Invoke((Action)(() => _instance.UpdateDocumentStatus(json, msg)));
        }

        public void Close()
        {
            var form = _instance;
            form?.Invoke((Action)(() => form.Close()));
            // The shared reference is cleared only if it still points to the form just closed, so
            // a form that Show created in the meantime is kept.
            Interlocked.CompareExchange(ref _instance, null, form);
        }

        public string RequiredAction { 
            get
            {
                // The getter reads the form's property directly, without Invoke.
                return _instance?.RequiredAction;
            }
            set
            {
                _instance?.Invoke((Action)(() => _instance.RequiredAction = value));
            }
        }

        public string ActionData
        {
            get
            {
                return _instance?.ActionData;
            }
            set 
            { 
                _instance?.Invoke((Action)(() => _instance.ActionData = value));
            }
        }
    }
}
