using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PelvaFenViewer;
using Xunit;

namespace Pdf.Tests
{
    public class PelvaFenViewerTests
    {
        private static object Field(object form, string name)
        {
            return typeof(frmPdfSign).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void Call(object form, string name, params object[] args)
        {
            typeof(frmPdfSign).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        [Fact]
        public void DraggingTheLoadedSignatureRaisesItsPositionOnThePage()
        {
            string file = Path.Combine(Path.GetTempPath(), "pdf-tests-sign.png");
            using (Bitmap sign = new Bitmap(120, 40))
            {
                using (Graphics g = Graphics.FromImage(sign)) g.Clear(Color.White);
                sign.Save(file);
            }
            using (frmPdfSign form = new frmPdfSign(new byte[0], "ricetta.pdf"))
            {
                SignStamperArgs raised = null;
                form.OnSetSignature += (sender, e) => raised = e;
                ((OpenFileDialog)Field(form, "oDlg")).FileName = file;

                Call(form, "_load_image", file);
                Call(form, "panel1_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
                Call(form, "panel1_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 30, 50, 0));

                Assert.Equal(380, raised.PosX);
                Assert.Equal(360, raised.PosY);
                Assert.Equal(new Size(200, 50), raised.SignSize);
            }
        }
    }
}
