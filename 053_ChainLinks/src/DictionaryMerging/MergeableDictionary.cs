using iTextSharp.text.pdf;

namespace DictionaryMerging
{
    /**
    * A <CODE>PdfDictionary</CODE> containing
    * named subdictionaries that can be merged.
    */

    internal class MergeableDictionary : PdfDictionary
    {
        // constructors

        internal MergeableDictionary()
        {
        }

        // methods

        internal void MergeDictionary(PdfName key, PdfDictionary subResource)
        {
            // An empty sub-dictionary is ignored, so no empty entry is ever added under the key.
            if (subResource.Size == 0) return;
            PdfDictionary target = GetAsDict(key);
            if (target == null)
            {
                Put(key, subResource);
                return;
            }
            // An existing entry is merged into, not replaced by subResource.
            target.Merge(subResource);
        }
    } // end of class MergeableDictionary
}
