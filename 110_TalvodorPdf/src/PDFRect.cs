using System.Runtime.InteropServices;

namespace Talvodor.Pdf
{
    /// <summary>
    /// Rectangle in PDF points as the native engine passes it by pointer (left, bottom, right, top).
    /// Written from its callers in Talvodor.Pdf2Pdf.Signature.Rect: None stands for "no rectangle".
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct PDFRect
    {
        public float fLeft;
        public float fBottom;
        public float fRight;
        public float fTop;

        public PDFRect(float left, float bottom, float right, float top)
        {
            fLeft = left;
            fBottom = bottom;
            fRight = right;
            fTop = top;
        }

        /// <summary>
        /// No rectangle set: the engine receives a null pointer for it.
        /// </summary>
        public static readonly PDFRect None = new PDFRect(0, 0, 0, 0);

        public static bool operator ==(PDFRect a, PDFRect b)
        {
            return a.fLeft == b.fLeft && a.fBottom == b.fBottom && a.fRight == b.fRight && a.fTop == b.fTop;
        }

        public static bool operator !=(PDFRect a, PDFRect b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is PDFRect && this == (PDFRect)obj;
        }

        public override int GetHashCode()
        {
            return fLeft.GetHashCode() ^ fBottom.GetHashCode() ^ fRight.GetHashCode() ^ fTop.GetHashCode();
        }
    }
}
