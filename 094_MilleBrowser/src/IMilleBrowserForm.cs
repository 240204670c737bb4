/*
 * Dispatch-only COM interface that lets late-bound callers open the browser on a path, raw bytes,
 * HTML or XML, toggling the address bar, button bar, print and external-viewer buttons.
 */
using System.Runtime.InteropServices;

namespace MilleBrowser
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IMilleBrowserForm
    {
        void Show(string path, string title, bool maximized = false, bool bShowAddressBar = false, bool bShowButtonsBar = false, bool bShowPrintButton = false);
        /// <summary>
        /// Returns the zero-based index of the clicked custom button, or -1 if none was clicked;
        /// customButtonNames is an object so a COM array can be passed and converted.
        /// </summary>
        int ShowDialog(string path, string title, bool maximized = false, bool bShowAddressBar = false, bool bShowButtonsBar = false, bool bShowPrintButton = false, object customButtonNames = null);
        /// <summary>
        /// fileBytes is an object that carries a byte array from COM.
        /// </summary>
        int ShowDialogBytes(object fileBytes, string title, bool maximized = false, bool bShowAddressBar = false, bool bShowButtonsBar = false, bool bShowPrintButton = false, bool bShowExternalViewerButton = true, object customButtonNames = null);
        int ShowDialogHtml(string htmlContent, string title, bool maximized = false, bool bShowAddressBar = false, bool bShowButtonsBar = false, bool bShowPrintButton = false, bool bShowExternalViewerButton = false, object customButtonNames = null);
        int ShowDialogXml(string xmlString, string xslPath, string title, bool maximized = false, bool bShowAddressBar = false, bool bShowButtonsBar = false, bool bShowPrintButton = false, bool bShowExternalViewerButton = false, object customButtonNames = null);
    }
}
