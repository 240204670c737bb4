using System.Windows.Forms;

namespace Eu.Teltaza.MilleCommons.Utility
{
    /// <summary>
    /// The callers name the top-most message box under Eu.Teltaza.MilleCommons.Utility; it is
    /// Elvetia.Security.TopMostMessageBox (062). This hands the called overloads on to it.
    /// </summary>
    internal static class TopMostMessageBox
    {
        public static DialogResult Show(string message, string title)
        {
            return Elvetia.Security.TopMostMessageBox.Show(message, title);
        }

        public static string ShowInputBox(string message, string title, MessageBoxButtons buttons, string textBoxText, string helpText, int maxLength, bool topMost, string validChars, bool password)
        {
            return Elvetia.Security.TopMostMessageBox.ShowInputBox(message, title, buttons, textBoxText, helpText, maxLength, topMost, validChars, password);
        }
    }
}
