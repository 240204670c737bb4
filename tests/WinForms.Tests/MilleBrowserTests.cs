using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Web.WebView2.WinForms;
using MilleBrowser;
using Xunit;

namespace WinForms.Tests
{
    public class MilleBrowserTests
    {
        // Reads the file the dialog shows while it is open, then closes it without a button.
        private static string ShownWhileOpen(MilleBrowserForm form, Func<MilleBrowserForm, int> show, out int result, out string shownPath)
        {
            string content = null, path = null;
            form.Shown += (s, e) =>
            {
                path = form.Controls.OfType<WebView2>().Single().Source.LocalPath;
                content = File.ReadAllText(path);
                form.BeginInvoke((Action)form.Close);
            };
            result = show(form);
            shownPath = path;
            return content;
        }

        [Fact]
        public void XmlIsShownAsTheHtmlItsStylesheetMakes()
        {
            var xsl = Path.GetTempFileName();
            File.WriteAllText(xsl, "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'><xsl:template match='/'><html><body><h1><xsl:value-of select='referto/esito'/></h1></body></html></xsl:template></xsl:stylesheet>");
            using (var form = new MilleBrowserForm())
            {
                var html = ShownWhileOpen(form, f => f.ShowDialogXml("<referto><esito>Negativo</esito></referto>", xsl, "Referto", false, false, true, false, false, "OK"), out var result, out var path);

                Assert.Contains("<h1>Negativo</h1>", html);
                Assert.EndsWith(".htm", path);
                Assert.Equal(-1, result);
                Assert.False(File.Exists(path));
            }
            File.Delete(xsl);
        }

        [Fact]
        public void PdfBytesAreShownFromATemporaryPdfFile()
        {
            var bytes = Encoding.ASCII.GetBytes("%PDF-1.4 prova");
            using (var form = new MilleBrowserForm())
            {
                var shown = ShownWhileOpen(form, f => f.ShowDialogBytes(bytes, "Referto", false, false, false, false, true, new string[0]), out _, out var path);

                Assert.Equal("%PDF-1.4 prova", shown);
                Assert.EndsWith(".pdf", path);
                Assert.False(File.Exists(path));
            }
        }
    }
}
