using System.Windows.Forms;

namespace Eu.Teltaza.MilleCommons.Utility
{
    /// <summary>A message box shown above every other window (the gates ask the doctor from a background process).</summary>
    public static class TopMostMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            using (var owner = new Form { TopMost = true })
                return MessageBox.Show(owner, text, caption, buttons, icon);
        }
    }
}
