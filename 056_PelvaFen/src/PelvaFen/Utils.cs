/*
 * Static helpers for PDF, image, stream and XML work. They turn bytes into bitmaps and stamp an
 * image onto the first page of a PDF. They threshold, crop and resize images, convert between
 * strings, streams and byte arrays, and render RTF to PDF with Spire.Doc. SetWatermark relies on
 * IsOpaque and ResizeImage. Most helpers return new images, but Fit2PictureBox and Crop dispose
 * the image they are given.
 */
using Spire.Doc;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace PelvaFen
{
    public static class Utils
    {
        /// <summary>
        /// Shared by GetImageFromByteArray.
        /// </summary>
        static readonly ImageConverter imgConv = new ImageConverter();
        public static Bitmap GetImageFromByteArray(byte[] byteArray)
        {
            Bitmap retbmp = (Bitmap)imgConv.ConvertFrom(byteArray);
            if (retbmp != null)
            {
                // Resolve the horizontal and vertical resolution to the nearest int...
                if ((retbmp.HorizontalResolution != (int)retbmp.HorizontalResolution) || (retbmp.VerticalResolution != (int)retbmp.VerticalResolution))
                {
                    // Adding 0.5 before the int cast rounds to nearest, so 96.3 dpi becomes 96 and
                    // 71.6 becomes 72.
                    retbmp.SetResolution((int)(retbmp.HorizontalResolution + 0.5f), (int)(retbmp.VerticalResolution + 0.5f));
                }
            }
            return retbmp;
        }

        public static byte[] SetWatermark(float x, float y, byte[] pdfSource, Image watermarkImage)
        {
            // The clone keeps MakeTransparent from changing the caller's image.
            Image source = (Image)watermarkImage.Clone();
            if (PelvaFen.Utils.IsOpaque(source))
            {
                Bitmap bitmap = (Bitmap)source;
                // A fully opaque image has its top-left pixel colour made transparent everywhere,
                // treating that colour as the background.
                bitmap.MakeTransparent(bitmap.GetPixel(0, 0));
                source = bitmap;
            }
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (MilleText.text.pdf.PdfStamper pdfStamper = new MilleText.text.pdf.PdfStamper(new MilleText.text.pdf.PdfReader(pdfSource), memoryStream))
                {
                    // The image is fitted inside 200 by 50 with its aspect ratio kept: 400x100
                    // scales by 0.5 to 200x50, and 100x100 scales by 0.5 to 50x50.
                    MilleText.text.Image instance = MilleText.text.Image.GetInstance(PelvaFen.Utils.ResizeImage(source, new Size(200, 50), true), ImageFormat.Png);
                    pdfStamper.GetOverContent(1);
                    instance.SetAbsolutePosition(x, y);
                    pdfStamper.GetOverContent(1).AddImage(instance);
                    pdfStamper.FormFlattening = true;
                    pdfStamper.Close();
                }
                // The bytes are read only after the stamper has been closed inside the using
                // block.
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Always encodes as PNG, whatever the source format.
        /// </summary>
        public static byte[] CopyImageToByteArray(Image theImage)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                theImage.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Returns a new bitmap; the source is left untouched.
        /// </summary>
        public static Bitmap BlackAndWhite(Bitmap sourceImage, float threshold)
        {
            Bitmap bitmap = (Bitmap)sourceImage.Clone();
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // Each RGB output becomes 0.299R + 0.587G + 0.114B, and alpha is kept.
                // SetThreshold then pushes each channel to full or zero, so pure red (about 0.30
                // of full) turns black at a threshold of 0.5.
                float[][] greyscaleMatrix = new float[][]
                {
                    new float[]{0.299f, 0.299f, 0.299f, 0f, 0f},
                    new float[]{0.587f, 0.587f, 0.587f, 0f, 0f},
                    new float[]{0.114f, 0.114f, 0.114f, 0f, 0f},
                    new float[]{0f, 0f, 0f, 1f, 0f},
                    new float[]{0f, 0f, 0f, 0f, 1f}
                };
                try
                {
                    ImageAttributes imageAttributes = new ImageAttributes();
                    imageAttributes.SetColorMatrix(new ColorMatrix(greyscaleMatrix));
                    imageAttributes.SetThreshold(threshold);
                    Rectangle destRect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
                    graphics.DrawImage(bitmap, destRect, 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel, imageAttributes);
                }
                catch
                {
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Leaves the input image undisposed. Any failure, such as a crop area outside the image,
        /// returns null instead of throwing.
        /// </summary>
        public static Image CropImage(Image img, Rectangle cropArea)
        {
            try
            {
                Bitmap bitmap = new Bitmap(img);
                return bitmap.Clone(cropArea, bitmap.PixelFormat);
            }
            catch (Exception)
            {
            }
            return null;
        }

        public static Image Fit2PictureBox(this Image image, PictureBox picBox)
        {
            Bitmap bitmap = null;
            double widthRatio = (double)image.Width / (double)picBox.Width;
            double heightRatio = (double)image.Height / (double)picBox.Height;
            // The larger ratio is used so both sides fit. For example, 800x600 in a 400x400 box
            // gives ratios 2 and 1.5, scales by 2 and returns 400x300. Smaller images are enlarged
            // the same way.
            double scale = (widthRatio < heightRatio) ? heightRatio : widthRatio;
            bitmap = new Bitmap((int)((double)image.Width / scale), (int)((double)image.Height / scale));
            bitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            graphics.DrawImage(image, new Rectangle(0, 0, bitmap.Width, bitmap.Height), new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
            graphics.Dispose();
            // The input image is disposed here, so callers must use only the returned bitmap.
            image.Dispose();
            return bitmap;
        }

        /// <summary>
        /// Accepts only Bitmap instances, disposes the input and returns the cropped copy.
        /// </summary>
        public static Image Crop(this Image image, Rectangle selection)
        {
            Image result;
            if (!(image is Bitmap))
            {
                throw new ArgumentException("<unreadable>");
            }
            else
            {
                Bitmap bitmap = image as Bitmap;
                Bitmap bitmap2 = bitmap.Clone(selection, bitmap.PixelFormat);
                image.Dispose();
                result = bitmap2;
            }
            return result;
        }

        public static byte[] StreamToByteArray(Stream inputStream)
        {
            if (!inputStream.CanRead)
            {
                throw new ArgumentException();
            }
            if (inputStream.CanSeek)
            {
                // Rewinds seekable streams so the whole content is read, not just what remains
                // after the current position.
                inputStream.Seek(0L, SeekOrigin.Begin);
            }
            // The buffer is sized from Length.
            byte[] buffer = new byte[inputStream.Length];
            inputStream.Read(buffer, 0, buffer.Length);
            return buffer;
        }

        /// <summary>
        /// The RTF text is turned into a stream by StringToStream, so it is encoded with
        /// Encoding.Default. The returned stream is rewound to 0, and the caller owns it.
        /// </summary>
        public static Stream RtfToPdfStream(string plain_tetx)
        {
            MemoryStream memoryStream = new MemoryStream();
            Document document = new Document();
            document.LoadRtf(StringToStream(plain_tetx));
            document.SaveToStream(memoryStream, FileFormat.PDF);
            memoryStream.Flush();
            memoryStream.Position = 0L;
            return memoryStream;
        }

        public static Stream StringToStream(string str)
        {
            MemoryStream memoryStream = new MemoryStream();
            // The writer is flushed but not disposed, because disposing it would also close
            // memoryStream.
            StreamWriter sw = new StreamWriter(memoryStream, Encoding.Default);
            sw.Write(str);
            sw.Flush();
            memoryStream.Position = 0L;
            return memoryStream;
        }

        public static string DecodeFrom64(string encodedData)
        {
            Encoding encoding = Encoding.GetEncoding("iso-8859-1");
            // Invalid base64 throws FormatException; the bytes are read back with
            // Encoding.Default.
            byte[] bytes = Convert.FromBase64String(encodedData);
            return Encoding.Default.GetString(bytes);
        }

        /// <summary>
        /// Returns the content and password texts as key and value. Any failure is swallowed:
        /// malformed XML gives two empty strings, while a missing password node after a found
        /// content node keeps the content and leaves the password empty.
        /// </summary>
        public static KeyValuePair<string, string> GetPrintStream(string printStream)
        {
            string item = string.Empty;
            string item2 = string.Empty;
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(printStream);
                item = xmlDocument.SelectSingleNode("//tbaDocumentDsc/myPrintStream/content").InnerText;
                item2 = xmlDocument.SelectSingleNode("//tbaDocumentDsc/myPrintStream/password").InnerText;
            }
            catch (Exception)
            {
            }
            return new KeyValuePair<string, string>(item, item2);
        }

        public static Image ResizeImage(Image image, Size size, bool preserveAspectRatio = true)
        {
            int newWidth;
            int newHeight;
            if (preserveAspectRatio)
            {
                int width = image.Width;
                int height = image.Height;
                float widthRatio = (float)size.Width / (float)width;
                float heightRatio = (float)size.Height / (float)height;
                // Uses the smaller ratio so the result fits inside size. A 0 width or height makes
                // scale 0, and the original dimensions are kept then.
                float scale = (heightRatio < widthRatio) ? heightRatio : widthRatio;
                newWidth = (int)((float)width * ((scale == 0f) ? 1f : scale));
                newHeight = (int)((float)height * ((scale == 0f) ? 1f : scale));
            }
            else
            {
                newWidth = size.Width;
                newHeight = size.Height;
            }
            // The new bitmap takes default resolution, not the source's.
            Image image2 = new Bitmap(newWidth, newHeight);
            using (Graphics graphics = Graphics.FromImage(image2))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, 0, 0, newWidth, newHeight);
            }
            return image2;
        }

        /// <summary>
        /// Stretches to exactly width x height, ignoring aspect ratio, and copies the source
        /// resolution.
        /// </summary>
        public static Bitmap ResizeImage(Image image, int width, int height)
        {
            Rectangle destRect = new Rectangle(0, 0, width, height);
            Bitmap bitmap = new Bitmap(width, height);
            bitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // SourceCopy writes source pixels, alpha included, in place of the destination
                // instead of blending them.
                graphics.CompositingMode = CompositingMode.SourceCopy;
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                using (ImageAttributes imageAttributes = new ImageAttributes())
                {
                    // Mirrored wrapping gives the bicubic filter real pixels to sample past the
                    // source edges, instead of a border fading in.
                    imageAttributes.SetWrapMode(WrapMode.TileFlipXY);
                    graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imageAttributes);
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Returns true only when every pixel has full alpha.
        /// </summary>
        public static unsafe bool IsOpaque(Image image)
        {
            bool result;
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }
            Bitmap bitmap = image.Clone() as Bitmap;
            if (bitmap == null)
            {
                bitmap = new Bitmap(image.Clone() as Image);
            }
            BitmapData bitmapData = null;
            try
            {
                int width = bitmap.Width;
                int height = bitmap.Height;
                // Locking as Format32bppArgb gives one uint per pixel with alpha in the top byte,
                // whatever the image's own format.
                bitmapData = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                uint* ptr = (uint*)(void*)bitmapData.Scan0;
                // Stride can include row padding, so rows are addressed by Stride / 4; with a
                // stride of 40, row 3 starts at index 30.
                int rowPixels = bitmapData.Stride / 4;
                for (int i = 0; i < height; i++)
                {
                    int rowOffset = i * rowPixels;
                    for (int j = 0; j < width; j++)
                    {
                        // Any value below 4278190080 (0xFF000000) means the alpha byte is under
                        // 255, so one such pixel settles the answer.
                        if (ptr[j + rowOffset] < 4278190080u)
                        {
                            return false;
                        }
                    }
                }
            }
            catch
            {
                // Any failure during the scan reports the image as not opaque.
                return false;
            }
            finally
            {
                if (bitmapData != null)
                {
                    // Runs on the early false returns as well, so the bits are always unlocked.
                    bitmap.UnlockBits(bitmapData);
                }
            }
            result = true;
            return result;
        }
    }
}
