using System;
using System.Windows.Forms;

namespace Elvetia.NORVATEC.PelvaFen
{
    /// <summary>
    /// Shows a document rendered to HTML (NorvatecViewer.NorvatecPreview) with its optional
    /// buttons: Delete closes with DialogResult.Abort, Print prints the page, a custom button
    /// closes with its text in customResult.
    /// </summary>
    public class Preview : Form
    {
        public Button btnDelete = new Button { Text = "Elimina", Visible = false };
        public Button btnPrint = new Button { Text = "Stampa", Visible = false };
        public Button CustomButton1 = new Button { Visible = false };
        public Button CustomButton2 = new Button { Visible = false };
        public Button CustomButton3 = new Button { Visible = false };
        public string customResult;

        private readonly WebBrowser browser = new WebBrowser { Dock = DockStyle.Fill };

        /// <summary>data is the document the HTML was made from.</summary>
        public Preview(string html, string data)
        {
            Text = "Anteprima";
            Width = 900;
            Height = 700;
            var bar = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
            bar.Controls.AddRange(new Control[] { btnDelete, btnPrint, CustomButton3, CustomButton2, CustomButton1 });
            Controls.Add(browser);
            Controls.Add(bar);
            browser.DocumentText = html;

            btnDelete.Click += (s, e) => { DialogResult = DialogResult.Abort; Close(); };
            btnPrint.Click += (s, e) => browser.Print();
            foreach (var b in new[] { CustomButton1, CustomButton2, CustomButton3 })
                b.Click += (s, e) => { customResult = ((Button)s).Text; DialogResult = DialogResult.OK; Close(); };
        }
    }
}
