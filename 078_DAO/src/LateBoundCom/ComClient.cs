/*
 * Wraps a COM object created late-bound from a ProgID and calls its methods by name through
 * reflection. The constructor creates the single instance that SearchItems, ListItems and CallText
 * all share. SearchItems and ListItems turn a pipe-delimited reply into a lowercased list. Dispose
 * releases the instance, so it must come last.
 */
using System;
using System.Collections.Generic;

namespace LateBoundCom
{
    internal class ComClient : IDisposable
    {
        private Type comType;

        private object comObject;

        public ComClient()
        {
            this.comType = Type.GetTypeFromProgID(x4HEsfATNInsltMntbO.sEVRSOAvgRgrKTACtQg.MijAYco5qc(-21873688 ^ -21884152));
            this.comObject = Activator.CreateInstance(this.comType);
        }

        public List<string> SearchItems(string c, string i)
        {
            // c is passed once and i twice, making the three arguments of this COM call.
            object[] o = new object[3] { c, i, i };
            string s = (string)comType.InvokeMember(x4HEsfATNInsltMntbO.sEVRSOAvgRgrKTACtQg.MijAYco5qc(-324127765 ^ -324134205), System.Reflection.BindingFlags.InvokeMethod, null, comObject, o);
            List<string> v = new List<string>();

            // A null or empty reply gives an empty list, not a list holding one empty string.
            if (!String.IsNullOrEmpty(s))
            {
                // The whole reply is lowercased before it is split on '|'.
                v = Elvetia.Millewin.Contract.Utils.StringToList(s.ToLower().Split('|'));
            }

            return v;
        }

        public List<string> ListItems(string c, string i)
        {
            object[] o = new object[2] { c, i };
            string s = (string)comType.InvokeMember(x4HEsfATNInsltMntbO.sEVRSOAvgRgrKTACtQg.MijAYco5qc(2027866578 >> 6 ^ 31674987), System.Reflection.BindingFlags.InvokeMethod, null, comObject, o);
            List<string> v = new List<string>();

            if (!String.IsNullOrEmpty(s))
            {
                v = Elvetia.Millewin.Contract.Utils.StringToList(s.ToLower().Split('|'));
            }

            return v;
        }

        public string CallText(string c, string i)
        {
            object[] o = new object[2] { c, i };
            // Unlike the list methods, the reply is returned unchanged and may be null.
            string v = (string)comType.InvokeMember(x4HEsfATNInsltMntbO.sEVRSOAvgRgrKTACtQg.MijAYco5qc(unchecked(2099483674 - -1962332558) ^ -233157420), System.Reflection.BindingFlags.InvokeMethod, null, comObject, o);
            return v;
        }

        public void Dispose()
        {
            System.Runtime.InteropServices.Marshal.ReleaseComObject(comObject);
            // Clearing the field drops the managed reference after the COM reference has been
            // released.
            comObject = null;
        }
    }
}
