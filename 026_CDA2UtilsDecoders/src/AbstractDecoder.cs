/*
 * Shared base for the '^'-splitting decoders, giving them helpers that strip double quotes and
 * read '&'-separated subcomponents.
 */
using CDA2Utils.Decoders.Commons;
using System;

namespace CDA2Utils.Decoders
{
    public abstract class AbstractDecoder<T> : IDecoder<T>
    {
        public abstract T Decode(string stringToDecode);
        protected string GetString(string st)
        {
            // Removes every double-quote character, so "Rossi" becomes Rossi.
            return st.Replace(@"""", "").Replace(@"""""", "");
        }

        protected string GetFamilyName(string fn)
        {
            string[] parts = fn.Split('&');
            return GetString(parts[0]);
        }

        protected HierarchicDesignator GetHierarchicDesignator(string hd)
        {
            HierarchicDesignator hde = new HierarchicDesignator();
            // A missing subcomponent throws and is swallowed: NS&1.2 gives NamespaceID NS,
            // UniversalID 1.2 and UniversalIDType null; only UniversalID loses its quotes.
            try
            {
                string[] parts = hd.Split('&');
                hde.NamespaceID = parts[0];
                hde.UniversalID = GetString(parts[1]);
                hde.UniversalIDType = parts[2];
            }
            catch (Exception)
            {
            }
            return hde;
        }
    }
}
