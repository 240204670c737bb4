using System.Drawing;

namespace PelvaFenViewer.Properties
{
    /// <summary>
    /// The form's button and panel pictures, embedded from Resources/*.png.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Load(string name)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("PelvaFenViewer.Resources." + name + ".png"));
        }

        internal static Bitmap gesture_rotate { get { return Load("gesture_rotate"); } }
        internal static Bitmap crosshair_80682 { get { return Load("crosshair_80682"); } }
        internal static Bitmap stampdocument { get { return Load("stampdocument"); } }
        internal static Bitmap signingdocument { get { return Load("signingdocument"); } }
    }
}
