/*
 * Connects to a COM server by ProgID and calls its "new" method straight after creating it. The
 * object counts as connected only if all three steps succeed. Queries go through sql_dump_string,
 * and ExecuteSelect splits its newline-separated text reply into rows. Errors are caught and
 * logged, and the last message is kept in GetLastError. A rights flag is set when the error code
 * matches the HResult constant. Dispose tears down the connection and fully releases the COM
 * wrapper, but only while connected.
 */
using System;
using System.Collections.Generic;
using log4net;
using System.Reflection;
using System.Runtime.InteropServices;

namespace MilleUpdater
{
    public static class HResult
    {
        /// <summary>
        /// Compared with both COMException.ErrorCode and Marshal.GetHRForException to set the
        /// insufficient-rights flag.
        /// </summary>
        public static readonly int E_INSUFFICIENT_RIGHTS = -2147024156;
    }
    class Millepat : IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(Millepat));

        public bool Insufficient_rights { get { return _bInsufficient_rights; } set { _bInsufficient_rights = value; } }

        public bool IsConnected { get { return isConnected; } set { isConnected = value; } }
        

        public string GetLastError { get { return _last_error; } set { _last_error = value; } }
        private Type ole_millepatType = null;


        private object ole_millepat = null;

        private bool isConnected = false;

        private bool _bInsufficient_rights = false;

        private string _last_error = string.Empty;
        

        public Millepat()
        {
            Init();
        }

        private void Init()
        {

            try 
            {
                ole_millepatType = Type.GetTypeFromProgID("Millewin.Server");
                ole_millepat = Activator.CreateInstance(ole_millepatType);
                ole_millepatType.InvokeMember("new", BindingFlags.InvokeMethod, null, ole_millepat, null);
                // Reached only after "new" succeeds, so Disconnetti skips teardown for an object
                // that was only partly set up.
                isConnected = true;
            }
            catch (COMException comException)
            {
                //Occorre fare l'esecuzione amministrativa del programma
                if (comException.ErrorCode == HResult.E_INSUFFICIENT_RIGHTS)
                    _bInsufficient_rights = true;

                _last_error = comException.Message;
                
                Logger.Error(_last_error);
            }
            catch (Exception ex)
            {
                _last_error = ex.Message;
                // The "P" prefix marks non-COM failures in the log, apart from COM ones.
                Logger.Error("P" + _last_error);
            }
        }

        
        public void Dispose()
        {
            Disconnetti();
        }

        private void Disconnetti()
        {
            try
            {
                // isConnected is reset at the end, so a second Dispose does nothing.
                if (isConnected)
                {
                    // The teardown calls run in a fixed order: disconnetti, then destroy, then
                    // free. If one throws, the later steps and the release are skipped, and
                    // isConnected stays true.
                    ole_millepatType.InvokeMember("disconnetti", BindingFlags.InvokeMethod, null, ole_millepat, null);
                    ole_millepatType.InvokeMember("destroy", BindingFlags.InvokeMethod, null, ole_millepat, null);
                    ole_millepatType.InvokeMember("free", BindingFlags.InvokeMethod, null, ole_millepat, null);

                    
                    ReleaseComObject(ref ole_millepat);                   
                    ole_millepat = null;
                    isConnected = false;
                }                
            }
            catch (Exception ex)
            {
                _last_error = ex.Message;
                Logger.Error(_last_error);
            }
        }

        private void ReleaseComObject(ref object Reference)
        {
            if (Reference != null)
            {
                try
                {
                    // ReleaseComObject returns the remaining count, so the loop runs until it
                    // reaches zero and fully detaches the wrapper.
                    while ((Marshal.ReleaseComObject(Reference) > 0)) { }
                }
                catch
                {
                }
                finally
                {
                    Reference = null;
                }
            }
        }
 
        private string SqlDumpString(string Certificato, string Sql)
        {
            string retval = string.Empty;
            try
            {
                Object[] args = { Certificato, Sql };
                retval = (string)ole_millepatType.InvokeMember("sql_dump_string", BindingFlags.InvokeMethod, null, ole_millepat, args);
            }
            catch (Exception ex)
            {
                // The flag is set by either the exception's HRESULT or the hex code text in its
                // message. This covers any exception type, not only COMException.
                int iErrorCode = Marshal.GetHRForException(ex);

                Logger.Error(iErrorCode.ToString());
                Logger.Error(HResult.E_INSUFFICIENT_RIGHTS.ToString());

                //Occorre fare l'esecuzione amministrativa del programma
                if (iErrorCode == HResult.E_INSUFFICIENT_RIGHTS || ex.Message.Contains("0x800702E4"))
                    _bInsufficient_rights = true;

                _last_error = ex.Message;
                Logger.Error(_last_error);
            }

            // Returns an empty string on failure, which ExecuteSelect treats as no rows.
            return retval;
        }

        /// <summary>
        /// Query di select
        /// </summary>
        public List<string> ExecuteSelect(string Query)
        {
            List<string> dbRows = new List<string>();
            try
            {
                string ssql = SqlDumpString("TODO", Query);
                // Empty output, whether from no rows or a failed call, yields an empty list.
                if (string.IsNullOrEmpty(ssql))
                    return new List<string>();

                dbRows.AddRange(ssql.Split('\n'));

                // For example, "a\nb\n" splits into ["a", "b", ""], and removing blank entries
                // leaves ["a", "b"].
                dbRows.RemoveAll((item) => string.IsNullOrEmpty(item));
            }
            catch (Exception ex)
            {
                _last_error = ex.Message;
                Logger.Error(_last_error);
            }

            return dbRows;
        }
    }
}
