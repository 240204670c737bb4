using System;
using System.Drawing;

namespace PelvaFenViewer
{
    /// <summary>
    /// Raised by frmPdfSign when the signature is dropped: the signature picture, the box it is
    /// fitted into and its position on the PDF page (Y grows upward, as in PDF page space); the
    /// owner stamps it, e.g. with PelvaFen.Utils.SetWatermark(PosX, PosY, pdf, SignImage).
    /// </summary>
    public class SignStamperArgs : EventArgs
    {
        public Image SignImage { get; private set; }
        public Size SignSize { get; private set; }
        public int PosX { get; private set; }
        public int PosY { get; private set; }

        public SignStamperArgs(Image signImage, Size signSize, int posX, int posY)
        {
            SignImage = signImage;
            SignSize = signSize;
            PosX = posX;
            PosY = posY;
        }
    }

    public delegate void SetSignatureEventHandler(object sender, SignStamperArgs e);

    /// <summary>
    /// Raised when the user asks to close the form; the owner decides and calls CloseForm.
    /// </summary>
    public delegate void CloseFormEventHandler(object sender, EventArgs e);
}
