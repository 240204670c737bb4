using System.Windows.Forms;

namespace Plugin_OltreCup
{
    /// <summary>
    /// OltreCup calls the top-most message box of its imports, whose copies there are internal; it is
    /// Elvetia.Security.TopMostMessageBox (062). This hands the called overload on to it.
    /// </summary>
    internal static class TopMostMessageBox
    {
        public static DialogResult Show(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Elvetia.Security.TopMostMessageBox.Show(message, title, buttons, icon);
        }
    }
}
