using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Linq;
using Microsoft.Web.WebView2.Core;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Text;
using System.IO;
using Eu.Teltaza.MilleCommons.Utility;
using Utility;

#if NETFRAMEWORK
#else
using System.Runtime.Versioning;
#endif

namespace MilleBrowser
{
    [ComVisible(true)]
    [ProgId("MilleBrowser")]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class MilleBrowserForm : Form, IMilleBrowserForm
    {
        private const string MW_TEMP_FILE_PREFIX = "tmpmw_";
        private int UserChoice { get; set; } = -1;

        public MilleBrowserForm()
        {
            InitializeComponent();
            Resize += Form_Resize;
            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(btnViewInExternalViewer, "Apri esternamente con visualizzatore PDF predefinito");
        }

        public void Show(string path, string title, bool maximized = false, bool bShowAddressBar = false, bool bShowButtonsBar = false, bool bShowPrintButton = false)
        {
            CoreShow(path, title, maximized, bShowAddressBar, bShowButtonsBar, bShowPrintButton);
            var state = SaveCursor();
            base.Show();
            RestoreCursor(state);
        }

        public int ShowDialog(string path, string title, bool maximized = false, bool bShowAddressBar = false, bool bShowButtonsBar = false, bool bShowPrintButton = false, object customButtonNames = null)
        {
            var buttonNames = customButtonNames == null ? new string[] { } : Tools.GetArrayFromObject<string>(customButtonNames);
            return ShowDialog(path, title, maximized, bShowAddressBar, bShowButtonsBar, bShowPrintButton, null, buttonNames); //invio null perché devo indicare le buttonNames, altrimenti confonde con bShowExternalViewerButton
        } 

        public int ShowDialog(string path, string title, bool maximized = false, bool bShowAddressBar = false, bool bShowButtonsBar = false, bool bShowPrintButton = false,
                              bool? bShowExternalViewerButton = null, params string[] customButtonNames)
        {
            CoreShow(path, title, maximized, bShowAddressBar, bShowButtonsBar, bShowPrintButton, bShowExternalViewerButton, customButtonNames);
            var state = SaveCursor();
            ShowDialog();
            RestoreCursor(state);
            return UserChoice;
        }

        public int ShowDialogBytes(object fileBytes, string title, bool maximized = false, bool bShowAddressBar = false, bool bShowButtonsBar = false, bool bShowPrintButton = false, bool bShowExternalViewerButton = true, object customButtonNames = null)
        {
            var buttonNames = customButtonNames == null ? new string[] { } : Tools.GetArrayFromObject<string>(customButtonNames);
            return ShowDialogBytes(fileBytes, title, maximized, bShowAddressBar, bShowButtonsBar, bShowPrintButton, bShowExternalViewerButton, buttonNames);
        }

        public int ShowDialogBytes(object fileBytes, string title, bool maximized = false, bool bShowAddressBar = false, bool bShowButtonsBar = false, bool bShowPrintButton = false, bool bShowExternalViewerButton = true, params string[] customButtonNames)
        {
            var bytes = Tools.GetArrayFromObject<byte>(fileBytes);
            var path = GetTempFileName(IsPdf(bytes) ? ".pdf" : ".tmp");
            File.WriteAllBytes(path, bytes);
            var result = ShowDialog(path, title, maximized, bShowAddressBar, bShowButtonsBar, bShowPrintButton, bShowExternalViewerButton, customButtonNames);
            File.Delete(path);
            return result;
        }

        public int ShowDialogHtml(string htmlContent, string title, bool maximized = false, bool bShowAddressBar = false, bool bShowButtonsBar = false, bool bShowPrintButton = false, bool bShowExternalViewerButton = false, object customButtonNames = null)
        {
            var buttonNames = customButtonNames == null ? new string[] { } : Tools.GetArrayFromObject<string>(customButtonNames);
            return ShowDialogHtml(htmlContent, title, maximized, bShowAddressBar, bShowButtonsBar, bShowPrintButton, bShowExternalViewerButton, buttonNames);
        }

        public int ShowDialogHtml(string htmlContent, string title, bool maximized = false, bool bShowAddressBar = false, bool bShowButtonsBar = false, bool bShowPrintButton = false, bool bShowExternalViewerButton = false, params string[] customButtonNames)
        {
            string pathTmp = Path.GetTempFileName();
            pathTmp = Path.ChangeExtension(pathTmp, ".htm");
            pathTmp = Tools.GetUniqueFilename(pathTmp);
            htmlContent = htmlContent.Replace("<title/>", "<title></title>")
                                     .Replace("<title />", "<title></title>");
            File.WriteAllText(pathTmp, htmlContent);
            int res = ShowDialog(pathTmp, title, maximized, bShowAddressBar, bShowButtonsBar, bShowPrintButton, bShowExternalViewerButton, customButtonNames);
            File.Delete(pathTmp);
            return res;
        }

        public int ShowDialogXml(string xmlString, string xslPath, string title, bool maximized = false, bool bShowAddressBar = false, bool bShowButtonsBar = false, bool bShowPrintButton = false, bool bShowExternalViewerButton = false, object customButtonNames = null)
        {
            var buttonNames = customButtonNames == null ? new string[] { } : Tools.GetArrayFromObject<string>(customButtonNames);
            return ShowDialogXml(xmlString, xslPath, title, maximized, bShowAddressBar, bShowButtonsBar, bShowPrintButton, bShowExternalViewerButton, buttonNames);
        }

        public int ShowDialogXml(string xmlString, string xslPath, string title, bool maximized = false, bool bShowAddressBar = false, bool bShowButtonsBar = false, bool bShowPrintButton = false, bool bShowExternalViewerButton = false, params string[] customButtonNames)
        {
            if (!string.IsNullOrWhiteSpace(xslPath) && File.Exists(xslPath))
            {
                var xslContent = File.ReadAllText(xslPath);
                xmlString = MilleUtils.TransformXml(xmlString, xslContent);
            }
            return ShowDialogHtml(xmlString, title, maximized, bShowAddressBar, bShowButtonsBar, bShowPrintButton, bShowExternalViewerButton, customButtonNames);
        }

        private void CoreShow(string path, string title, bool maximized, bool bShowAddressBar, bool bShowButtonsBar, bool bShowPrintButton,
                              bool? bShowExternalViewerButton = null, params string[] customButtonNames)
        {
            webView.Source = new Uri(path);
            Text = title;
            Cursor = Cursors.Default;

            var bShowExternalViewerButtonEffective = bShowExternalViewerButton ?? path?.EndsWith(".pdf", System.StringComparison.OrdinalIgnoreCase) == true;

            CustomResize(maximized);

            pnlAddressBar.Visible = bShowAddressBar;
            txtAddressBar.Visible = bShowAddressBar;
            btnGo.Visible = bShowAddressBar;
            bShowButtonsBar = bShowButtonsBar || bShowExternalViewerButtonEffective;
            pnlButtons.Visible = bShowButtonsBar;
            pnlCustomButtons.Visible = bShowButtonsBar && customButtonNames?.Length > 0;


            webView.Height = Height - 35;
            webView.Top = 0;
            if (bShowAddressBar)
            {
                webView.Height = webView.Height - pnlAddressBar.Height;
                webView.Top = pnlAddressBar.Height;
            }
            if (bShowButtonsBar)
            {
                webView.Height = webView.Height - pnlButtons.Height - 5;
            }

            if (bShowButtonsBar)
            {
                AddButtonsToPanel(bShowPrintButton, bShowExternalViewerButtonEffective, customButtonNames);
            }
        }

        private void Form_Load(object sender, EventArgs e)
        {
        }

        private void Form_FormClosed(object sender, FormClosedEventArgs e)
        {
            DeletePreviousTempFiles();
        }

        private void Form_Resize(object sender, EventArgs e)
        {
        }

        private void CustomResize(bool maximized = true)
        {
            WindowState = maximized ? FormWindowState.Maximized : FormWindowState.Normal;
            StartPosition = FormStartPosition.CenterScreen;
            if (!maximized)
            {
                using (Graphics graphics = CreateGraphics())
                {
                    float dpiX = graphics.DpiX;
                    float dpiY = graphics.DpiY;
                    float mmA4Width = 210f;
                    float mmA4Height = 447f;
                    int pixelsA4Width = (int)((mmA4Width / 25.4f) * dpiX);
                    int pixelsA4Height = (int)((mmA4Height / 25.4f) * dpiY);
                    Top = 0;
                    Height = Screen.PrimaryScreen.Bounds.Height - 100;
                    Width = pixelsA4Width + 50;
                }
            }
        }

        private void btnGo_Click(object sender, EventArgs e)
        {
            if(webView != null && webView.CoreWebView2 != null)
            {
                webView.CoreWebView2.Navigate(txtAddressBar.Text);
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            webView.CoreWebView2.ShowPrintUI();
        }

        private void btnViewInExternalViewer_Click(object sender, EventArgs e)
        {
            byte[] content;
            using (System.Net.WebClient client = new System.Net.WebClient())
            {
                content = client.DownloadData(webView.Source);
            }
            var currentExtension = GetExternalViewerExtension(content, webView.Source);
            var tempPath = GetTempFileName(currentExtension);
            File.WriteAllBytes(tempPath, content);
            try
            {
                System.Diagnostics.Process.Start(new ProcessStartInfo
                {
                    FileName = tempPath,
                    UseShellExecute = true
                });
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("ATTENZIONE: impossibile aprire il file ({0})", ex.Message));
            }
        }

        private void webView_NavigationStarting(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            var url = e.Uri;
            if (url.StartsWith("mailto:millewin?"))
            {
                e.Cancel = true;
                MessageBox.Show(url.Substring("mailto:millewin?".Length));
            }
        }

        private void webView_ContentLoading(object sender, CoreWebView2ContentLoadingEventArgs e)
        {
        }

        private void AddButtonsToPanel(bool bShowPrintButton, bool bShowExternalViewerButton, params string[] customButtonNames)
        {
            var maxWidth = 0;
            var width = 0;
            var x = 0;
            var y = 4;
            var tabIndex = 0;
            var spaceBetweenButtons = 15;

            pnlCustomButtons.Controls.Clear();

            btnPrint.Left = spaceBetweenButtons;
            btnPrint.Visible = bShowPrintButton;
            btnPrint.TabIndex = tabIndex++;

            btnViewInExternalViewer.Left = (bShowPrintButton ? btnPrint.Left + btnPrint.Width : 0) + spaceBetweenButtons;
            btnViewInExternalViewer.Visible = bShowExternalViewerButton;
            btnViewInExternalViewer.TabIndex = tabIndex++;

            for (int i = 0; i < customButtonNames.Length; i++)
            {
                width = TextRenderer.MeasureText(customButtonNames[i], btnPrint.Font).Width * 3/2 + 10;
                if (width > maxWidth)
                {
                    maxWidth = width;
                }
            }

            for (int i = 0; i < customButtonNames.Length; i++)
            {
                var btn = new Button
                {
                    Text = customButtonNames[i],
                    Name = customButtonNames[i].ToString(),
                    Size = new Size(maxWidth, btnPrint.Height),
                    Anchor = AnchorStyles.Left,
                    Font = btnPrint.Font,
                    Location = new Point(x, y),
                    TabIndex = tabIndex++,
                    Tag = i,
                    Visible = true
                };
                btn.Click += (sender, ex) =>
                {
                    UserChoice = (int)(sender as Button).Tag;
                    Close();
                };
                pnlCustomButtons.Controls.Add(btn);
                x += maxWidth + spaceBetweenButtons;
            }
            pnlCustomButtons.Width = customButtonNames.Length * (maxWidth + spaceBetweenButtons);

            this.MinimumSize = new System.Drawing.Size(pnlCustomButtons.Width + btnPrint.Width + btnViewInExternalViewer.Width + 100, 200);
            pnlCustomButtons.Left = pnlButtons.Width - pnlCustomButtons.Width - 10;
        }

        private void UpdateAddressBar(object sender, CoreWebView2WebMessageReceivedEventArgs args)
        {
            String uri = args.TryGetWebMessageAsString();
            txtAddressBar.Text = uri;
            webView.CoreWebView2.PostWebMessageAsString(uri);
        }


        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Activate();

            // Workaround per forzare render del container
            TopMost = true;                // porta la finestra davanti a tutto
            this.BringToFront();
            Application.DoEvents();        // forza il pompaggio del message loop
            TopMost = false;               // rimuove il topmost
        }

        private void SetAddressBarSettings(bool bShowAddressBar = false)
        {
            pnlAddressBar.Visible = bShowAddressBar;
            txtAddressBar.Visible = bShowAddressBar;
            btnGo.Visible = bShowAddressBar;
        }

        private void EnsureHttps(object sender, CoreWebView2NavigationStartingEventArgs args)
        {
            string uri = args.Uri;
            if (!uri.StartsWith("https://"))
            {
                webView.CoreWebView2.ExecuteScriptAsync($"alert('{uri.Replace("\\", "\\\\").Replace("'", "\\'")} is not safe, try an https link')");
                args.Cancel = true;
            }
        }


        private async void InitializeAsync()
        {

            await webView.EnsureCoreWebView2Async(null);
            webView.CoreWebView2.WebMessageReceived += UpdateAddressBar;
            await webView.CoreWebView2.AddScriptToExecuteOnDocumentCreatedAsync("window.chrome.webview.postMessage(window.document.URL);");
            await webView.CoreWebView2.AddScriptToExecuteOnDocumentCreatedAsync("window.chrome.webview.addEventListener('message', event => alert(event.data));");

        }

        private static bool IsPdf(byte[] fileBytes)
        {
            try
            {
                // Controlla i primi 1024 byte per "%PDF"
                int checkLength = 1024;
                int length = Math.Min(fileBytes.Length, checkLength);

                string header = Encoding.ASCII.GetString(fileBytes, 0, length);

                return header.Contains("%PDF");
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static string GetExternalViewerExtension(byte[] content, Uri source)
        {
            if (IsPdf(content))
            {
                return ".pdf";
            }
            var sourceExtension = Path.GetExtension(source.AbsolutePath);
            return string.Equals(sourceExtension, ".htm", StringComparison.OrdinalIgnoreCase) ? ".htm" : ".tmp";
        }

        private static string GetTempFileName(string fileExtension)
        {
            return Path.Combine(Path.GetTempPath(), MW_TEMP_FILE_PREFIX + Guid.NewGuid().ToString() + fileExtension);
        }

        private static void DeletePreviousTempFiles()
        {
            // Percorso della directory temporanea
            string tempDirectory = Path.GetTempPath();

            // Cerca tutti i file che iniziano con "tmpmw_" (qualsiasi estensione)
            foreach (string file in Directory.GetFiles(tempDirectory, $"{MW_TEMP_FILE_PREFIX}*.*"))
            {
                try
                {
                    File.Delete(file);
                }
                catch (IOException)
                {
                    // File probabilmente in uso, ignora
                }
                catch (UnauthorizedAccessException)
                {
                    // Permessi insufficienti, ignora
                }
                catch (Exception)
                {
                    // Altri errori, ignora
                }
            }
        }

        private (Cursor Cursor, bool UseWaitCursor) SaveCursor()
        {
            var previousCursor = Cursor.Current;
            var useWaitCursor = Application.UseWaitCursor;
            Cursor.Current = Cursors.Default;
            Application.UseWaitCursor = false;
            return (previousCursor, useWaitCursor);
        }

        private void RestoreCursor((Cursor Cursor, bool UseWaitCursor) state)
        {
            Cursor.Current = state.Cursor;
            Application.UseWaitCursor = state.UseWaitCursor;
        }
    }
}
