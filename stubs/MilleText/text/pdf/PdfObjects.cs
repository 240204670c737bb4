// Stand-in for the MilleText PDF library (not served by any registry): the PDF object types its
// callers use (PdfObject, PdfName, PdfDictionary), with only the members they call.
using System;
using System.Collections.Generic;

namespace MilleText.text.pdf
{
    public abstract class PdfObject
    {
    }

    /// <summary>
    /// A PDF name (/Resources, /Font ...). Two names with the same text are equal.
    /// </summary>
    public class PdfName : PdfObject
    {
        private readonly string _name;

        public static readonly PdfName FILTER = new PdfName("Filter");
        public static readonly PdfName SUBFILTER = new PdfName("SubFilter");

        public PdfName(string name)
        {
            _name = name ?? throw new ArgumentNullException(nameof(name));
        }

        public override bool Equals(object obj)
        {
            return obj is PdfName other && other._name == _name;
        }

        public override int GetHashCode()
        {
            return _name.GetHashCode();
        }

        public override string ToString()
        {
            return "/" + _name;
        }
    }

    /// <summary>
    /// A PDF dictionary: PdfName keys to PdfObject values, in insertion order.
    /// </summary>
    public class PdfDictionary : PdfObject
    {
        private readonly Dictionary<PdfName, PdfObject> _hashMap = new Dictionary<PdfName, PdfObject>();

        /// <summary>
        /// A null value removes the key, as in a PDF file where a null entry is no entry.
        /// </summary>
        public void Put(PdfName key, PdfObject value)
        {
            if (value == null)
                _hashMap.Remove(key);
            else
                _hashMap[key] = value;
        }
    }
}
