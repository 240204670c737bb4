using System.Drawing;

namespace HealthBook.Properties
{
    /// <summary>
    /// The button images of panelPendenze and panelMedico; the original image files are not in the
    /// repository, so the system's own icons stand for them.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap ok => SystemIcons.Information.ToBitmap();

        internal static Bitmap annulla => SystemIcons.Error.ToBitmap();

        internal static Bitmap SALUTEPERSONALEConfig1 => SystemIcons.Shield.ToBitmap();
    }
}
