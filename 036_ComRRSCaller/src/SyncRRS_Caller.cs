/*
 * Exposes a COM object with three late-bound calls that forward to another COM object, located by
 * the ProgID "SyncRRS_NewCom". The target type and its single instance are created lazily on the
 * first call and cached in two fields that all three methods share, so any method can be called
 * first. The constructor hooks assembly resolution so that dependencies the runtime cannot find
 * are loaded from a folder named in the registry.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Com_RRSCaller
{
    /// <summary>
    /// The interface is dispatch-only, so COM clients bind to these members by name at run time.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISyncRRS_Caller
    {
        void doWork(string userid, string SyncMLCredential);

        string getstate();

        string DownloadPatients(string userid, string SyncMLCredential);
    }

    /// <summary>
    /// With ClassInterfaceType.None, COM clients see only the ISyncRRS_Caller members.
    /// </summary>
    [ComVisible(true)]
    [ProgId("SyncRRS_Caller")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ISyncRRS_Caller))]
    public class SyncRRS_Caller : ISyncRRS_Caller, IDisposable
    {
        /// <summary>
        /// Stays null until a ProgID lookup succeeds, so a failed lookup is retried on the next
        /// call.
        /// </summary>
        private Type _SyncRRS_New_Type;

        /// <summary>
        /// One target instance is reused by every call; Dispose does not release it.
        /// </summary>
        private object _SyncRRS_New_COM;

        public SyncRRS_Caller()
        {
            // The handler stays attached for the life of the app domain and runs only when normal
            // loading fails.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
        }

        public void Dispose()
        {
        }

        public string DownloadPatients(string userid, string SyncMLCredential)
        {
            object[] args = new object[2] { userid, SyncMLCredential };
            if (_SyncRRS_New_Type == null)
            {
                _SyncRRS_New_Type = Type.GetTypeFromProgID("SyncRRS_NewCom");
                // If the ProgID is not registered, the user sees a message box and an empty string
                // is returned instead of an exception.
                if (_SyncRRS_New_Type == null)
                {
                    MessageBox.Show("Impossibile caricare SyncRRS_NewCom  -  SyncRRS_New.DLL");
                    return "";
                }
            }
            if (_SyncRRS_New_COM == null)
            {
                _SyncRRS_New_COM = Activator.CreateInstance(_SyncRRS_New_Type);
            }
            // ToString throws if the target returns null.
            return _SyncRRS_New_Type.InvokeMember(name: "DownloadPatients", invokeAttr: BindingFlags.InvokeMethod, binder: null, target: _SyncRRS_New_COM, args: args).ToString();
        }

        public string getstate()
        {
            object[] args = new object[0];
            if (_SyncRRS_New_Type == null)
            {
                _SyncRRS_New_Type = Type.GetTypeFromProgID("SyncRRS_NewCom");
                if (_SyncRRS_New_Type == null)
                {
                    MessageBox.Show("Impossibile caricare SyncRRS_NewCom  -  SyncRRS_New.DLL");
                    return "";
                }
            }
            if (_SyncRRS_New_COM == null)
            {
                _SyncRRS_New_COM = Activator.CreateInstance(_SyncRRS_New_Type);
            }
            return _SyncRRS_New_Type.InvokeMember(name: "getState", invokeAttr: BindingFlags.InvokeMethod, binder: null, target: _SyncRRS_New_COM, args: args).ToString();
        }

        public void doWork(string userid, string SyncMLCredential)
        {
            object[] args = new object[2] { userid, SyncMLCredential };
            if (_SyncRRS_New_Type == null)
            {
                _SyncRRS_New_Type = Type.GetTypeFromProgID("SyncRRS_NewCom");
                if (_SyncRRS_New_Type == null)
                {
                    MessageBox.Show("Impossibile caricare SyncRRS_NewCom  -  SyncRRS_New.DLL");
                    return;
                }
            }
            if (_SyncRRS_New_COM == null)
            {
                _SyncRRS_New_COM = Activator.CreateInstance(_SyncRRS_New_Type);
            }
            // The target's return value is discarded.
            _SyncRRS_New_Type.InvokeMember(name: "doWork", invokeAttr: BindingFlags.InvokeMethod, binder: null, target: _SyncRRS_New_COM, args: args);
        }

        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            AssemblyName assemblyName = new AssemblyName(args.Name);
            // If the registry key exists but has no such value, the default "NewRRS" is used; if
            // the key itself is absent, the call returns null.
            DirectoryInfo directoryInfo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "\\" + (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Elvetia-Teltaza", "NewRRS_dir", "NewRRS"));
            FileInfo[] files = directoryInfo.GetFiles();
            foreach (FileInfo fileInfo in files)
            {
                string text = Path.GetFileNameWithoutExtension(fileInfo.Name);
                if (assemblyName.Name.ToUpperInvariant() == text.ToUpperInvariant())
                {
                    // The assembly is loaded by path from the matching file, so normal probing is
                    // not needed to find it.
                    return Assembly.LoadFrom(fileInfo.FullName);
                }
            }
            // Returning null tells the runtime this handler found nothing, so the load fails as
            // usual.
            return null;
        }
    }
}
