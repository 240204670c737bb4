using System.Windows.Forms;

namespace Eu.Teltaza.MilleCommons.Utility
{
    /// <summary>
    /// The callers name the top-most message box under Eu.Teltaza.MilleCommons.Utility; it is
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
