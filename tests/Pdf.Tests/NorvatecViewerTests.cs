using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Elvetia.NORVATEC.Framework;
using Xunit;

namespace Pdf.Tests
{
    public class NorvatecViewerTests
    {
        [Fact]
        public void ThePreviewOfASignedPdfOpensTheViewerWindow()
        {
            string title = null;
            string[] buttons = null;
            EventHandler close = null;
            close = (s, e) =>
            {
                var form = Application.OpenForms.OfType<WMain>().FirstOrDefault();
                if (form == null || !form.Visible) return;
                Application.Idle -= close;
                title = form.Text;
                buttons = form.Controls.OfType<ToolStrip>().Single(t => !(t is StatusStrip)).Items.OfType<ToolStripButton>().Where(b => b.Image != null).Select(b => b.Text).ToArray();
                form.Close();
            };
            Application.Idle += close;

            // The page itself stays blank here: the PDF library is locked without its licence.
            string pdf = Convert.ToBase64String(Encoding.ASCII.GetBytes("%PDF-1.4\n1 0 obj << /Type /Catalog /Pages 2 0 R >> endobj\n2 0 obj << /Type /Pages /Kids [] /Count 0 >> endobj\ntrailer << /Root 1 0 R >>\n%%EOF\n"));
            Assert.Equal("", new NorvatecViewer().NorvatecPreview(pdf, "P7M"));

            Assert.Equal("NORVATEC Viewer [Fit to Window]", title);
            Assert.Contains("Print", buttons);
        }
    }
}
