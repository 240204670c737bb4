// Stand-in for the MilleText PDF library (not served by any registry): an image to place on a
// page, as its callers use it.
using System.Drawing.Imaging;
using System.IO;

namespace MilleText.text
{
    /// <summary>
    /// Encoded image bytes with a size in points (one pixel is one point) and a position.
    /// </summary>
    public class Image
    {
        internal readonly byte[] Data;

        public float ScaledWidth { get; private set; }
        public float ScaledHeight { get; private set; }
        public float AbsoluteX { get; private set; }
        public float AbsoluteY { get; private set; }

        private Image(byte[] data, float width, float height)
        {
            Data = data;
            ScaledWidth = width;
            ScaledHeight = height;
        }

        /// <summary>
        /// Encodes the picture in the given format (PNG keeps its transparency).
        /// </summary>
        public static Image GetInstance(System.Drawing.Image image, ImageFormat format)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, format);
                return new Image(ms.ToArray(), image.Width, image.Height);
            }
        }

        /// <summary>
        /// Lower-left corner of the image on the page, in points from the page's lower-left corner.
        /// </summary>
        public void SetAbsolutePosition(float absoluteX, float absoluteY)
        {
            AbsoluteX = absoluteX;
            AbsoluteY = absoluteY;
        }
    }
}
