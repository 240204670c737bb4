using DictionaryMerging;
using iTextSharp.text.pdf;
using Xunit;

namespace Pdf.Tests
{
    public class ChainLinksTests
    {
        [Fact]
        public void MergeDictionaryAddsNewSubdictionariesAndMergesExistingOnes()
        {
            PdfName font = new PdfName("Font"), f1 = new PdfName("F1"), f2 = new PdfName("F2");
            PdfDictionary first = new PdfDictionary(), second = new PdfDictionary();
            first.Put(f1, new PdfDictionary());
            second.Put(f2, new PdfDictionary());
            MergeableDictionary resources = new MergeableDictionary();

            resources.MergeDictionary(font, first);
            resources.MergeDictionary(font, second);
            resources.MergeDictionary(new PdfName("XObject"), new PdfDictionary());

            Assert.Equal(1, resources.Size);
            Assert.Same(first, resources.GetAsDict(font));
            Assert.NotNull(first.GetAsDict(f2));
        }
    }
}
