// Stand-in for the Microsoft.Web.WebView2 WinForms control and the Core types MilleBrowser calls.
// The NuGet package's control needs the Edge WebView2 runtime and Win32 painting (its WndProc
// calls user32 BeginPaint), so under Mono the form dies on its first paint. This plain control
// renders nothing: it keeps the address, raises NavigationStarting (which may cancel) and
// ContentLoading as the engine would, and shows the address it would display.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2Environment { }

    public class CoreWebView2CreationProperties { }

    public class CoreWebView2NavigationStartingEventArgs : EventArgs
    {
        internal CoreWebView2NavigationStartingEventArgs(string uri) { Uri = uri; }
        public string Uri { get; }
        public bool Cancel { get; set; }
    }

    public class CoreWebView2ContentLoadingEventArgs : EventArgs { }

    public class CoreWebView2WebMessageReceivedEventArgs : EventArgs
    {
        private readonly string message;
        internal CoreWebView2WebMessageReceivedEventArgs(string message) { this.message = message; }
        public string TryGetWebMessageAsString() => message;
    }

    public class CoreWebView2
    {
        private readonly WinForms.WebView2 owner;
        internal CoreWebView2(WinForms.WebView2 owner) { this.owner = owner; }

        public event EventHandler<CoreWebView2WebMessageReceivedEventArgs> WebMessageReceived;

        public void Navigate(string uri) => owner.Source = new Uri(uri);

        /// <summary>No engine: nothing to print.</summary>
        public void ShowPrintUI() { }

        /// <summary>No engine: no script runs; the result is JSON null.</summary>
        public Task<string> ExecuteScriptAsync(string javaScript) => Task.FromResult("null");

        public Task<string> AddScriptToExecuteOnDocumentCreatedAsync(string javaScript) => Task.FromResult(Guid.NewGuid().ToString());

        public void PostWebMessageAsString(string webMessageAsString) { }
    }
}

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control, ISupportInitialize
    {
        private Uri source;

        public event EventHandler<CoreWebView2NavigationStartingEventArgs> NavigationStarting;
        public event EventHandler<CoreWebView2ContentLoadingEventArgs> ContentLoading;

        public CoreWebView2 CoreWebView2 { get; private set; }
        public bool AllowExternalDrop { get; set; }
        public CoreWebView2CreationProperties CreationProperties { get; set; }
        public Color DefaultBackgroundColor { get => BackColor; set => BackColor = value; }
        public double ZoomFactor { get; set; } = 1;

        /// <summary>Setting it navigates, as the control does once its engine is up.</summary>
        public Uri Source
        {
            get => source;
            set
            {
                if (CoreWebView2 == null)
                {
                    CoreWebView2 = new CoreWebView2(this);
                }
                var args = new CoreWebView2NavigationStartingEventArgs(value?.ToString());
                NavigationStarting?.Invoke(this, args);
                if (args.Cancel) return;
                source = value;
                ContentLoading?.Invoke(this, new CoreWebView2ContentLoadingEventArgs());
                Invalidate();
            }
        }

        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null)
        {
            if (CoreWebView2 == null) CoreWebView2 = new CoreWebView2(this);
            return Task.CompletedTask;
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, "WebView2 non disponibile: " + source, Font, ClientRectangle, ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix);
        }
    }
}
