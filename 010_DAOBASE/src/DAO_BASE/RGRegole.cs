/*
 * Wraps the native rgregole.dll through P/Invoke and keeps one native session per region and ASL
 * pair. Session opens a session lazily with init_gs the first time a pair is used, caches the
 * handle, and on that first open writes the program's version numbers into the opzioni_locali
 * table through db_sql_exec_s. The managed wrappers obtain the handle from Session, call the
 * native export and turn the returned char pointer into a string, or null when the pointer is
 * null. get_opzione_rgregole_s first checks that the export exists, so an older DLL without it
 * yields the initial value instead of a failure.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using DAO.Millewin;
using Utility;

namespace DAO_BASE
{
    /// <summary>
    /// Riferimenti per accesso ai dati di RegoleSanitarie
    /// </summary>
    public class RGRegole
    {
        /// <summary>
        /// Singleton for connection to RGregole
        /// </summary>
        private static class Session
        {
            /// <summary>
            /// Keyed by (regione, asl); a null region or ASL is part of the key, so national,
            /// regional and ASL lookups each get their own session.
            /// </summary>
            private static ConcurrentDictionary<(string, string), int> _handles;

            /// <summary>
            /// Doubles single quotes so a value can sit inside a SQL literal: "1'2" becomes "1''2".
            /// A null stays null and concatenates as empty text.
            /// </summary>
            private static string SqlQuote(string value) => value?.Replace("'", "''");

            internal static int Handle(string regione, string asl)
            {
                // Created on first use rather than at type load.
                _handles = _handles ?? new ConcurrentDictionary<(string, string), int>();
                if (!_handles.TryGetValue((regione, asl), out int handle))
                {
                    // A return of 0 is treated as failure: nothing is cached, handle keeps its
                    // default 0, and the next call for the same pair tries init_gs again.
                    int r = RGRegole.init_gs(regione, asl);
                    if (r != 0)
                    {
                        // GetOrAdd returns whatever is already stored for the pair, so when
                        // another caller stored a handle first, that handle wins over r.
                        handle = _handles.GetOrAdd((regione, asl), r);
                        // The version rows are written only when the handle returned equals the
                        // one just opened by this call.
                        if (handle.Equals(r))
                        {
                            // Qui vado ad aggiornare il numero di versione di mw_gate.ocx
                            try
                            {
                                // Any failure while reading file versions, the registry or running
                                // the SQL is swallowed, so the handle is still returned.
                                var mw_gate_version = FileVersionInfo.GetVersionInfo(Path.Combine(Tools.GetMillewinDir(), "mw_gate.ocx")).FileVersion;
                                var mw_version = FileVersionInfo.GetVersionInfo(Path.Combine(Tools.GetMillewinDir(), "millewin.exe")).FileVersion;
                                var patch_version = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("VERSIONI", "Patch_MW");
                                var setup_version = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("VERSIONI", "Setup_MW");
                                // Each option is deleted and then inserted, so re-running the
                                // script leaves exactly one row per option.
                                string sql = "DELETE FROM opzioni_locali WHERE opzione = 'mw_gate_version';" + Environment.NewLine;
                                sql += "INSERT INTO opzioni_locali (opzione, valore) VALUES ('mw_gate_version', '" + SqlQuote(mw_gate_version) + "');" + Environment.NewLine;
                                sql += "DELETE FROM opzioni_locali WHERE opzione = 'mw_version';" + Environment.NewLine;
                                sql += "INSERT INTO opzioni_locali (opzione, valore) VALUES ('mw_version', '" + SqlQuote(mw_version) + "');" + Environment.NewLine;
                                sql += "DELETE FROM opzioni_locali WHERE opzione = 'mw_patch_version';" + Environment.NewLine;
                                sql += "INSERT INTO opzioni_locali (opzione, valore) VALUES ('mw_patch_version', '" + SqlQuote(patch_version) + "');" + Environment.NewLine;
                                sql += "DELETE FROM opzioni_locali WHERE opzione = 'mw_setup_version';" + Environment.NewLine;
                                sql += "INSERT INTO opzioni_locali (opzione, valore) VALUES ('mw_setup_version', '" + SqlQuote(setup_version) + "');" + Environment.NewLine;
                                RGRegole.db_sql_exec_s(handle, sql);
                            }
                            catch (Exception) { }
                        }
                    }
                }
                // Returns the cached or newly opened handle, or 0 when init_gs failed.
                return handle;
            }
        }

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int init_gs(string regione, string asl);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int db_sql_exec_s(int pSessione, string sql);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern unsafe sbyte* codice_esenzione_libretto_to_mw(string cod_ese_libretto, string codice_regione);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern unsafe sbyte* codice_esenzione_mw_to_libretto(string cod_ese_mw, string icd9_mw, string codice_regione);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern unsafe sbyte* codice_esenzione_mw_to_reg(string cod_ese_mw, string codice_regione, string asl_medico);

        [DllImport("rgregole.dll", CallingConvention = CallingConvention.StdCall)]
        public static extern unsafe sbyte* codice_esenzione_reg_to_mw_s(int pSessione, string cod_ese_reg, string codice_regione, string asl_medico, string errore);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern unsafe sbyte* codice_esenzione_reg_to_mw(string cod_ese_reg, string codice_regione, string asl_medico, string error);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int get_in_giovani_s(IntPtr sessione, string sCode_, string codice_fiscale_);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int get_in_bl_s(IntPtr sessione, string sCode_, string codice_fiscale_);

        /// <summary>
        /// Imported under a private name so the public managed method can use the export's own
        /// name.
        /// </summary>
        [DllImport("rgregole.dll", EntryPoint = "get_opzione_rgregole_s", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        private static extern unsafe sbyte* get_opzione_rgregole_s_dll(int sessionHandle, string key, string initialValue, string param_1, string param_2, string param_3);

        /// <summary>
        /// These kernel32 imports serve only EntryPointExists.
        /// </summary>
        [DllImport("kernel32", SetLastError = true)]
        private static extern IntPtr LoadLibrary(string lpFileName);
        [DllImport("kernel32", EntryPoint = "FreeLibrary", SetLastError = true)]
        private static extern void UnloadLibrary(IntPtr intPtr);
        [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true)]
        private static extern UIntPtr GetProcAddress(IntPtr hModule, string procName);

        private static bool EntryPointExists(string procName)
        {
            // Loads and frees the library on every check; the entry point is looked up each time
            // rather than remembered.
            // Where kernel32 itself is missing (Mono on Linux) the library counts as absent, as a
            // failed LoadLibrary does on Windows.
            try
            {
                IntPtr hLib = LoadLibrary("rgregole.dll");
                bool entryPointExists = GetProcAddress(hLib, procName) != UIntPtr.Zero;
                UnloadLibrary(hLib);
                return entryPointExists;
            }
            catch (DllNotFoundException)
            {
                return false;
            }
        }



        public static unsafe string codice_esenzione_reg_to_mw_s(string cod_ese_reg, string codice_regione, string asl_medico, ref string errore)
        {
            // The session for this region and ASL is opened here on first use; errore is handed to
            // the native call as a plain string, and this method never assigns it.
            sbyte* result = RGRegole.codice_esenzione_reg_to_mw_s(Session.Handle(codice_regione, asl_medico), cod_ese_reg, codice_regione, asl_medico, errore);
            if (result != null)
            {
                // Reads the null-terminated byte string from the native pointer.
                return new string(result);
            }

            return null;
        }

        /// <summary>
        /// Gets the option from the EntryPoint get_opzione_rgregole_s; if not found
        /// returns an initialization value.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="initialValue"></param>
        /// <param name="regione"></param>
        /// <param name="asl"></param>
        /// <param name="param_1"></param>
        /// <param name="param_2"></param>
        /// <param name="param_3"></param>
        /// <returns></returns>
        public static unsafe string get_opzione_rgregole_s(string key, string initialValue, string regione, string asl, string param_1, string param_2, string param_3)
        {
            var opzione = initialValue;
            // Example: with the export absent and initialValue "5", the method returns "5" without
            // opening a session.
            if (EntryPointExists("get_opzione_rgregole_s"))
            {
                var result = get_opzione_rgregole_s_dll(Session.Handle(regione, asl), key, initialValue, param_1, param_2, param_3);

                // When the export exists, its result replaces initialValue entirely: a null
                // pointer gives null even if initialValue was set. The registry manager relies on
                // this, passing null and treating null as not found.
                opzione = (result == null) ? null : new string(result);
            }

            return opzione;
        }

        public RGRegole()
        {
        }
    }
}
