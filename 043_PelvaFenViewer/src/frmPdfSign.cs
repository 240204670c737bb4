/*
 * A Windows Forms window that loads a signature image, lets the user crop and rotate it, and
 * reports where it should be placed by raising OnSetSignature with the image and a position. A
 * file is loaded either as a JPG/PNG or as a text file holding base64 image bytes; if
 * Utils.IsOpaque reports it opaque, it is turned grey and then passed through Utils.BlackAndWhite.
 * picSign.Image is what the user sees and edits, and _imageSign is re-cloned from it after each
 * edit so the two stay in step. Dragging on panel1 moves the stored position and raises the event.
 * Closing the window is cancelled and reported through OnCloseForm unless CloseForm was called.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.IO;
using PelvaFen;

namespace PelvaFenViewer
{
    public class frmPdfSign : Form
    {
        #region IMAGE EDIT PARAMS

        private byte[] _pdf_source;
        public byte[] PdfSource
        {
            get { return _pdf_source; }
        }

        private string _pdf_source_name = string.Empty;
        public string PdfSourceName
        {
            get { return _pdf_source_name; }
        }

        #region Picture size, scale and move with mouse

        /// <summary>
        /// Starting position of the signature, added to on each drag, with Y growing upward: a drag
        /// from (10,10) to (40,0) moves it from (360,400) to (390,410).
        /// </summary>
        private int _sign_pos_x = 360;
        private int _sign_pos_y = 400;

        #endregion

        #endregion

        #region Graphics

        private Bitmap bmpPicture;
        private ImageAttributes iaPicture;
        private ColorMatrix cmPicture;
        private Graphics gfxPicture;
        private Rectangle rctPicture;

        #endregion

        #region Crop String

        /// <summary>
        /// _selection is kept in picture-box client coordinates for drawing the rubber band, and
        /// _selection_unscaled in image pixel coordinates for cropping.
        /// </summary>
        private bool _selecting;
        private Rectangle _selection;
        private Rectangle _selection_unscaled;

        #endregion

        /// <summary>
        /// Working copy of the signature that PreparePicture and FinalizePicture read from.
        /// </summary>
        private Image _imageSign;
        private OpenFileDialog oDlg;
        /// <summary>
        /// Set at load time, and decides both the greyscale step and whether the corner colour is
        /// made transparent before each OnSetSignature.
        /// </summary>
        private bool _isOpaque;
        private bool _enable_sign_move;
        private Point _point;

        public event SetSignatureEventHandler OnSetSignature;
        public event CloseFormEventHandler OnCloseForm;

        /// <summary>
        /// Only CloseForm sets this, which lets FormClosing go through.
        /// </summary>
        private bool _closeAnyway = false;

        private IContainer components = null;
        private PictureBox picSign;
        private Button button1;
        private Button btn_stamp;
        private Panel panel1;
        private Button btn_clockwise;
        private Panel panel2;

        public frmPdfSign(byte[] pdf_source, string _pdf_source_name)
        {
            InitializeComponent();
            // Double buffering keeps the picture box repaints that draw the selection rectangle
            // from flickering.
            this.SetStyle(ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);

            oDlg = new OpenFileDialog();
            oDlg.RestoreDirectory = true;
            oDlg.InitialDirectory = @"C:\";
            oDlg.FilterIndex = 1;
            // A .txt choice is read by _load_image as base64 image bytes, the same format
            // btn_stamp_Click writes.
            oDlg.Filter = "jpg Files (*.jpg)|*.jpg|png Files (*.png)|*.png|text Files (*.txt)|*.txt";

            _pdf_source = pdf_source;
            this._pdf_source_name = _pdf_source_name ?? string.Empty;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == oDlg.ShowDialog())
            {
                this.Cursor = Cursors.WaitCursor;

                _load_image(oDlg.FileName);

                this.Cursor = Cursors.Default;

            }
        }

        private void _load_image(string fine_name)
        {
            // The extension check is case-insensitive; Convert.FromBase64String throws
            // FormatException on text that is not valid base64, and nothing here catches it.
            if (Path.GetExtension(oDlg.FileName).ToLower() == ".txt")
            {
                string st = File.ReadAllText(oDlg.FileName);
                byte[] barrImg = Convert.FromBase64String(st);
                _imageSign = (Bitmap)(new ImageConverter()).ConvertFrom(barrImg);
            }
            else
            {
                _imageSign = Image.FromFile(oDlg.FileName);
            }

            _isOpaque = Utils.IsOpaque(_imageSign);

            // The picture box gets its own clone, so edits to the displayed image do not alter
            // _imageSign directly.
            picSign.Image = (Image)_imageSign.Clone();

            if (_isOpaque == true)
            {
                // Draws the grey version into picSign.Image and copies it back into _imageSign, so
                // BlackAndWhite then works on the grey image.
                _convert_to_grey_image();

                picSign.Image = Utils.BlackAndWhite((Bitmap)_imageSign, 0.55f);
                _imageSign = (Image)picSign.Image.Clone();
            }


            // These controls start disabled and are enabled only once an image exists, because
            // their handlers use picSign.Image.
            btn_clockwise.Enabled = true;
            btn_stamp.Enabled = true;
            panel1.Enabled = true;
        }

        private void btn_stamp_Click(object sender, EventArgs e)
        {
            // Writes the displayed image as base64 to prescription_sign.txt in the startup folder,
            // replacing any earlier file.
            string base64Image = Convert.ToBase64String(Utils.CopyImageToByteArray(picSign.Image));

            using (StreamWriter sw = File.CreateText(Path.Combine(Application.StartupPath, "prescription_sign.txt")))
            {
                sw.Write(base64Image);
            }
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the press point is stored; the offset is applied once, on release, so no events
            // are raised while dragging.
            _point = e.Location;
            _enable_sign_move = true;
        }

        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            _move_sign(e.X, e.Y);
            _enable_sign_move = false;
        }

        private void _move_sign(int x, int y)
        {
            if (_enable_sign_move == false)
                return;

            _sign_pos_x += x - _point.X;
            // The vertical offset is negated because screen Y grows downward while the stored Y
            // grows upward.
            _sign_pos_y += -(y - _point.Y);

            if (OnSetSignature != null)
            {
                // Works on a clone so that making the corner colour transparent leaves the
                // displayed image untouched; the colour at pixel (0,0) is taken as the background.
                Image tmp = (Image)picSign.Image.Clone();
                if (_isOpaque == true)
                {
                    Bitmap bb = (Bitmap)tmp;
                    bb.MakeTransparent(bb.GetPixel(0, 0));
                    tmp = bb;
                }

                // A fixed 200x50 size is sent with the running position.
                SignStamperArgs a = new SignStamperArgs(
                      tmp
                    , new Size(200, 50)
                    , _sign_pos_x
                    , _sign_pos_y);
                OnSetSignature(null, a);
            }
        }
            
        private void btn_clockwise_Click(object sender, EventArgs e)
        {
            Image img = picSign.Image;
            // Rotate270FlipNone turns the image 270 degrees clockwise, a quarter turn
            // counterclockwise, in place; the image is then reassigned and cloned into _imageSign.
            img.RotateFlip(RotateFlipType.Rotate270FlipNone);
            picSign.Image = img;
            _imageSign = (Image)picSign.Image.Clone();
        }

        #region Form Events

        /// <summary>
        /// Sets the flag before Close so the FormClosing handler does not cancel this close.
        /// </summary>
        public void CloseForm()
        {
            _closeAnyway = true;
            this.Close();
        }

        private void frmPdfSign_FormClosing_1(object sender, FormClosingEventArgs e)
        {
            // Any other close, such as the title-bar button, is cancelled, and OnCloseForm is
            // raised with null arguments so the owner can decide, for example by calling
            // CloseForm.
            if (_closeAnyway == false)
            {
                e.Cancel = true;
                if (OnCloseForm != null)
                    OnCloseForm(null, null);
            }
        }

        private void picSign_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && picSign.Image != null)
            {
                _selecting = true;
                _selection = new Rectangle(new Point(e.X, e.Y), new Size());
                // Both rectangles start at the press point with zero size.
                _selection_unscaled = new Rectangle(_getUnscaledPosition(new Point(e.X, e.Y)), new Size());
            }
        }

        private void picSign_MouseMove(object sender, MouseEventArgs e)
        {
            if (_selecting)
            {
                // Width and height go negative when the drag runs up or to the left; nothing here
                // normalises them.
                _selection.Width = e.X - _selection.X;
                _selection.Height = e.Y - _selection.Y;

                Point p = _getUnscaledPosition(new Point(e.X, e.Y));
                _selection_unscaled.Width = p.X - _selection_unscaled.X;
                _selection_unscaled.Height = p.Y - _selection_unscaled.Y;
                picSign.Refresh();
            }
        }

        /// <summary>
        /// Maps a point in the Zoom-mode picture box to image pixels. Zoom keeps the aspect ratio,
        /// so the image fills one axis and is centred on the other with bars of size filler.
        /// Example: image 400x100 in a 614x365 box gives scale 1.535, scaled height 153.5 and
        /// filler 105.75, so (307,182) maps to (200,49). Points inside the bars map to negative or
        /// out-of-range values, and the int cast truncates toward zero.
        /// </summary>
        private Point _getUnscaledPosition(Point p)
        {
            Point unscaled;
            unscaled = new Point();

            int imageWidth = picSign.Image.Width;
            int imageHeight = picSign.Image.Height;
            int pictureBoxWidth = picSign.Width;
            int pictureBoxHeight = picSign.Height;

            float imageAspect = (float)imageWidth / imageHeight;
            float pictureBoxAspect = (float)pictureBoxWidth / pictureBoxHeight;
            if (imageAspect >= pictureBoxAspect)
            {
                float ScaleFactor = (float)pictureBoxWidth / imageWidth;
                float scaledHeight = imageHeight * ScaleFactor;
                float filler = Math.Abs(pictureBoxHeight - scaledHeight) / 2;
                unscaled.X = (int)(p.X / ScaleFactor);
                unscaled.Y = (int)((p.Y - filler) / ScaleFactor);
            }
            else
            {
                float ScaleFactor = (float)pictureBoxHeight / imageHeight;
                float scaledWidth = imageWidth * ScaleFactor;
                float filler = Math.Abs(pictureBoxWidth - scaledWidth) / 2;
                unscaled.X = (int)((p.X - filler) / ScaleFactor);
                unscaled.Y = (int)(p.Y / ScaleFactor);
            }

            return unscaled;
        }

        private void picSign_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (_selecting)
                {
                    try
                    {
                        // Any exception from cropping is swallowed, leaving the image as it was,
                        // and the selection still ends below.
                        Image img = Utils.CropImage(picSign.Image, _selection_unscaled);
                        picSign.Image = img;
                        _imageSign = (Image)picSign.Image.Clone();
                    }
                    catch
                    {

                    }

                    _selecting = false;
                }

            }
        }

        private void picSign_Paint(object sender, PaintEventArgs e)
        {
            // The rectangle is drawn only while a selection is in progress, so the first repaint
            // after release drops it.
            if (_selecting)
            {
                Pen selPen = Pens.GreenYellow;
                e.Graphics.DrawRectangle(selPen, _selection);
            }
        }

        #endregion

        #region Image Process

        /// <summary>
        /// Allocates a blank bitmap the size of _imageSign. It must run before cmPicture is set and
        /// FinalizePicture is called, and FinalizePicture needs picSign.Image to be non-null
        /// because nothing is allocated otherwise.
        /// </summary>
        private void PreparePicture()
        {
            if (picSign.Image != null)
            {
                bmpPicture = new Bitmap(_imageSign.Width, _imageSign.Height);
                iaPicture = new ImageAttributes();
            }
        }

        private void FinalizePicture()
        {
            // Draws _imageSign through the colour matrix into the new bitmap, and shows that
            // bitmap in picSign.
            iaPicture.SetColorMatrix(cmPicture);
            gfxPicture = Graphics.FromImage(bmpPicture);
            rctPicture = new Rectangle(0, 0, _imageSign.Width, _imageSign.Height);
            gfxPicture.DrawImage(_imageSign, rctPicture, 0, 0, _imageSign.Width, _imageSign.Height, GraphicsUnit.Pixel, iaPicture);
            picSign.Image = bmpPicture;
        }

        private void _contrast_image(int icontrastValue)
        {
            // Scales R, G and B by the same factor: a value of 25 gives 1.0, which leaves the
            // colours almost unchanged apart from the 0.001 offset in the last row.
            float contrastFactor = icontrastValue * .04f;
            PreparePicture();

            cmPicture = new ColorMatrix(
                new float[][] {
                    new float[] { contrastFactor, 0, 0, 0, 0 },
                    new float[] { 0, contrastFactor, 0, 0, 0 },
                    new float[] { 0, 0, contrastFactor, 0, 0 },
                    new float[] { 0, 0, 0, 1, 0 },
                    new float[] { 0.001f, 0.001f, 0.001f, 0, 1 }});

            FinalizePicture();
        }

        private void _convert_to_grey_image()
        {
            PreparePicture();

            // Each output channel gets 0.3R + 0.59G + 0.11B, so all three come out equal and the
            // image turns grey, while alpha passes through unchanged.
            cmPicture = new ColorMatrix(
                new float[][] {
                    new float[] { .3f, .3f, .3f, 0, 0 },
                    new float[] { .59f, .59f, .59f, 0, 0 },
                    new float[] { .11f, .11f, .11f, 0, 0 },
                    new float[] { 0, 0, 0, 1, 0 },
                    new float[] { 0, 0, 0, 0, 1 }});

            FinalizePicture();

            // Keeps _imageSign in step with the grey image now shown.
            _imageSign = (Image)picSign.Image.Clone();
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Releases the designer components container before the base Form cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmPdfSign));
            this.btn_clockwise = new Button();
            this.panel1 = new Panel();
            this.btn_stamp = new Button();
            this.button1 = new Button();
            this.picSign = new PictureBox();
            this.panel2 = new Panel();
            ((ISupportInitialize)(this.picSign)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_clockwise
            // 
            this.btn_clockwise.Enabled = false;
            this.btn_clockwise.Image = global::PelvaFenViewer.Properties.Resources.gesture_rotate;
            this.btn_clockwise.ImageAlign = ContentAlignment.TopCenter;
            this.btn_clockwise.Location = new Point(81, 5);
            this.btn_clockwise.Name = "btn_clockwise";
            this.btn_clockwise.Size = new Size(74, 53);
            this.btn_clockwise.TabIndex = 4;
            this.btn_clockwise.Text = "Ruota firma";
            this.btn_clockwise.TextAlign = ContentAlignment.BottomCenter;
            this.btn_clockwise.UseVisualStyleBackColor = true;
            this.btn_clockwise.Click += new EventHandler(this.btn_clockwise_Click);
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = global::PelvaFenViewer.Properties.Resources.crosshair_80682;
            this.panel1.BackgroundImageLayout = ImageLayout.Zoom;
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Cursor = Cursors.NoMove2D;
            this.panel1.Enabled = false;
            this.panel1.Location = new Point(4, 67);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(227, 207);
            this.panel1.TabIndex = 3;
            this.panel1.MouseDown += new MouseEventHandler(this.panel1_MouseDown);
            this.panel1.MouseUp += new MouseEventHandler(this.panel1_MouseUp);
            // 
            // btn_stamp
            // 
            this.btn_stamp.BackColor = Color.Transparent;
            this.btn_stamp.Enabled = false;
            this.btn_stamp.Image = global::PelvaFenViewer.Properties.Resources.stampdocument;
            this.btn_stamp.ImageAlign = ContentAlignment.TopCenter;
            this.btn_stamp.Location = new Point(156, 4);
            this.btn_stamp.Name = "btn_stamp";
            this.btn_stamp.Size = new Size(74, 53);
            this.btn_stamp.TabIndex = 2;
            this.btn_stamp.Text = "Salva Firma";
            this.btn_stamp.TextAlign = ContentAlignment.BottomCenter;
            this.btn_stamp.UseVisualStyleBackColor = false;
            this.btn_stamp.Click += new EventHandler(this.btn_stamp_Click);
            // 
            // button1
            // 
            this.button1.BackColor = Color.Transparent;
            this.button1.Image = global::PelvaFenViewer.Properties.Resources.signingdocument;
            this.button1.ImageAlign = ContentAlignment.TopCenter;
            this.button1.Location = new Point(4, 5);
            this.button1.Name = "button1";
            this.button1.Size = new Size(74, 53);
            this.button1.TabIndex = 1;
            this.button1.Text = "Carica Firma";
            this.button1.TextAlign = ContentAlignment.BottomCenter;
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // picSign
            // 
            this.picSign.BorderStyle = BorderStyle.FixedSingle;
            this.picSign.Dock = DockStyle.Fill;
            this.picSign.Location = new Point(0, 0);
            this.picSign.Name = "picSign";
            this.picSign.Size = new Size(614, 365);
            this.picSign.SizeMode = PictureBoxSizeMode.Zoom;
            this.picSign.TabIndex = 0;
            this.picSign.TabStop = false;
            this.picSign.Paint += new PaintEventHandler(this.picSign_Paint);
            this.picSign.MouseDown += new MouseEventHandler(this.picSign_MouseDown);
            this.picSign.MouseMove += new MouseEventHandler(this.picSign_MouseMove);
            this.picSign.MouseUp += new MouseEventHandler(this.picSign_MouseUp);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btn_clockwise);
            this.panel2.Controls.Add(this.button1);
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Controls.Add(this.btn_stamp);
            this.panel2.Dock = DockStyle.Right;
            this.panel2.Location = new Point(614, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(234, 365);
            this.panel2.TabIndex = 5;
            // 
            // frmPdfSign
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(848, 365);
            this.Controls.Add(this.picSign);
            this.Controls.Add(this.panel2);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPdfSign";
            this.Text = "Signature";
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.frmPdfSign_FormClosing_1);
            ((ISupportInitialize)(this.picSign)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
