// The PDF engine wrapper PrintFlussi draws its report with: the same wrapper as 056's
// ElvaTor.PDFLibrary (engine DLL path, UnlockKey/Unlocked, pages, text size, save), under the
// name these callers use. DrawText and DrawLine have no entry in the engine stand-in
// (stubs/PDFLib), which also refuses every licence key, so PrintReport stops at "Unlock Error"
// before anything is drawn; here they draw nothing and return 0, as the wrapper does when no
// engine is bound.
namespace Eu.Teltaza.MilleCommons.Utility
{
    public class PDFLibrary : ElvaTor.PDFLibrary
    {
        public PDFLibrary(string dllFileName) : base(dllFileName)
        {
        }

        public int DrawText(double Left, double Top, string Text)
        {
            return 0;
        }

        public int DrawLine(double StartX, double StartY, double EndX, double EndY)
        {
            return 0;
        }
    }
}
