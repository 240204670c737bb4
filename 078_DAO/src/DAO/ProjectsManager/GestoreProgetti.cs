/*
 * Wraps a COM object created by ProgID in the constructor and called by late binding through
 * InvokeMember. The two list methods lower-case the returned text and split it on '|'.
 * GetInfoProgettoWrap returns the raw attribute string. Dispose releases the COM reference, after
 * which no call can succeed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace DAO.ProjectsManager 
{
    internal class GestoreProgetti : IDisposable
    {
        System.Type ole_gestoreprogettiType;
        object ole_gestoreprogetti;
        public GestoreProgetti()
        {
            // GetTypeFromProgID returns null when the ProgID is not registered; CreateInstance
            // then throws.
            ole_gestoreprogettiType = System.Type.GetTypeFromProgID("GestoreProgetti.clsGestoreProgetti");
            ole_gestoreprogetti = System.Activator.CreateInstance(ole_gestoreprogettiType);
        }


        public List<string> GetListaProgetti(string nomeprogetto ,string codicefiscale)
        {
            // The fiscal code is passed twice, as the second and third arguments.
            object[] param = new object[] { nomeprogetto, codicefiscale, codicefiscale };
            string result = (string)this.ole_gestoreprogettiType.InvokeMember("getListaProgetti", BindingFlags.InvokeMethod, null, this.ole_gestoreprogetti, param);
            List<string> lst = new List<string>();
            if (!string.IsNullOrEmpty(result))
            {
                // For example, "Alfa|beta" becomes ["alfa", "beta"]. A null or empty result gives
                // an empty list.
                lst = Elvetia.Millewin.Contract.Utils.StringToList(result.ToLower().Split('|'));
            }
            return lst;
        }

        public List<string> GetListaProgettiAttivi(string nomeprogetto, string elenco_codici_fiscali)
        {
            object[] param = new object[] { nomeprogetto, elenco_codici_fiscali };
            string result = (string)this.ole_gestoreprogettiType.InvokeMember("getListaProgettiAttivi", BindingFlags.InvokeMethod, null, this.ole_gestoreprogetti, param);
            List<string> lst = new List<string>();
            if (!string.IsNullOrEmpty(result))
            {
                lst = Elvetia.Millewin.Contract.Utils.StringToList(result.ToLower().Split('|'));
            }
            return lst;
        }

        public string  GetInfoProgettoWrap(string nomeprogetto, string nomeattributo)
        {
            object[] param = new object[] { nomeprogetto, nomeattributo };
            return (string)this.ole_gestoreprogettiType.InvokeMember("getInfoProgettoWrap", BindingFlags.InvokeMethod, null, this.ole_gestoreprogetti, param);
        }

        public void Dispose()
        {
            // The field is nulled so that the released object is not used again.
            System.Runtime.InteropServices.Marshal.ReleaseComObject(ole_gestoreprogetti);
            ole_gestoreprogetti = null;
        }
    }
}
