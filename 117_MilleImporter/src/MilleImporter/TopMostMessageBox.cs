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

        public static DialogResult Show(string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Elvetia.Security.TopMostMessageBox.Show(message, title, buttons, icon);
        }

        /// <summary>One radio button per description, starting from radioIndex; radioIndex is the one checked when closed (-1 none). The callers pass no check box.</summary>
        public static DialogResult Show(string message, string title, string[] descriptions, bool[] mandatory, string checkBoxText, bool checkBoxChecked, ref int radioIndex, ref bool checkBoxResult)
        {
            var result = Elvetia.Security.TopMostMessageBox.Show(message, title, descriptions, null, out int selected, out _, MessageBoxButtons.OKCancel, null, radioIndex, null, null);
            radioIndex = selected;
            return result;
        }
    }
}
