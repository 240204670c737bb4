using System.Drawing;

namespace ControlManager.Properties
{
    /// <summary>
    /// The button images of frmBackupScheduler; the original image files are not in the repository,
    /// so the system's own icons stand for them.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap ok => SystemIcons.Information.ToBitmap();

        internal static Bitmap key1_edit => SystemIcons.Shield.ToBitmap();
    }
}
