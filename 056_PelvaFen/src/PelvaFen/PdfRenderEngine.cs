using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using ElvaTor;
using MilleText;


namespace PelvaFen
{
    #region classe PdfRenderEngine
    /// <summary>
    /// Holds one library instance, whose document state is shared by all methods, so an instance
    /// should not be used from several threads at once.
    /// </summary>
    public class PdfRenderEngine : IDisposable
    {
        #region VARIABILI PRIVATE
        private PDFLibrary _pdfLib;
        private String _licenseInfo;
        private String _PdfLibVersion;
        private byte[] _pdfSource;
        private int _startPage;
		private int _endPage;
        #endregion
        #region PROPRIETà PUBBLICHE
        public int StartPage
		{
			get { return _startPage; }
		}
		
		
		public int EndPage
		{
			get { return _endPage;}
		}
        /// <summary>
        /// Recupera il PDF sorgente in memoria
        /// </summary>
        public byte[] PdfSource
        {
            get { return this._pdfSource; }
        }
        #endregion

        /// <summary>
        /// Costruttore
        /// </summary>
        public PdfRenderEngine()
        {
            _licenseInfo = string.Empty;
            _PdfLibVersion = string.Empty;

            _pdfLib= new PDFLibrary("PDFLib.dll");
            
            Init();
        }


        /// <summary>
        /// Inizializza l'oggetto
        /// </summary>
        public void Init()
        {
            //carico la libreria
            if (_pdfLib.LibraryLoaded())
            {
                //checks the license key
                _pdfLib.UnlockKey("YOUR-PDFLIB-LICENSE-KEY");


                // An unlock result of 0 means the key was rejected; the constructor then throws,
                // so no instance exists without an unlocked library.
                if (_pdfLib.Unlocked() == 0)
                {
                    throw new PdfRenderEngineException(PdfRenderEngineErrorCode.ERR_UNLOCK_LIB, "Is not possible unlock PDFLIB.DLL");
                }

                _PdfLibVersion = _pdfLib.LibraryVersion();
                _licenseInfo = _pdfLib.LicenseInfo();
            }
            else
            {
                throw new PdfRenderEngineException(PdfRenderEngineErrorCode.ERR_LOCATE_LIB, "can't locate PDFLIB.DLL");
            }

        }

        #region PUBLIC METHODS
        /// <summary>
        /// Dispose Method
        /// </summary>
        public void Dispose()
        {
            DisposedLIB();
        }

        /// <summary>
        /// Dispose required objects
        /// </summary>
        private void DisposedLIB()
        {
            try
            {
                // The library reference is dropped only when it reports being unlocked; Unlocked
                // is called on the object, so a second Dispose after it has been cleared raises an
                // exception here, rewrapped as ERR_DISPOSE_LIB.
                if (_pdfLib.Unlocked() == 1)
                {
                    _pdfLib = null;
                }
            }
            catch (Exception ex)
            {
                throw new PdfRenderEngineException(PdfRenderEngineErrorCode.ERR_DISPOSE_LIB, ex.Message);
            }
        }


        /// <summary>
        /// Metodo per il rendering del file PDF (DPI mode)
        /// </summary>
        /// <param name="fileName">file to render</param>
        /// <param name="password">pdf cyript. password</param>
        /// <param name="DpiRes">dpi for rendering</param>
        /// <param name="imageFormat">pdf render image format</param>
        /// <param name="Page">page index</param>
        /// <returns>Return the image [Bitmap]</returns>
        public Image Render(String fileName, String password, int DpiRes, PdfRenderImageFormat imageFormat, int Page)
        {
            Image _retimg = null;

            // When the library is not unlocked nothing is rendered and null is returned without an
            // exception, unlike ConvertImgToPdf and AddMargin, which throw.
            if (_pdfLib.Unlocked() == 1)
            {
                try
                {
                    int handler = -1;

                    handler = _pdfLib.LoadFromFile(fileName, password);

                    // Only a handle of exactly 1 is accepted here, so any other nonzero handle
                    // from LoadFromFile is treated as a load failure. The file is re-serialized to
                    // bytes and the document removed before delegating, so the byte[] overload
                    // loads its own copy.
                    if (handler == 1)
                    {
                        byte[] source = _pdfLib.SaveToString();
                        _pdfLib.RemoveDocument(handler);

                        _retimg = Render(source, password, DpiRes, imageFormat, Page);
                    }
                    else
                    {
                        throw new PdfRenderEngineException(PdfRenderEngineErrorCode.ERR_LOADING_FILE, "handler returns: " + fileName);
                    }
                }
                catch (Exception ex)
                {
                    throw new PdfRenderEngineException(PdfRenderEngineErrorCode.ERR_GENERIC, ex.Message);
                }
            }

            return _retimg;

        }


        /// <summary>
        /// Metodo per il rendering del file PDF  (PAPERSIZE mode)
        /// </summary>
        /// <param name="fileName">file to render</param>
        /// <param name="password">pdf cyript. password</param>
        /// <param name="maxDimension">primary max dimension of the bmp in pixel</param>
        /// <param name="paper_size">criteria to use paper_size or maxdimension</param>
        /// <param name="orientaton">paper orientation</param>
        /// <param name="Page">page index</param>
        /// <returns>Return the image [Bitmap]</returns>
        public Image Render(String fileName, String password, int maxDimension, PaperSize paper_size, PageOrientation orientaton, int Page)
        {
            Image _retimg = null;

            if (_pdfLib.Unlocked() == 1)
            {
                try
                {
                    int handler = -1;

                    handler = _pdfLib.LoadFromFile(fileName, password);

                    // Only a handle of exactly 1 is accepted; the file is turned into bytes and
                    // its document removed before the byte[] overload loads it again.
                    if (handler == 1)
                    {
                        byte[] source = _pdfLib.SaveToString();
                        _pdfLib.RemoveDocument(handler);

                        _retimg = Render(source, password, maxDimension, paper_size, orientaton, Page);
                    }
                    else
                    {
                        throw new PdfRenderEngineException(PdfRenderEngineErrorCode.ERR_LOADING_FILE, "handler returns: " + fileName);
                    }
                }
                catch (Exception ex)
                {
                    throw new PdfRenderEngineException(PdfRenderEngineErrorCode.ERR_GENERIC, ex.Message);
                }
            }

            return _retimg;
        }


        /// <summary>
        /// Metodo per il rendering del pdf in memoria  (PAPERSIZE mode)
        /// </summary>
        /// <param name="source">file to render</param>
        /// <param name="password">pdf cyript. password</param>
        /// <param name="maxDimension">primary max dimension of the bmp in pixel</param>
        /// <param name="paper_size">can be left null if maxdimension is used</param>
        /// <param name="orientaton">paper orientation</param>
        /// <param name="Page">page index</param>
        /// <returns>Return the image [Bitmap]</returns>
        public Image Render(byte[] source, String password, int maxDimension, PaperSize paper_size, PageOrientation orientaton, int Page)
        {
            // valore fisso
            maxDimension = 2000;

            this._pdfSource = source; //memorizzo il sorgente

            Image _retimg = null;


            if (_pdfLib.Unlocked() == 1)
            {
                try
                {
                    const int Document_Print_Mode = 0;//indico il metodo di stampa da usare (FileName)

                    int _index = _pdfLib.LoadFromString(source, password);

                    if (_index == 0)
                    {
                        throw new PdfRenderEngineException(PdfRenderEngineErrorCode.ERR_LOADING_STREAM, "handler returns 'invalid'");
                    }

                    // StartPage and EndPage are refreshed on every byte[] render, so they describe
                    // the last document rendered, not a fixed one.
                    _startPage = 1;
					_endPage = _pdfLib.PageCount();
					
                    const int idx_opt = 0;//numero di opzioni di stampa
                    string options = String.Empty;
                    
                    // The preview is laid out through a custom printer based on the machine's
                    // default printer, so the result depends on a printer being installed.
                    var key = _pdfLib.NewCustomPrinter(_pdfLib.GetDefaultPrinterName());

                    // imposto il formato carta: PAPERSIZE mode
                    _pdfLib.SetupCustomPrinter(key, 1, (int)paper_size);
                    
                    // ORIENTATION (landscape or portrait)
                    _pdfLib.SetupCustomPrinter(key, 11, (int)orientaton);

                    // Zero options and print mode 0 are requested with an empty options string.
                    int options_key = _pdfLib.PrintOptions(idx_opt,Document_Print_Mode,options);


                    // The preview bytes are wrapped in a MemoryStream that is not disposed;
                    // Image.FromStream needs the stream to stay readable for the life of the
                    // returned image.
                    _retimg = Image.FromStream(new MemoryStream(_pdfLib.GetPrintPreviewBitmapToString(key, Page, options_key, maxDimension,0)));
                    
                    // RemoveDocument runs only on success; if rendering throws, the loaded
                    // document stays in the library.
                    _pdfLib.RemoveDocument(_index);

                }
                catch (Exception ex)
                {
                    throw new PdfRenderEngineException(PdfRenderEngineErrorCode.ERR_GENERIC, ex.Message);
                }

            }

            return _retimg;
        }


        /// <summary>
        /// Metodo per il rendering del pdf in memoria (DPI mode)
        /// </summary>
        /// <param name="source">file to redenr</param>
        /// <param name="password">pdf cyript. password</param>
        /// <param name="DpiRes">dpi for rendering</param>
        /// <param name="imageFormat">pdf render image format</param>
        public Image Render(byte[] source, String password, int DpiRes, PdfRenderImageFormat imageFormat, int Page)
        {
            this._pdfSource = source; //memorizzo il sorgente

            Image _retimg = null;


            if (_pdfLib.Unlocked() == 1)
            {
                try
                {
                    int _index = _pdfLib.LoadFromString(source, password);

                    if (_index == 0)
                    {
                        throw new PdfRenderEngineException(PdfRenderEngineErrorCode.ERR_LOADING_STREAM, "handler returns 'invalid'");
                    }

                    //SELEZIONE PAGINA, deve esserci, non erogata al chiamante
                    _startPage = 1;                
                    _endPage = _pdfLib.PageCount();                    

                    // The page is rendered at DpiRes into the byte format given by imageFormat,
                    // then decoded by System.Drawing.
                    _retimg = Image.FromStream(new MemoryStream(_pdfLib.RenderPageToString(DpiRes, Page, (int)imageFormat)));
                    
                    _pdfLib.RemoveDocument(_index);

                }
                catch (Exception ex)
                {
                    throw new PdfRenderEngineException(PdfRenderEngineErrorCode.ERR_GENERIC, ex.Message);
                }
            }

            return _retimg;
        }



        /// <summary>
        /// Metodo per il rendering del pdf in memoria (DPI mode) con rotation
        /// </summary>
        /// <param name="source">source pdf</param>
        /// <param name="password"></param>
        /// <param name="DpiRes">dpi resolution</param>
        /// <param name="imageFormat">output format</param>
        /// <param name="Page">page</param>
        /// <param name="rotation">rotation value</param>
        /// <returns>retun the image(bitmap)</returns>
        public Image Render(byte[] source, String password, int DpiRes, PdfRenderImageFormat imageFormat, int Page, int rotation)
        {
            this._pdfSource = source; //memorizzo il sorgente

            Image _retimg = null;


            if (_pdfLib.Unlocked() == 1)
            {
                try
                {
                    int _index = _pdfLib.LoadFromString(source, password);

                    if (_index == 0)
                    {
                        throw new PdfRenderEngineException(PdfRenderEngineErrorCode.ERR_LOADING_STREAM, "handler returns 'invalid'");
                    }

                    //SELEZIONE PAGINA, deve esserci, non erogata al chiamante
                    _startPage = 1;
                    _endPage = _pdfLib.PageCount();

                    // roteo le pagine ove occoresse
                    if (_pdfLib.PageRotation() != rotation)
                    {
                        _pdfLib.SelectPage(Page);
                        // The rotation is applied only to the loaded copy in the library; the
                        // caller's source bytes are not changed.
                        _pdfLib.RotatePage(rotation);
                    }

                    _retimg = Image.FromStream(new MemoryStream(_pdfLib.RenderPageToString(DpiRes, Page, (int)imageFormat)));
                    
                    _pdfLib.RemoveDocument(_index);

                }
                catch (Exception ex)
                {
                    throw new PdfRenderEngineException(PdfRenderEngineErrorCode.ERR_GENERIC, ex.Message);
                }
            }

            return _retimg;
        }



        public void SaveToFile(byte[] source, string password, string path)
        {
            if (_pdfLib.Unlocked() == 1)
            {
                try
                {
                    int _index = _pdfLib.LoadFromString(source, password);

                    if (_index == 0)
                    {
                        throw new PdfRenderEngineException(PdfRenderEngineErrorCode.ERR_LOADING_STREAM, "handler returns 'invalid'");
                    }

                    // The document is written to path after loading, so a load failure never
                    // creates or overwrites the file.
                    _pdfLib.SaveToFile(path);

                    _pdfLib.RemoveDocument(_index);
                }
                catch (Exception ex)
                {
                    throw new PdfRenderEngineException(PdfRenderEngineErrorCode.ERR_GENERIC, ex.Message);
                }
            }
        }


        /// <summary>
        /// Create PDF with image(bitmap) as background for each page
        /// </summary>
        /// <param name="source">source pdf</param>
        /// <returns>the file in pdfdocument with 300 dpi resolution for images</returns>
        public byte[] ConvertImgToPdf(byte[] source)
        {
            int imgHandle, horzRes, vertRes;
            double _width, _height;
            byte[] _pdfSource;

            if (_pdfLib.Unlocked() == 1)
            {
                try
                {
                    int docId = _pdfLib.NewDocument();

                    //prendo il sorgente e lo imposto come immagine, ritorna un handler
                    imgHandle = _pdfLib.AddImageFromString(source, 0);

                    _pdfLib.SelectImage(imgHandle);

                    // A resolution of 0 means the image carries no DPI, so 72 is assumed, making
                    // one pixel one point.
                    horzRes = _pdfLib.ImageHorizontalResolution(); //500 or 0
                    vertRes = _pdfLib.ImageVerticalResolution(); // 500 or 0

                    if (horzRes == 0)
                        horzRes = 72;

                    if (vertRes == 0)
                        vertRes = 72;

                    // Pixels are converted to PDF points (1/72 inch). For example, a
                    // 2480-pixel-wide image at 300 DPI gives 2480 / 300 * 72 = 595.2 points, an A4
                    // width.
                    _width = ( (double)_pdfLib.ImageWidth() / (double)horzRes) * (double)72.0; //rendo expl che è double
                    _height = ((double)_pdfLib.ImageHeight() / (double)vertRes) * (double)72.0; //rendo expl che è double

                    //cambio pagina e imposto le dimenziono con lo stesso rap. di aspetto dell'immagine
                    _pdfLib.SetPageDimensions(_width, _height);
                    // Origin mode 1 lets DrawImage at (0, 0) with the full width and height fill
                    // the page exactly.
                    _pdfLib.SetOrigin(1);

                    _pdfLib.DrawImage(0.0, 0.0, _width, _height);

                    // The PDF saved here is the new document created for this image; it is
                    // removed once saved.
                    _pdfSource = _pdfLib.SaveToString();
                    _pdfLib.RemoveDocument(docId);

                }
                catch (Exception ex)
                {
                    throw new PdfRenderEngineException(PdfRenderEngineErrorCode.ERR_GENERIC, ex.Message);
                }
            }
            else
            {
                throw new PdfRenderEngineException(PdfRenderEngineErrorCode.ERR_UNLOCK_LIB, "Is not possible unlock PDFLIB.DLL");
            }

            return _pdfSource;
        }


        /// <summary>
        /// Trasforma le immagini in PDF
        /// </summary>
        /// <param name="sources">elenco delle immagini da serializzare</param>
        /// <returns>un PDF multipagina dove ogni pagina un'immagine</returns>
        public byte[] ConvertImgToPdf(List<byte[]> sources)
        {
            int imgHandle, horzRes, vertRes;
            double _width, _height;
            byte[] _pdfSource;

            bool checkFirst;

            if (_pdfLib.Unlocked() == 1)
            {
                try
                {
                    int docId = _pdfLib.NewDocument();

                    // The first image uses the new document's page; each later image first adds a
                    // new page, so n images give n pages. An empty list saves the blank document.
                    checkFirst = true;

                    foreach (var source in sources)
                    {
                        if (checkFirst)
                        {
                            checkFirst = false;
                        }
                        else
                        {
                            _pdfLib.NewPage();
                        }

                        //prendo il sorgente e lo imposto come immagine, ritorna un handler
                        imgHandle = _pdfLib.AddImageFromString(source, 0);

                        _pdfLib.SelectImage(imgHandle);

                        horzRes = _pdfLib.ImageHorizontalResolution(); //500 or 0
                        vertRes = _pdfLib.ImageVerticalResolution(); // 500 or 0

                        if (horzRes == 0)
                            horzRes = 72;

                        if (vertRes == 0)
                            vertRes = 72;

                        _width = ((double)_pdfLib.ImageWidth() / (double)horzRes) * (double)72.0; //rendo expl che è double
                        _height = ((double)_pdfLib.ImageHeight() / (double)vertRes) * (double)72.0; //rendo expl che è double

                        //cambio pagina e imposto le dimenziono con lo stesso rap. di aspetto dell'immagine
                        _pdfLib.SetPageDimensions(_width, _height);
                        _pdfLib.SetOrigin(1);

                        _pdfLib.DrawImage(0.0, 0.0, _width, _height);
                    }

                    _pdfSource = _pdfLib.SaveToString();
                    _pdfLib.RemoveDocument(docId);

                }
                catch (Exception ex)
                {
                    throw new PdfRenderEngineException(PdfRenderEngineErrorCode.ERR_GENERIC, ex.Message);
                }
            }
            else
            {
                throw new PdfRenderEngineException(PdfRenderEngineErrorCode.ERR_UNLOCK_LIB, "Is not possible unlock PDFLIB.DLL");
            }

            return _pdfSource;
        }


        /// <summary>
        /// Add margin to a PDF
        /// </summary>
        /// <param name="source">source pdf</param>
        /// <param name="password">password</param>
        /// <param name="marginX">margin to apply from left</param>
        /// <param name="marginY">margin to apply from top</param>
        /// <returns>return pdf with margins where set</returns>
        public byte[] AddMargin(byte[] source, string password, int marginX, int marginY)
        {
            double _width, _height;
            int nextHandle, doc_pages;
            byte[] _pdfSource;

            if (_pdfLib.Unlocked() == 1)
            {
                try
                {
                    // The return value of LoadFromString is not checked, unlike in the other
                    // methods, so a load failure surfaces only through later calls.
                    _pdfLib.LoadFromString(source, password);
                    // The page is normalized first so later width, height and drawing coordinates
                    // are not affected by existing rotation or origin.
                    _pdfLib.NormalizePage(0);

                    _pdfLib.SetOrigin(1);
                    // Units are points, so marginX, marginY and the captured page size share one
                    // scale.
                    _pdfLib.SetMeasurementUnits(1);//measured in points

                    doc_pages = _pdfLib.PageCount();

                    //loop per ogni singola pagina
                    for (int i = 1; i <= doc_pages; i++)
                    {
                        _pdfLib.SelectPage(i);

                        // The rotation is read and its result discarded.
                        _pdfLib.PageRotation();
                        _width = _pdfLib.PageWidth();
                        _height = _pdfLib.PageHeight();

                        //se il documento contiene una pagina, allora serve una pagina in più x Draw Image
                        if (doc_pages == 1)
                        {
                            _pdfLib.NewPage();
                        }

                        //capture pages
                        nextHandle = _pdfLib.CapturePage(i);

                        //se il documento contiene più di una pagina, allora serve una pagina in più e muovo l'ultima in coda x Draw Image
                        if (doc_pages > 1)
                        {
                            // With several pages, a blank page is appended and moved to position
                            // i, so it replaces the captured page and keeps the original page
                            // order.
                            _pdfLib.NewPage();
                            _pdfLib.MovePage(i);
                        }

                        //draw captured page
                        _pdfLib.DrawCapturedPage(nextHandle, marginX, marginY, _width, _height);
                    }

                    _pdfSource = _pdfLib.SaveToString();
                    _pdfLib.RemoveDocument(_pdfLib.SelectedDocument());

                }
                catch (Exception ex)
                {
                    throw new PdfRenderEngineException(PdfRenderEngineErrorCode.ERR_GENERIC, ex.Message);
                }
            }
            else
            {
                throw new PdfRenderEngineException(PdfRenderEngineErrorCode.ERR_UNLOCK_LIB, "Is not possible unlock PDFLIB.DLL");
            }

            return _pdfSource;
        }
        #endregion
    }
    #endregion
}
