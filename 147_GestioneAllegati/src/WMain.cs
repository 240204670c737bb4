using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PelvaFen;

namespace GestioneAllegati
{
    /// <summary>
    /// Added: the older print window for a PDF attachment, written from its caller
    /// (toolStripButtonStampa_Click, legacy print path): it lists the installed printers and prints
    /// every page of the PDF bytes on the chosen one through PelvaFen's print engine.
    /// </summary>
    public class WMain : Form
    {
        private readonly byte[] pdf;
        private readonly string nomeFile;
        private readonly ComboBox printerComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(12, 12), Width = 300 };

        public WMain(byte[] pdfStream, string filePath)
        {
            pdf = pdfStream;
            nomeFile = Path.GetFileName(filePath);
            Text = "Stampa " + nomeFile;
            Size = new Size(340, 120);
            StartPosition = FormStartPosition.CenterParent;
            Button printButton = new Button { Text = "Stampa", Location = new Point(156, 42) };
            Button closeButton = new Button { Text = "Chiudi", DialogResult = DialogResult.Cancel, Location = new Point(237, 42) };
            printButton.Click += PrintClick;
            Controls.AddRange(new Control[] { printerComboBox, printButton, closeButton });
            CancelButton = closeButton;
            using (PdfPrintEngine pdfPrintEngine = new PdfPrintEngine())
            {
                foreach (string installedPrinter in pdfPrintEngine.InstalledPrinters)
                    printerComboBox.Items.Add(installedPrinter);
                printerComboBox.Text = pdfPrintEngine.DefaultPrinterName;
            }
        }

        private void PrintClick(object sender, EventArgs e)
        {
            using (PdfPrintEngine pdfPrintEngine = new PdfPrintEngine())
            {
                pdfPrintEngine.Print(printerComboBox.Text, nomeFile, pdf, string.Empty, PaperSize.A4, PageOrientation.Portrait, 0, 1, pdfPrintEngine.getPageCount(pdf, string.Empty), 0, false);
            }
            Close();
        }
    }
}
