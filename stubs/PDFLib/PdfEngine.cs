// Stand-in for the native PDF engine PDFLib.dll (not served by any registry): the operations
// that PelvaFen's render and print engines call through ElvaTor.PDFLibrary, done with PDFsharp
// (documents, pages, drawing) and PDFium through Docnet.Core (rendering to images).
// Printers are a device stand-in: each folder under the spool root (environment variable
// PDFLIB_PRINTERS, else "printers" beside this assembly) is a printer; a printed job is written
// there as a PDF with a text file of its settings, and bins.txt in the folder lists its trays.
// The licence check stays in force: the stand-in knows no vendor key, so UnlockKey refuses every key.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Docnet.Core;
using Docnet.Core.Models;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace PDFLib
{
    public class PdfEngine
    {
        private class Doc
        {
            public int Id;
            public PdfDocument Pdf;
            public int SelectedPage = 1;
        }

        private class LoadedImage
        {
            public byte[] Data;
            public int Width, Height, HorizontalResolution, VerticalResolution;
        }

        private class Capture
        {
            public byte[] Bytes;
            public int PageNumber;
            public double BoxLeft, BoxTop, BoxWidth, BoxHeight, MediaWidth, MediaHeight;
        }

        private class CustomPrinter
        {
            public string Original;
            public Dictionary<int, int> Settings = new Dictionary<int, int>();
        }

        private class PrintSettings
        {
            public int PageScaling, AutoRotateCenter;
            public string Title;
        }

        private readonly List<Doc> _docs = new List<Doc>();
        private Doc _doc;
        private int _nextDocId = 1;
        private readonly Dictionary<int, LoadedImage> _images = new Dictionary<int, LoadedImage>();
        private LoadedImage _image;
        private readonly List<Capture> _captures = new List<Capture>();
        private readonly Dictionary<string, CustomPrinter> _customPrinters = new Dictionary<string, CustomPrinter>();
        private readonly List<PrintSettings> _printOptions = new List<PrintSettings>();
        private readonly Dictionary<IntPtr, byte[]> _buffers = new Dictionary<IntPtr, byte[]>();
        private readonly Dictionary<IntPtr, int> _bufferFill = new Dictionary<IntPtr, int>();
        private int _units;   // 0 points, 1 millimetres, 2 inches
        private int _origin;  // 0 bottom-left, 1 top-left, 2 top-right, 3 bottom-right
        private IntPtr _stringResult = IntPtr.Zero;
        private int _stringResultLength;
        private IntPtr _bytesResult = IntPtr.Zero;
        private int _bytesResultLength;

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string fileName, int flags);

        /// <summary>
        /// Docnet.Core ships PDFium as pdfium.so beside this assembly, which Mono does not find
        /// from another working folder: it is loaded here by its full path, and Docnet.Core.dll.config
        /// maps "pdfium" to its soname, libpdfium.so, which then resolves to the loaded library.
        /// </summary>
        static PdfEngine()
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix) return;
            string library = Path.Combine(Path.GetDirectoryName(new Uri(typeof(PdfEngine).Assembly.CodeBase).LocalPath), "pdfium.so");
            if (File.Exists(library))
                dlopen(library, 0x102); // RTLD_NOW | RTLD_GLOBAL
        }

        public PdfEngine()
        {
            NewDocument();
        }

        // ---- results handed back as native memory ----

        public IntPtr StringResult(string value)
        {
            if (_stringResult != IntPtr.Zero) Marshal.FreeHGlobal(_stringResult);
            value = value ?? "";
            _stringResult = Marshal.StringToHGlobalUni(value);
            _stringResultLength = value.Length;
            return _stringResult;
        }

        public int StringResultLength()
        {
            return _stringResultLength;
        }

        public IntPtr BytesResult(byte[] value)
        {
            if (_bytesResult != IntPtr.Zero) Marshal.FreeHGlobal(_bytesResult);
            value = value ?? new byte[0];
            _bytesResult = Marshal.AllocHGlobal(Math.Max(1, value.Length));
            Marshal.Copy(value, 0, _bytesResult, value.Length);
            _bytesResultLength = value.Length;
            return _bytesResult;
        }

        public int BytesResultLength()
        {
            return _bytesResultLength;
        }

        public IntPtr CreateBuffer(int length)
        {
            IntPtr buffer = Marshal.AllocHGlobal(Math.Max(1, length));
            _buffers[buffer] = new byte[length];
            _bufferFill[buffer] = 0;
            return buffer;
        }

        public int AddToBuffer(IntPtr buffer, IntPtr source, int length)
        {
            byte[] data;
            if (!_buffers.TryGetValue(buffer, out data) || _bufferFill[buffer] + length > data.Length) return 0;
            Marshal.Copy(source, data, _bufferFill[buffer], length);
            _bufferFill[buffer] += length;
            return 1;
        }

        public int ReleaseBuffer(IntPtr buffer)
        {
            if (!_buffers.Remove(buffer)) return 0;
            _bufferFill.Remove(buffer);
            Marshal.FreeHGlobal(buffer);
            return 1;
        }

        private byte[] BufferBytes(IntPtr buffer)
        {
            byte[] data;
            return _buffers.TryGetValue(buffer, out data) ? data : null;
        }

        // ---- licence and library ----

        public int UnlockKey(string licenseKey)
        {
            return 0;
        }

        public int Unlocked()
        {
            return 0;
        }

        public string LibraryVersion()
        {
            return "PDFLib stand-in on PDFsharp " + typeof(PdfDocument).Assembly.GetName().Version + " and PDFium";
        }

        public string LicenseInfo()
        {
            return "Locked";
        }

        // ---- units and origin ----

        public int SetMeasurementUnits(int units)
        {
            if (units < 0 || units > 2) return 0;
            _units = units;
            return 1;
        }

        public int SetOrigin(int origin)
        {
            if (origin < 0 || origin > 3) return 0;
            _origin = origin;
            return 1;
        }

        private double ToPoints(double value)
        {
            return _units == 1 ? value * 72.0 / 25.4 : _units == 2 ? value * 72.0 : value;
        }

        private double FromPoints(double value)
        {
            return _units == 1 ? value * 25.4 / 72.0 : _units == 2 ? value / 72.0 : value;
        }

        /// <summary>
        /// A box given as left, top, width, height in the current units and origin, as points from
        /// the page's top-left corner (the XGraphics system).
        /// </summary>
        private XRect ToPageRect(PdfPage page, double left, double top, double width, double height)
        {
            double w = ToPoints(width), h = ToPoints(height);
            double x = ToPoints(left), y = ToPoints(top);
            double pageWidth = page.MediaBox.Width, pageHeight = page.MediaBox.Height;
            if (_origin == 2 || _origin == 3) x = pageWidth - x - w;
            if (_origin == 0 || _origin == 3) y = pageHeight - y;
            return new XRect(x, y, w, h);
        }

        // ---- documents ----

        private static PdfDocument Blank()
        {
            PdfDocument pdf = new PdfDocument();
            AddPageOfSize(pdf, 595.28, 841.89);
            return pdf;
        }

        private static PdfPage AddPageOfSize(PdfDocument pdf, double width, double height)
        {
            PdfPage page = pdf.AddPage();
            page.MediaBox = new PdfRectangle(new XPoint(0, 0), new XPoint(width, height));
            return page;
        }

        private int AddDoc(PdfDocument pdf)
        {
            _doc = new Doc { Id = _nextDocId++, Pdf = pdf };
            _docs.Add(_doc);
            return _doc.Id;
        }

        private PdfPage Page
        {
            get { return _doc.Pdf.Pages[_doc.SelectedPage - 1]; }
        }

        /// <summary>
        /// The selected document's bytes. PDFsharp writes a document once, so it is opened again
        /// from what was written.
        /// </summary>
        private byte[] Snapshot(Doc doc)
        {
            MemoryStream ms = new MemoryStream();
            doc.Pdf.Save(ms, false);
            byte[] bytes = ms.ToArray();
            doc.Pdf = PdfReader.Open(new MemoryStream(bytes), PdfDocumentOpenMode.Modify);
            return bytes;
        }

        public int NewDocument()
        {
            return AddDoc(Blank());
        }

        public int LoadFromFile(string fileName, string password)
        {
            try
            {
                return Load(File.ReadAllBytes(fileName), password);
            }
            catch (IOException)
            {
                return 0;
            }
        }

        public int LoadFromString(IntPtr buffer, string password)
        {
            byte[] bytes = BufferBytes(buffer);
            return bytes == null ? 0 : Load(bytes, password);
        }

        /// <returns>1 when the document loaded and is selected, 0 otherwise.</returns>
        private int Load(byte[] bytes, string password)
        {
            try
            {
                PdfDocument pdf = string.IsNullOrEmpty(password)
                    ? PdfReader.Open(new MemoryStream(bytes), PdfDocumentOpenMode.Modify)
                    : PdfReader.Open(new MemoryStream(bytes), password, PdfDocumentOpenMode.Modify);
                AddDoc(pdf);
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Removing the last document leaves a new blank one, so a document is always selected.
        /// </summary>
        public int RemoveDocument(int documentId)
        {
            Doc doc = _docs.FirstOrDefault(d => d.Id == documentId);
            if (doc == null) return 0;
            _docs.Remove(doc);
            if (_docs.Count == 0)
                NewDocument();
            else if (_doc == doc)
                _doc = _docs[_docs.Count - 1];
            return 1;
        }

        public int SelectedDocument()
        {
            return _doc.Id;
        }

        public IntPtr SaveToString()
        {
            return BytesResult(Snapshot(_doc));
        }

        public int SaveToFile(string fileName)
        {
            try
            {
                File.WriteAllBytes(fileName, Snapshot(_doc));
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        // ---- pages ----

        public int PageCount()
        {
            return _doc.Pdf.PageCount;
        }

        public int SelectPage(int pageNumber)
        {
            if (pageNumber < 1 || pageNumber > _doc.Pdf.PageCount) return 0;
            _doc.SelectedPage = pageNumber;
            return 1;
        }

        public int SelectedPage()
        {
            return _doc.SelectedPage;
        }

        /// <summary>
        /// Appends a page of the selected page's size and selects it; returns its number.
        /// </summary>
        public int NewPage()
        {
            PdfPage current = Page;
            AddPageOfSize(_doc.Pdf, current.MediaBox.Width, current.MediaBox.Height);
            _doc.SelectedPage = _doc.Pdf.PageCount;
            return _doc.SelectedPage;
        }

        /// <summary>
        /// A document keeps at least one page; returns the pages left.
        /// </summary>
        public int DeletePages(int startPage, int pageCount)
        {
            if (startPage < 1 || pageCount < 1 || startPage + pageCount - 1 > _doc.Pdf.PageCount || pageCount >= _doc.Pdf.PageCount) return 0;
            for (int i = 0; i < pageCount; i++)
                _doc.Pdf.Pages.RemoveAt(startPage - 1);
            _doc.SelectedPage = Math.Min(_doc.SelectedPage, _doc.Pdf.PageCount);
            return _doc.Pdf.PageCount;
        }

        /// <summary>
        /// Moves the selected page to newPosition; it stays selected.
        /// </summary>
        public int MovePage(int newPosition)
        {
            if (newPosition < 1 || newPosition > _doc.Pdf.PageCount) return 0;
            _doc.Pdf.Pages.MovePage(_doc.SelectedPage - 1, newPosition - 1);
            _doc.SelectedPage = newPosition;
            return 1;
        }

        /// <summary>
        /// Appends pages of another document, given as "1,3-5", to the selected document.
        /// </summary>
        public int CopyPageRanges(int documentId, string rangeList)
        {
            Doc source = _docs.FirstOrDefault(d => d.Id == documentId);
            if (source == null) return 0;
            List<int> pages = new List<int>();
            foreach (string part in (rangeList ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] ends = part.Split('-');
                int first, last;
                if (ends.Length > 2 || !int.TryParse(ends[0].Trim(), out first)) return 0;
                if (ends.Length == 1) last = first;
                else if (!int.TryParse(ends[1].Trim(), out last)) return 0;
                if (first < 1 || last > source.Pdf.PageCount || first > last) return 0;
                for (int p = first; p <= last; p++) pages.Add(p);
            }
            if (pages.Count == 0) return 0;
            PdfDocument import = PdfReader.Open(new MemoryStream(Snapshot(source)), PdfDocumentOpenMode.Import);
            foreach (int p in pages)
                _doc.Pdf.AddPage(import.Pages[p - 1]);
            return 1;
        }

        public double PageWidth()
        {
            return FromPoints(Page.MediaBox.Width);
        }

        public double PageHeight()
        {
            return FromPoints(Page.MediaBox.Height);
        }

        public int SetPageDimensions(double width, double height)
        {
            if (width <= 0 || height <= 0) return 0;
            Page.MediaBox = new PdfRectangle(new XPoint(0, 0), new XPoint(ToPoints(width), ToPoints(height)));
            return 1;
        }

        private static readonly Dictionary<string, double[]> PaperSizesMm = new Dictionary<string, double[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "A3", new[] { 297.0, 420.0 } },
            { "A4", new[] { 210.0, 297.0 } },
            { "A5", new[] { 148.0, 210.0 } },
            { "Letter", new[] { 215.9, 279.4 } },
            { "Legal", new[] { 215.9, 355.6 } },
        };

        public int SetPageSize(string paperName)
        {
            double[] mm;
            if (paperName == null || !PaperSizesMm.TryGetValue(paperName, out mm)) return 0;
            Page.MediaBox = new PdfRectangle(new XPoint(0, 0), new XPoint(mm[0] * 72.0 / 25.4, mm[1] * 72.0 / 25.4));
            return 1;
        }

        /// <summary>
        /// Box types: 1 media, 2 crop, 3 bleed, 4 trim, 5 art.
        /// </summary>
        public int SetPageBox(int boxType, double left, double top, double width, double height)
        {
            PdfPage page = Page;
            XRect r = ToPageRect(page, left, top, width, height);
            double pageTop = page.MediaBox.Y2;
            PdfRectangle box = new PdfRectangle(new XPoint(page.MediaBox.X1 + r.X, pageTop - r.Y - r.Height), new XPoint(page.MediaBox.X1 + r.X + r.Width, pageTop - r.Y));
            switch (boxType)
            {
                case 1: page.MediaBox = box; break;
                case 2: page.CropBox = box; break;
                case 3: page.BleedBox = box; break;
                case 4: page.TrimBox = box; break;
                case 5: page.ArtBox = box; break;
                default: return 0;
            }
            return 1;
        }

        public int PageRotation()
        {
            return Page.Rotate;
        }

        public int RotatePage(int rotation)
        {
            if (rotation % 90 != 0) return 0;
            Page.Rotate = ((rotation % 360) + 360) % 360;
            return 1;
        }

        /// <summary>
        /// Turns the selected page's rotation into its content: the page is redrawn upright with
        /// rotation 0 and its media box at 0,0.
        /// </summary>
        public int NormalizePage(int options)
        {
            PdfPage page = Page;
            int rotation = page.Rotate;
            if (rotation == 0 && page.MediaBox.X1 == 0 && page.MediaBox.Y1 == 0) return 1;
            int number = _doc.SelectedPage;
            double width = page.MediaBox.Width, height = page.MediaBox.Height;
            bool turned = rotation == 90 || rotation == 270;
            page.Rotate = 0;
            Capture capture = CaptureOf(number);
            PdfPage upright = AddPageOfSize(_doc.Pdf, turned ? height : width, turned ? width : height);
            using (XGraphics g = XGraphics.FromPdfPage(upright))
            using (XPdfForm form = XPdfForm.FromStream(new MemoryStream(capture.Bytes)))
            {
                form.PageNumber = number;
                g.TranslateTransform(upright.MediaBox.Width / 2, upright.MediaBox.Height / 2);
                g.RotateTransform(rotation);
                g.DrawImage(form, -width / 2, -height / 2, width, height);
            }
            _doc.Pdf.Pages.RemoveAt(number - 1);
            _doc.Pdf.Pages.MovePage(_doc.Pdf.PageCount - 1, number - 1);
            _doc.SelectedPage = number;
            return 1;
        }

        // ---- captured pages ----

        private Capture CaptureOf(int pageNumber)
        {
            PdfPage page = _doc.Pdf.Pages[pageNumber - 1];
            PdfRectangle media = page.MediaBox;
            PdfRectangle box = page.CropBox.IsZero ? media : page.CropBox;
            Capture capture = new Capture
            {
                PageNumber = pageNumber,
                BoxLeft = box.X1 - media.X1,
                BoxTop = media.Y2 - box.Y2,
                BoxWidth = box.Width,
                BoxHeight = box.Height,
                MediaWidth = media.Width,
                MediaHeight = media.Height,
            };
            capture.Bytes = Snapshot(_doc);
            return capture;
        }

        public int CapturePage(int page)
        {
            return CapturePageEx(page, 0);
        }

        /// <summary>
        /// Keeps the page's visible box (its crop box if set) for DrawCapturedPage. Unless option 1
        /// is given the page leaves the document, which must then keep another page.
        /// </summary>
        public int CapturePageEx(int page, int options)
        {
            if (page < 1 || page > _doc.Pdf.PageCount) return 0;
            bool keep = (options & 1) == 1;
            if (!keep && _doc.Pdf.PageCount == 1) return 0;
            _captures.Add(CaptureOf(page));
            if (!keep)
            {
                _doc.Pdf.Pages.RemoveAt(page - 1);
                if (_doc.SelectedPage > page || _doc.SelectedPage > _doc.Pdf.PageCount) _doc.SelectedPage--;
            }
            return _captures.Count;
        }

        /// <summary>
        /// Draws a captured page into the box left, top, width, height of the selected page.
        /// </summary>
        public int DrawCapturedPage(int captureId, double left, double top, double width, double height)
        {
            if (captureId < 1 || captureId > _captures.Count) return 0;
            Capture capture = _captures[captureId - 1];
            PdfPage page = Page;
            XRect target = ToPageRect(page, left, top, width, height);
            double sx = target.Width / capture.BoxWidth, sy = target.Height / capture.BoxHeight;
            using (XGraphics g = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Append))
            using (XPdfForm form = XPdfForm.FromStream(new MemoryStream(capture.Bytes)))
            {
                form.PageNumber = capture.PageNumber;
                g.IntersectClip(target);
                g.DrawImage(form, new XRect(target.X - capture.BoxLeft * sx, target.Y - capture.BoxTop * sy, capture.MediaWidth * sx, capture.MediaHeight * sy));
            }
            return 1;
        }

        // ---- images ----

        public int AddImageFromString(IntPtr buffer, int options)
        {
            byte[] data = BufferBytes(buffer);
            if (data == null) return 0;
            try
            {
                using (Image image = Image.FromStream(new MemoryStream(data)))
                {
                    bool realDpi = (image.Flags & (int)ImageFlags.HasRealDpi) != 0;
                    bool direct = image.RawFormat.Equals(ImageFormat.Jpeg) || image.RawFormat.Equals(ImageFormat.Png);
                    if (!direct)
                    {
                        MemoryStream png = new MemoryStream();
                        image.Save(png, ImageFormat.Png);
                        data = png.ToArray();
                    }
                    LoadedImage loaded = new LoadedImage
                    {
                        Data = data,
                        Width = image.Width,
                        Height = image.Height,
                        HorizontalResolution = realDpi ? (int)Math.Round(image.HorizontalResolution) : 0,
                        VerticalResolution = realDpi ? (int)Math.Round(image.VerticalResolution) : 0,
                    };
                    int id = _images.Count + 1;
                    _images.Add(id, loaded);
                    _image = loaded;
                    return id;
                }
            }
            catch (ArgumentException)
            {
                return 0;
            }
        }

        public int SelectImage(int imageId)
        {
            LoadedImage image;
            if (!_images.TryGetValue(imageId, out image)) return 0;
            _image = image;
            return 1;
        }

        public int ImageWidth() { return _image == null ? 0 : _image.Width; }
        public int ImageHeight() { return _image == null ? 0 : _image.Height; }
        public int ImageHorizontalResolution() { return _image == null ? 0 : _image.HorizontalResolution; }
        public int ImageVerticalResolution() { return _image == null ? 0 : _image.VerticalResolution; }

        public int DrawImage(double left, double top, double width, double height)
        {
            if (_image == null) return 0;
            PdfPage page = Page;
            XRect target = ToPageRect(page, left, top, width, height);
            using (XGraphics g = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Append))
            using (XImage image = XImage.FromStream(new MemoryStream(_image.Data)))
            {
                g.DrawImage(image, target);
            }
            return 1;
        }

        // ---- rendering ----

        /// <summary>
        /// The page as a bitmap on white, scale 1 being 72 pixels per inch.
        /// </summary>
        private Bitmap RenderPage(byte[] pdf, int page, double scale)
        {
            using (var reader = DocLib.Instance.GetDocReader(pdf, new PageDimensions(scale)))
            using (var pageReader = reader.GetPageReader(page - 1))
            {
                int width = pageReader.GetPageWidth(), height = pageReader.GetPageHeight();
                byte[] bgra = pageReader.GetImage();
                Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                for (int y = 0; y < height; y++)
                    Marshal.Copy(bgra, y * width * 4, data.Scan0 + y * data.Stride, width * 4);
                bitmap.UnlockBits(data);
                Bitmap onWhite = new Bitmap(width, height, PixelFormat.Format24bppRgb);
                using (Graphics g = Graphics.FromImage(onWhite))
                {
                    g.Clear(Color.White);
                    g.DrawImageUnscaled(bitmap, 0, 0);
                }
                bitmap.Dispose();
                return onWhite;
            }
        }

        /// <summary>
        /// Formats by number: 0 BMP, 1 JPEG, 5 PNG, 6 GIF, 7 TIFF; the vector and other formats
        /// give no bytes.
        /// </summary>
        public IntPtr RenderPageToString(double dpi, int page, int options)
        {
            ImageFormat[] formats = { ImageFormat.Bmp, ImageFormat.Jpeg, null, null, null, ImageFormat.Png, ImageFormat.Gif, ImageFormat.Tiff };
            ImageFormat format = options >= 0 && options < formats.Length ? formats[options] : null;
            if (format == null || page < 1 || page > _doc.Pdf.PageCount || dpi <= 0) return BytesResult(new byte[0]);
            using (Bitmap bitmap = RenderPage(Snapshot(_doc), page, dpi / 72.0))
            {
                MemoryStream ms = new MemoryStream();
                bitmap.Save(ms, format);
                return BytesResult(ms.ToArray());
            }
        }

        private static readonly Dictionary<int, double[]> DevModePapersMm = new Dictionary<int, double[]>
        {
            { 1, new[] { 215.9, 279.4 } },
            { 5, new[] { 215.9, 355.6 } },
            { 8, new[] { 297.0, 420.0 } },
            { 9, new[] { 210.0, 297.0 } },
            { 11, new[] { 148.0, 210.0 } },
        };

        /// <summary>
        /// The page as it prints on the printer's paper (setting 1 paper size, 11 orientation),
        /// as a BMP whose longer side is maxDimension pixels. Page scaling: 0 none, 1 fit,
        /// 2 shrink large pages.
        /// </summary>
        public IntPtr GetPrintPreviewBitmapToString(string printerName, int previewPage, int printOptions, int maxDimension, int previewOptions)
        {
            if (previewPage < 1 || previewPage > _doc.Pdf.PageCount || maxDimension < 1) return BytesResult(new byte[0]);
            CustomPrinter custom;
            _customPrinters.TryGetValue(printerName ?? "", out custom);
            int paperCode = 9, orientation = 1, setting;
            if (custom != null && custom.Settings.TryGetValue(1, out setting) && DevModePapersMm.ContainsKey(setting)) paperCode = setting;
            if (custom != null && custom.Settings.TryGetValue(11, out setting)) orientation = setting;
            double paperWidth = DevModePapersMm[paperCode][0] * 72.0 / 25.4, paperHeight = DevModePapersMm[paperCode][1] * 72.0 / 25.4;
            if (orientation == 2) { double t = paperWidth; paperWidth = paperHeight; paperHeight = t; }
            int width = paperWidth >= paperHeight ? maxDimension : (int)Math.Round(maxDimension * paperWidth / paperHeight);
            int height = paperWidth >= paperHeight ? (int)Math.Round(maxDimension * paperHeight / paperWidth) : maxDimension;
            double pixelsPerPoint = width / paperWidth;
            PdfPage page = _doc.Pdf.Pages[previewPage - 1];
            double fit = Math.Min(width / page.MediaBox.Width, height / page.MediaBox.Height);
            int scaling = printOptions >= 1 && printOptions <= _printOptions.Count ? _printOptions[printOptions - 1].PageScaling : 1;
            double scale = scaling == 0 ? pixelsPerPoint : scaling == 2 ? Math.Min(fit, pixelsPerPoint) : fit;
            using (Bitmap rendered = RenderPage(Snapshot(_doc), previewPage, scale))
            using (Bitmap paper = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(paper))
                {
                    g.Clear(Color.White);
                    g.DrawImageUnscaled(rendered, (width - rendered.Width) / 2, (height - rendered.Height) / 2);
                }
                MemoryStream ms = new MemoryStream();
                paper.Save(ms, ImageFormat.Bmp);
                return BytesResult(ms.ToArray());
            }
        }

        // ---- printers (device stand-in: folders under the spool root) ----

        private static string SpoolRoot
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("PDFLIB_PRINTERS");
                return string.IsNullOrEmpty(root) ? Path.Combine(Path.GetDirectoryName(typeof(PdfEngine).Assembly.Location), "printers") : root;
            }
        }

        private static List<string> Printers()
        {
            if (!Directory.Exists(SpoolRoot)) return new List<string>();
            return Directory.GetDirectories(SpoolRoot).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToList();
        }

        public string GetPrinterNames()
        {
            return string.Join(",", Printers());
        }

        public string GetDefaultPrinterName()
        {
            return Printers().FirstOrDefault() ?? "";
        }

        /// <summary>
        /// The printer's trays, one "number,name" a line, from bins.txt in its folder.
        /// </summary>
        public string GetPrinterBins(string printerName)
        {
            if (!Printers().Contains(printerName)) return "";
            string bins = Path.Combine(SpoolRoot, printerName, "bins.txt");
            return File.Exists(bins) ? string.Join("\r\n", File.ReadAllLines(bins)) : "";
        }

        public string NewCustomPrinter(string originalPrinterName)
        {
            string name = "CustomPrinter" + (_customPrinters.Count + 1);
            _customPrinters.Add(name, new CustomPrinter { Original = originalPrinterName });
            return name;
        }

        public int SetupCustomPrinter(string customPrinterName, int setting, int newValue)
        {
            CustomPrinter custom;
            if (customPrinterName == null || !_customPrinters.TryGetValue(customPrinterName, out custom)) return 0;
            custom.Settings[setting] = newValue;
            return 1;
        }

        public int PrintOptions(int pageScaling, int autoRotateCenter, string title)
        {
            _printOptions.Add(new PrintSettings { PageScaling = pageScaling, AutoRotateCenter = autoRotateCenter, Title = title });
            return _printOptions.Count;
        }

        /// <summary>
        /// Prints pages startPage to endPage of the selected document: the job lands in the
        /// printer's folder as NNN.pdf with NNN.txt holding its title and settings.
        /// </summary>
        public int PrintDocument(string printerName, int startPage, int endPage, int options)
        {
            CustomPrinter custom;
            Dictionary<int, int> settings = new Dictionary<int, int>();
            if (printerName != null && _customPrinters.TryGetValue(printerName, out custom))
            {
                printerName = custom.Original;
                settings = custom.Settings;
            }
            if (printerName == null || !Printers().Contains(printerName)) return 0;
            if (startPage < 1 || endPage > _doc.Pdf.PageCount || startPage > endPage) return 0;
            PrintSettings print = options >= 1 && options <= _printOptions.Count ? _printOptions[options - 1] : new PrintSettings { PageScaling = 1, Title = "" };
            PdfDocument import = PdfReader.Open(new MemoryStream(Snapshot(_doc)), PdfDocumentOpenMode.Import);
            PdfDocument job = new PdfDocument();
            for (int p = startPage; p <= endPage; p++)
                job.AddPage(import.Pages[p - 1]);
            string folder = Path.Combine(SpoolRoot, printerName);
            string name = (Directory.GetFiles(folder, "*.pdf").Length + 1).ToString("000");
            job.Save(Path.Combine(folder, name + ".pdf"));
            File.WriteAllLines(Path.Combine(folder, name + ".txt"), new[]
            {
                "title=" + print.Title,
                "pages=" + startPage + "-" + endPage,
                "scaling=" + print.PageScaling,
            }.Concat(settings.OrderBy(s => s.Key).Select(s => "setting" + s.Key + "=" + s.Value)));
            return 1;
        }
    }
}
