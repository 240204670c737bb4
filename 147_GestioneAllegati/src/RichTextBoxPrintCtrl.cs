using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace GestioneAllegati
{
    /// <summary>
    /// Added: the rich text box that can print itself, written from its caller
    /// (printDocument1_PrintPage): Print draws the text from charFrom that fits the page margins and
    /// returns the index of the first character that did not fit.
    /// </summary>
    public class RichTextBoxPrintCtrl : RichTextBox
    {
        public int Print(int charFrom, int charTo, PrintPageEventArgs e)
        {
            string resto = Text.Substring(charFrom, charTo - charFrom);
            e.Graphics.MeasureString(resto, Font, e.MarginBounds.Size, StringFormat.GenericTypographic, out int caratteri, out int righe);
            e.Graphics.DrawString(resto.Substring(0, caratteri), Font, Brushes.Black, e.MarginBounds, StringFormat.GenericTypographic);
            return charFrom + caratteri;
        }
    }
}
