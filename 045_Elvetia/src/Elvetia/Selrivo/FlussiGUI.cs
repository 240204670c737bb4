using System.Windows.Forms;

namespace Elvetia.Selrivo {
    #region export functions
    /// <summary>
    /// Entry point that the host calls to show the plugin.
    /// </summary>
    public class FlussiGUI {
        /// <summary>
        /// Presents the gui of this plugin.
        /// </summary>
        /// <param name="millewin">The host object gives to user functionalities of millewin</param>
        public static void OpenGUI(Millewin.Contract.IMillewin millewin) {
            // The window is shown modeless, so the call returns at once.
            var frmFlussi = new frmFlussi(millewin);
            frmFlussi.Show();
        }

    }
    #endregion
}
