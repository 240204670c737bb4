/*
 * Wraps a COM object created from a ProgID and calls its methods late-bound by name through
 * reflection. The constructor creates the instance. Each public call packs its arguments into an
 * object array and casts the reply to string. Every failure is swallowed, including a failed
 * creation, so callers get an empty string or an empty list instead of an exception. Dispose
 * releases the COM reference.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace MilleUpdater
{
    internal class GestoreProgetti: IDisposable
    {
        /// <summary>
        /// Both fields stay null if creation fails. Later InvokeMember calls then throw inside
        /// their try blocks and return empty results.
        /// </summary>
        private Type ole_gestoreprogettiType = null;
        private object ole_gestoreprogetti = null;

        public GestoreProgetti()
        {
            try
            {
                ole_gestoreprogettiType = Type.GetTypeFromProgID("GestoreProgetti.clsGestoreProgetti");
                ole_gestoreprogetti = Activator.CreateInstance(ole_gestoreprogettiType);                
            }
            catch
            {
            }


        }

        public string setLicenseKey(string codicefiscale, string codicelicenza)
        {
            string retval = string.Empty;

            Object[] args = { codicefiscale, codicelicenza };
            try
            {
                retval = (string)ole_gestoreprogettiType.InvokeMember("setLicenseKey",
                    BindingFlags.InvokeMethod, null, ole_gestoreprogetti, args);
            }
            catch
            {
            }
            
            return retval;
        }


        /// <summary>
        /// The reply is one '|' separated string that is lowercased and then split. For example,
        /// "ProjA|ProjB" becomes ["proja", "projb"]. An empty or failed reply gives an empty list.
        /// </summary>
        public List<string> GetListaProgettiInScadenza( string nomeprogetto,string codicefiscale,int ngiorni)
        {
            Object[] args = { nomeprogetto, codicefiscale, codicefiscale, ngiorni };
            string retval = string.Empty;
            try
            {
                 retval = (string)ole_gestoreprogettiType.InvokeMember("getListaProgettiInScadenza",
                   BindingFlags.InvokeMethod, null, ole_gestoreprogetti, args);
            }
            catch
            {
            }

            List<string> lstretval = new List<string>();
            if (!string.IsNullOrEmpty(retval))
                lstretval.AddRange(retval.ToLower().Split('|'));

            return lstretval;
        }

        public void Dispose()
        {
            try
            {
                // Drops the wrapper's reference count by one. If the object was never created, the
                // call throws and the exception is ignored.
                Marshal.ReleaseComObject(ole_gestoreprogetti);
            }
            catch
            {
            }

            ole_gestoreprogetti = null;
        }

        public string GetDescrizioneLicenza(string projName)
        {
            // Asks the component for the "Description" info field of the named project.
            Object[] args = { projName,"Description" };
            string retval = string.Empty;
            try
            {
                retval = (string)ole_gestoreprogettiType.InvokeMember("getInfoProgetto",
                  BindingFlags.InvokeMethod, null, ole_gestoreprogetti, args);
            }
            catch
            {
            }

            return retval;
        }        
    }
}
