/*
 * Wraps a late-bound COM automation object, created from a ProgID looked up in a string table, and
 * calls its methods by name through reflection. The constructor runs startup initialization before
 * creating the instance. The two list methods split a pipe-delimited reply into lowercase items,
 * while GetItemValue returns the reply unchanged. Dispose releases the COM object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Reflection;
using Elvetia.Millewin.Contract;

namespace ComAutomation
{
    class ComAutomationClient : IDisposable
    {

        private Type comType;

        private Object comInstance;



        public ComAutomationClient()
        {
            // Initialization runs before the string table lookup that yields the ProgID.
            Startup.Bootstrapper.EnsureInitialized();
            comType = Type.GetTypeFromProgID(Strings.StringTable.Get(-508981858 ^ -508975836));
            comInstance = Activator.CreateInstance(comType);
        }


        public List<String> SearchItems(String c, String i)
        {
            // i is passed twice, as both the second and third arguments of the invoked method.
            Object[] o = new Object[] { c,i,i};

            String s = (String)comType.InvokeMember(Strings.StringTable.Get(unchecked(-1515525669 - 267306654) ^ -1782838721), BindingFlags.InvokeMethod, null, comInstance, o);

            List<String> v = new List<String>();

            // Without this guard, splitting an empty reply would give a list holding one empty
            // string.
            if (!string.IsNullOrEmpty(s))
            {
                // Lowercasing comes before splitting, so "A|B" yields "a" and "b".
                v = Utils.StringToList(s.ToLower().Split('|'));
            }

            return v;
        }

        public List<String> ListItems(String c, String i)
        {
            Object[] o = new Object[] { c, i };

            String s = (String)comType.InvokeMember(Strings.StringTable.Get(1784598090 >> 2 ^ 446143156), BindingFlags.InvokeMethod, null, comInstance, o);

            List<String> v = new List<String>();

            if (!string.IsNullOrEmpty(s))
            {
                v = Utils.StringToList(s.ToLower().Split('|'));
            }

            return v;
        }

        public String GetItemValue(String c, String i)
        {
            Object[] o = new Object[] { c, i };

            // Unlike the list methods, this reply is neither lowercased nor checked for null.
            String v =  (String)comType.InvokeMember(Strings.StringTable.Get(1303076322 ^ 1303082164), BindingFlags.InvokeMethod, null, comInstance, o);

            return v;
        }


        public void Dispose()
        {
            if (comInstance != null)
            {
                Marshal.ReleaseComObject(comInstance);
            }

            // Clearing the field makes a second Dispose call skip the release.
            comInstance = null;
        }
    }
}
