/*
 * Shows one page of a PDF held in memory as a bitmap, with page navigation, zoom, fit, rotation
 * and manual scrolling. Open and each page change or rotation call _render_to_control, which
 * renders a page at 150 dpi and updates the page counters; the result is kept in imgTransformed at
 * full size. Zoom, FitToPage and ResizeImage always scale from imgTransformed into a new image
 * shown in picPdf, so scaling never compounds. The fields x and y hold the pixel offset into the
 * displayed image; the scroll bars and the mouse wheel change them and picPdf_Paint draws the
 * visible part from that offset. SetScroolbars must run after every change of the displayed image
 * so the scroll range matches the new size.
 */
using GestioneAllegatiLib;

using log4net;

using PelvaFen;

using System;
using System.Drawing;
using System.Windows.Forms;

namespace GestioneAllegati
{
    public partial class ctrlPdfReader : UserControl
    {
        /// <summary>
        /// Raw PDF bytes; _render_to_control replaces them with the engine's PdfSource after each
        /// render, and page changes and rotations re-render from them.
        /// </summary>
        private byte[] _pdf_source = null;
        /// <summary>
        /// Page height and width of the last render, computed as pixels / dpi * 2.54, so the value
        /// is in centimetres; they are only written in this class.
        /// </summary>
        private double _iHmm;
        private double _iWmm;
        /// <summary>
        /// 1-based current page and page count from the engine; both are 0 while nothing is loaded.
        /// </summary>
        private int _iPage_current = 0;
        private int _iPage_Total = 0;
        /// <summary>
        /// Render resolution, also used to turn rendered pixels back into a physical size.
        /// </summary>
        private int _iDpiRes = 150;
        private PelvaFen.PdfRenderImageFormat _pdfRenderImageFormat = PdfRenderImageFormat.JPEG;
        private static ILog logger = LogManager.GetLogger(typeof(ctrlPdfReader));
        /// <summary>
        /// Current page rendered at 100% with the current rotation; the source for every zoom and
        /// fit, and what LoadedPdf tests.
        /// </summary>
        private Image imgTransformed = null;
        /// <summary>
        /// Zoom in percent, where 100 means the unscaled render; page changes and rotations reapply
        /// it when it differs from 100.
        /// </summary>
        private int zoom;
        /// <summary>
        /// Top-left pixel of the displayed image drawn at the top-left of picPdf; picPdf_Paint
        /// clamps it into range.
        /// </summary>
        private int x;
        private int y;
        /// <summary>
        /// Rotation in degrees passed to the renderer; RotateLeft and RotateRight add or subtract
        /// 90 without wrapping, so three left turns give -270.
        /// </summary>
        public int rotation;
        public bool LoadedPdf { get => imgTransformed != null; }

        public byte[] PDF { get => _pdf_source; }

        public ctrlPdfReader()
        {
            // Child controls must exist before the styles and handlers below refer to them.
            _initializeComponent();

            try
            {
                // Turns on double-buffered user painting for the control itself to limit flicker
                // while scrolling.
                SetStyle(
                    ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer,
                    true
                    );
                this.MouseWheel += new MouseEventHandler(CtrlPdfReader_MouseWheel);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Scrolls vertically by the wheel delta in pixels: a positive delta (wheel away from the
        /// user, 120 per notch) lowers y and moves toward the top. The value is clamped to
        /// 0..Maximum before it is pushed into the scroll bar, which would throw on an out-of-range
        /// Value.
        /// </summary>
        private void CtrlPdfReader_MouseWheel(object sender, MouseEventArgs e)
        {

            if (vScrollBar1.Maximum >= y)
            {
                y -= e.Delta;
            }
            if (y < 0)
            {
                y = 0;
            }
            else if (y > vScrollBar1.Maximum)
            {
                y = vScrollBar1.Maximum;
            }
            vScrollBar1.Value = y;
            picPdf.Refresh();
        }

        /// <summary>
        /// Loads a new document and shows its first page, since no page number is passed to the
        /// renderer; rotation is reset to 0 after the render, which also ran unrotated.
        /// </summary>
        public void Open(Byte[] byteArrPdf)
        {
            _pdf_source = byteArrPdf;
            imgTransformed = _render_to_control(byteArrPdf);
            picPdf.Image = imgTransformed;

            // With one page, total and current are both 1, so both buttons end up disabled; if
            // rendering failed, current and total keep their previous values.
            if (_iPage_Total == _iPage_current)
            {
                buttonNext.Enabled = false;
            }
            else
            {
                buttonNext.Enabled = true;
            }
            if (_iPage_current == 1)
            {
                buttonPrevious.Enabled = false;
            }
            else
            {
                buttonPrevious.Enabled = true;
            }
            if (imgTransformed != null)
            {
                // Scroll range is the part of the image that does not fit; unlike SetScroolbars,
                // this path does not clamp a smaller image to 0.
                hScrollBar1.Maximum = picPdf.Image.Width - picPdf.Width;
                vScrollBar1.Maximum = picPdf.Image.Height - picPdf.Height;
            }
            zoom = 100;
            x = 0;
            y = 0;
            rotation = 0;
        }

        /// <summary>
        /// Returns the control to the empty state: LoadedPdf becomes false, the scroll offset and
        /// rotation are reset, and both navigation buttons are disabled.
        /// </summary>
        public void ClosePdf()
        {
            picPdf.Image = null;
            _iPage_current = 0;
            _iPage_Total = 0;
            _iHmm = 0;
            _iWmm = 0;
            _pdf_source = null;
            imgTransformed = null;
            zoom = 100;
            x = 0;
            y = 0;
            rotation = 0;
            buttonPrevious.Enabled = false;
            buttonNext.Enabled = false;
        }

        /// <summary>
        /// Renders one page (default 1) and, on success, updates the page size, source bytes, page
        /// count and current page. If Render throws, retValue stays null, the size calculation then
        /// throws, the outer catch logs it and null is returned with the counters unchanged.
        /// </summary>
        private Image _render_to_control(byte[] file_name, int? pagina = null, int ? rotation=null)
        {
            Image retValue = null;
            int iPagina = 1;
            if (pagina != null)
            {
                iPagina = pagina.Value;
            }

            try
            {
                using (PdfRenderEngine pdfRender = new PdfRenderEngine())
                {
                    try
                    {
                        if (rotation != null)
                        {
                            retValue = pdfRender.Render(file_name, "", _iDpiRes, _pdfRenderImageFormat, iPagina, rotation.Value);
                        }
                        else
                        {
                            retValue = pdfRender.Render(file_name, "", _iDpiRes, _pdfRenderImageFormat, iPagina);
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex);
                    }

                    // Example: a page 1650 px high at 150 dpi is 11 inches, times 2.54 gives
                    // 27.94, rounded to 27.9.
                    _iHmm = Math.Round(((double)retValue.Height / ((double)_iDpiRes) * 2.54), 1);
                    _iWmm = Math.Round(((double)retValue.Width / ((double)_iDpiRes) * 2.54), 1);
                    _pdf_source = pdfRender.PdfSource;
                    _iPage_Total = pdfRender.EndPage;
                    _iPage_current = iPagina;

                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

            return retValue;
        }

        #region route PDF
        /// <summary>
        /// Copies the image into a new Bitmap and returns a copy of only cropArea; the rectangle is
        /// in source pixels.
        /// </summary>
        public Image cropImage(Image img, Rectangle cropArea)
        {
            var bmpImage = new Bitmap(img);
            return bmpImage.Clone(cropArea, bmpImage.PixelFormat);
        }
        /// <summary>
        /// Scales the page to fit entirely inside the control by taking the smaller of the width
        /// and height ratios. Example: a 1240x1754 page in a 779x518 control gives ratios 0.628 and
        /// 0.295, so about 366x518 and zoom 30.
        /// </summary>
        public double ResizeImage()
        {
            try
            {

                int iNewWidth, iNewHeight;

                int originalWidth = imgTransformed.Width;
                int originalHeight = imgTransformed.Height;

                float sizeRatioX = (float)this.Size.Width / (float)originalWidth;
                float sizeRatioY = (float)this.Size.Height / (float)originalHeight;
                float sizeRatio = sizeRatioY < sizeRatioX ? sizeRatioY : sizeRatioX;

                iNewWidth = (int)(originalWidth * sizeRatio);
                iNewHeight = (int)(originalHeight * sizeRatio);

                Image temp = new Bitmap(iNewWidth, iNewHeight);

                using (Graphics g = Graphics.FromImage(temp))
                {
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    g.DrawImage(imgTransformed, 0, 0, iNewWidth, iNewHeight);
                }

                picPdf.Image = temp;
                // zoom becomes a percentage while the method returns the ratio itself; the failure
                // path below returns 100 instead.
                zoom = Convert.ToInt32(sizeRatio * 100);

                SetScroolbars();
                return sizeRatio;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                picPdf.Image = imgTransformed;
                zoom = 100;
                return 100;
            }

        }
        #endregion

        /// <summary>
        /// Maps navigation keys to page moves; other keys are ignored. Since KeyDown passes
        /// KeyData, a key held with Shift, Ctrl or Alt carries modifier bits and matches no case.
        /// </summary>
        public void Scorri(Keys k)
        {
            switch (k)
            {
                case Keys.Home:
                    _goto_page(PagePosition.First);
                    break;

                case Keys.PageUp:
                case Keys.Left:
                    _goto_page(PagePosition.Prev);
                    break;

                case Keys.PageDown:
                case Keys.Right:
                    _goto_page(PagePosition.Next);
                    break;

                case Keys.End:
                    _goto_page(PagePosition.Last);
                    break;


                default:
                    break;
            }
        }
        private void ctrlPdfReader_KeyDown(object sender, KeyEventArgs e)
        {
            Scorri(e.KeyData);
        }

        #region navigazione facciata
        /// <summary>
        /// Changes the current page, re-renders it with the current rotation and reapplies a
        /// non-100 zoom. Prev on page 1 and Next on the last page return before rendering, so
        /// nothing is redrawn.
        /// </summary>
        private void _goto_page(PagePosition page_position)
        {
            try
            {
                switch (page_position)
                {
                    case PagePosition.First:
                        _iPage_current = 1;
                        break;
                    case PagePosition.Prev:
                        if (_iPage_current == 1) return;
                        _iPage_current--;
                        break;
                    case PagePosition.Next:
                        if (_iPage_current == _iPage_Total) return;
                        _iPage_current++;
                        break;
                    case PagePosition.Last:
                        _iPage_current = _iPage_Total;
                        break;
                }

                // The render produces a 100% image, so scroll limits are set for it first and Zoom
                // recomputes them for the scaled image.
                imgTransformed = _render_to_control(_pdf_source, _iPage_current, rotation);
                picPdf.Image = imgTransformed;
                SetScroolbars();
                if (zoom != 100)
                {
                    Zoom(zoom);
                }
                // Offsets and scroll bars go back to the top-left so the new page starts at its
                // corner.
                x = 0;
                y = 0;
                hScrollBar1.Value = 0;
                vScrollBar1.Value = 0;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        #endregion

        /// <summary>
        /// Moves forward only when not on the last page, then sets both buttons from the resulting
        /// position so they stay correct even when no move happened.
        /// </summary>
        private void buttonNext_Click(object sender, EventArgs e)
        {
            if (_iPage_current != _iPage_Total)
            {
                this._goto_page(PagePosition.Next);
            }
            if (_iPage_Total == _iPage_current)
            {
                buttonNext.Enabled = false;
            }
            else
            {
                buttonNext.Enabled = true;
            }
            if (_iPage_current == 1)
            {
                buttonPrevious.Enabled = false;
            }
            else
            {
                buttonPrevious.Enabled = true;
            }
        }

        private void buttonPrevious_Click(object sender, EventArgs e)
        {
            if (_iPage_current != 1)
            {
                this._goto_page(PagePosition.Prev);
            }
            if (_iPage_Total == _iPage_current)
            {
                buttonNext.Enabled = false;
            }
            else
            {
                buttonNext.Enabled = true;
            }
            if (_iPage_current == 1)
            {
                buttonPrevious.Enabled = false;
            }
            else
            {
                buttonPrevious.Enabled = true;
            }
        }

        /// <summary>
        /// A resize changes how much of the image fits, so the scroll ranges must be recomputed
        /// before repainting.
        /// </summary>
        private void ctrlPdfReader_SizeChanged(object sender, EventArgs e)
        {
            SetScroolbars();
            picPdf.Refresh();
        }

        /// <summary>
        /// Fits the page to the control width only, flooring the ratio to two decimals. Example:
        /// 779 / 1240 = 0.628 becomes 0.62, giving 768x1087 and zoom 62; a tall page then scrolls
        /// vertically.
        /// </summary>
        public double FitToPage()
        {
            try
            {
                int originalWidth = imgTransformed.Width;
                int originalHeight = imgTransformed.Height;

                double sizeRatio = Math.Floor((float)this.Size.Width / (float)originalWidth * 100) / 100;
                int iNewWidth = (int)(originalWidth * sizeRatio);
                int iNewHeight = (int)(originalHeight * sizeRatio);

                Image temp = new Bitmap(iNewWidth, iNewHeight);

                using (Graphics g = Graphics.FromImage(temp))
                {
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    g.DrawImage(imgTransformed, 0, 0, iNewWidth, iNewHeight);
                }

                picPdf.Image = temp;
                zoom = Convert.ToInt32(sizeRatio * 100);
                SetScroolbars();
                return sizeRatio;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                picPdf.Image = imgTransformed;
                zoom = 100;
                return 100;
            }
        }

        /// <summary>
        /// Shows the unscaled render again; the offsets are left as they are and picPdf_Paint
        /// clamps them.
        /// </summary>
        public void OriginalImage()
        {
            picPdf.Image = imgTransformed;
            zoom = 100;
            SetScroolbars();
        }

        /// <summary>
        /// Scales imgTransformed by percentage / 100, for example 150 turns 1240x1754 into
        /// 1860x2631. The local x and y hide the scroll-offset fields, which this method leaves
        /// unchanged; the two ratios come out equal apart from rounding and the larger is used.
        /// </summary>
        public void Zoom(int percentage)
        {
            try
            {
                float dZoom = percentage / 100f;
                int x = Convert.ToInt32(dZoom * imgTransformed.Width);
                int y = Convert.ToInt32(dZoom * imgTransformed.Height);

                float sizeRatioX = (float)x / (float)imgTransformed.Width;
                float sizeRatioY = (float)y / (float)imgTransformed.Height;
                float sizeRatio = sizeRatioY < sizeRatioX ? sizeRatioX : sizeRatioY;

                int iNewWidth = (int)(imgTransformed.Width * sizeRatio);
                int iNewHeight = (int)(imgTransformed.Height * sizeRatio);

                Image temp = new Bitmap(iNewWidth, iNewHeight);

                using (Graphics g = Graphics.FromImage(temp))
                {
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    g.DrawImage(imgTransformed, 0, 0, iNewWidth, iNewHeight);
                }

                picPdf.Image = temp;
                SetScroolbars();
                zoom = percentage;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Scroll values are pixel offsets into the displayed image, because the maximum was set to
        /// the overflow in pixels.
        /// </summary>
        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            y = (sender as VScrollBar).Value;
            picPdf.Refresh();
        }

        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            x = (sender as HScrollBar).Value;
            picPdf.Refresh();
        }

        /// <summary>
        /// Draws the part of the displayed image that starts at (x, y) into the clip rectangle.
        /// Offsets are first reduced so the source area stays inside the image, then raised to 0
        /// when the image is smaller than the clip. Example: image 1860 wide, clip 762, x 1500
        /// gives x = 1098.
        /// </summary>
        private void picPdf_Paint(object sender, PaintEventArgs e)
        {
            if (picPdf.Image != null)
            {
                if (x + e.ClipRectangle.Width > picPdf.Image.Size.Width)
                {
                    x = picPdf.Image.Size.Width - e.ClipRectangle.Width;
                }
                if (y + e.ClipRectangle.Height > picPdf.Image.Size.Height)
                {
                    y = picPdf.Image.Size.Height - e.ClipRectangle.Height;
                }
                if (x < 0)
                {
                    x = 0;
                }
                if (y < 0)
                {
                    y = 0;
                }
                e.Graphics.DrawImage(picPdf.Image,
                    e.ClipRectangle,
                    x,
                    y,
                    e.ClipRectangle.Width,
                    e.ClipRectangle.Height,
                    GraphicsUnit.Pixel
                    );
            }
        }

        /// <summary>
        /// Sets each scroll maximum to how far the displayed image exceeds picPdf on that axis,
        /// with 0 when it fits; it uses whatever image picPdf holds, scaled or not.
        /// </summary>
        private void SetScroolbars()
        {
            try
            {
                int maxW = 0;
                int maxH = 0;

                if (picPdf != null && picPdf.Image != null)
                {
                    maxW = picPdf.Image.Width - picPdf.Width;
                    maxH = picPdf.Image.Height - picPdf.Height;
                }

                if (maxW < 0)
                {
                    maxW = 0;
                }
                if (maxH < 0)
                {
                    maxH = 0;
                }

                hScrollBar1.Maximum = maxW;
                vScrollBar1.Maximum = maxH;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// When the pointer rests over any part of the visible control, focus moves to the picture.
        /// </summary>
        private void ctrlPdfReader_MouseHover(object sender, EventArgs e)
        {
            if (Visible)
            {
                picPdf.Focus();
            }
        }

        /// <summary>
        /// Re-renders the current page turned 90 degrees further left, then reapplies zoom and
        /// resets the scroll position just as a page change does.
        /// </summary>
        public void RotateLeft()
        {
            try
            {
                rotation -= 90;
                imgTransformed = _render_to_control(_pdf_source, _iPage_current, rotation);
                picPdf.Image = imgTransformed;
                SetScroolbars();
                if (zoom != 100)
                {
                    Zoom(zoom);
                }
                x = 0;
                y = 0;
                hScrollBar1.Value = 0;
                vScrollBar1.Value = 0;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Same as RotateLeft but adds 90 degrees, so a left turn followed by a right turn returns
        /// to the previous value.
        /// </summary>
        public void RotateRight()
        {
            try
            {
                rotation += 90;
                imgTransformed = _render_to_control(_pdf_source, _iPage_current, rotation);
                picPdf.Image = imgTransformed;
                SetScroolbars();
                if (zoom != 100)
                {
                    Zoom(zoom);
                }
                x = 0;
                y = 0;
                hScrollBar1.Value = 0;
                vScrollBar1.Value = 0;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
    }
}
