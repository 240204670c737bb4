/*
 * Loads a native library at run time, finds its ExecuteFunction export and keeps it as a stdcall
 * delegate that takes a Unicode string. The delegate lives in one static field shared by all
 * callers. Load must succeed before ExecuteFunction is called, or that call throws; each
 * successful Load replaces the stored delegate.
 */
using System;
using System.Runtime.InteropServices;
using Newtonsoft.Json;

namespace RalbeVel
{
    public class ImportMethod
    {
        // Delegato che rappresenta la funzione ExecuteFunction nella DLL
        [UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        private delegate IntPtr ExecuteFunctionDelegate(String jParameters);

        // Importa le funzioni della DLL
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr LoadLibrary(string dllToLoad);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);

        private static ExecuteFunctionDelegate executeFunction;

        // Metodo di caricamento della DLL
        public static bool Load(string customPath)
        {
            IntPtr dllPtr = LoadLibrary(customPath);
            if (dllPtr == IntPtr.Zero)
            {
                return false;
            }

            // Carica la funzione ExecuteFunction
            IntPtr execFuncPtr = GetProcAddress(dllPtr, "ExecuteFunction");

            // A library without this export makes Load return false and leaves any earlier
            // delegate in place.
            if (execFuncPtr == IntPtr.Zero)
            {
                return false;
            }

            executeFunction = Marshal.GetDelegateForFunctionPointer<ExecuteFunctionDelegate>(execFuncPtr);
            return true;
        }

        // Metodo per eseguire la funzione
        public static IntPtr ExecuteFunction(String jParameters)
        {
            if (executeFunction == null)
            {
                throw new InvalidOperationException("DLL non è stata caricata.");
            }

            // The returned pointer is passed back unchanged; the caller reads it as a string.
            return executeFunction(jParameters);
        }
    }
}
