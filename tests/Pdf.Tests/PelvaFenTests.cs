using PelvaFen;
using Xunit;

namespace Pdf.Tests
{
    public class PelvaFenTests
    {
        [Fact]
        public void TheEnginesDoNotStartWithoutAnUnlockedPdfLibrary()
        {
            // The library's licence check stays in force: no key unlocks it here.
            PdfRenderEngineException render = Assert.Throws<PdfRenderEngineException>(() => new PdfRenderEngine());
            Assert.Equal(PdfRenderEngineErrorCode.ERR_UNLOCK_LIB, render.Code);
            Assert.Equal(PdfPrintEngineErrorCode.ERR_UNLOCK_LIB, Assert.Throws<PdfPrintEngineException>(() => new PdfPrintEngine()).Code);
        }
    }
}
