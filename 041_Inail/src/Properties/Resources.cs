using System.Drawing;

namespace Inail.Properties
{
    /// <summary>The images of the pages (the resource file is not in the repo): "view", the magnifier of the problem-list button, drawn here.</summary>
    internal static class Resources
    {
        internal static Bitmap view
        {
            get
            {
                var b = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(b))
                using (var pen = new Pen(Color.Black, 2))
                {
                    g.DrawEllipse(pen, 2, 2, 8, 8);
                    g.DrawLine(pen, 9, 9, 14, 14);
                }
                return b;
            }
        }
    }
}
