using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Collections.Generic;
using System;
using Elvetia.NORVATEC.Contract;
using Eu.Teltaza.MilleCommons.Beans.Beans;

namespace Elvetia.NORVATEC.Gate
{
    /// <summary>
    /// This class can be used to print a Ricetta, i.e. something with xml structure font and stampa. The methods assume that
    /// all font ids from the stampa element exist in the font list
    /// </summary>
    public class RicettaPrintingDocument : PrintDocument
    {
        /// <summary>
        /// The master xml document (font list and stampa info that corresponds to the ricetta
        /// </summary>
        stampa _stampa;
        /// <summary>
        /// The fonts to be prepared for printing based on the info from _stampa
        /// </summary>
        font[] _listaFontDaPreparare;
        /// <summary>
        /// The actual, prepared fonts
        /// </summary>
        IDictionary<string, Font> _fontPreparati;
        /// <summary>
        /// Keeps the XML font definition next to the prepared Font, under the same id.
        /// </summary>
        IDictionary<string, font> _fontDaParametro;

        /// <summary>
        /// Number of current page
        /// </summary>
        int _currentPageNumber;
        /// <summary>
        /// The brush used by all the operations in this class
        /// </summary>
        Brush _brush;
        /// <summary>
        /// This flag is set to true if the printing cannot proceed
        /// </summary>
        bool _stampaAnnullata;
        /// <summary>
        /// Margins to be applied to all stampa info items
        /// </summary>
        double _margineLeft;
        double _margineTop;        /// <summary>
        /// The prepared print document (_stampa is used as template)
        /// </summary>
        /// <param name="listaFont">list of fonts according to the _stampa object</param>
        /// <param name="stampa">The template of information</param>
        public RicettaPrintingDocument(font[] listaFont, stampa stampa)
        {
            _stampa = stampa;

            _listaFontDaPreparare = listaFont;
            _fontPreparati = new Dictionary<string, Font>();
            _fontDaParametro = new Dictionary<string, font>();
            // ML and MT are scaled by 1000 and added to every text coordinate. Example: ML "2,5"
            // gives 2500 - 600 = 1900.
            _margineLeft = Utility.GenericUtils.string2double(stampa.formato_interno_ML) * 1000;
            _margineTop = Utility.GenericUtils.string2double(stampa.formato_interno_MT) * 1000;

            _margineLeft -= 600;
            _margineTop -= 1200;

            this.PrintController = new StandardPrintController();
            this.PrinterSettings = new PrinterSettings();
            // The page settings are cloned from the default printer before PrinterName is set, so
            // they do not follow the chosen device.
            this.DefaultPageSettings = (PageSettings)PrinterSettings.DefaultPageSettings.Clone();
            this.PrinterSettings.PrinterName = stampa.device;

            // Checked after the name is assigned. An unknown device sets StampaAnnullata.
            _stampaAnnullata = !PrinterSettings.IsValid;

            //il margine configurabile sul hardware è di 3 mm circa, non ci siamo perchè i dati arrivano 
            //con coordinate troppo altre, meglio mettere tutto a 0 e pensarci noi nel setting del margine
            this.PrinterSettings.DefaultPageSettings.Margins.Left = 0;
            this.PrinterSettings.DefaultPageSettings.Margins.Top = 0;
            this.PrinterSettings.DefaultPageSettings.Margins.Right = 0;
            this.PrinterSettings.DefaultPageSettings.Margins.Bottom = 0;

            OriginAtMargins = false;
            PrinterSettings.FromPage = 1;
            PrinterSettings.ToPage = 1;
            DocumentName = "Stampa ricetta del paziente";
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);

            _currentPageNumber = 0;
            // Fonts are rebuilt at each print run, because the barcode renaming below depends on
            // the printer name.
            PreparaFont();
            _brush = new SolidBrush(Color.Black);
        }

        protected override void OnEndPrint(PrintEventArgs e)
        {
            base.OnEndPrint(e);
        }

        public bool StampaAnnullata
        {
            get { return _stampaAnnullata; }
        }

        void PreparaFont()
        {
            foreach (font f in _listaFontDaPreparare)
            {
                FontStyle style = FontStyle.Regular;
                if (Utility.GenericUtils.string2logic(f.italic))
                    style |= FontStyle.Italic;
                if (Utility.GenericUtils.string2integer(f.weight) > 400)
                    style |= FontStyle.Bold;
                
                // For XPS printers the barcode face is renamed to one that can be installed. The
                // Extended variant is used when the free face is missing.
                if (PrinterSettings.PrinterName.ToLower().Contains("xps"))
                {
                    if (f.facename=="3 of 9 Barcode")
                    {
                        f.facename = "Free 3 of 9";
                    }
                    if ((f.facename.ToLower() == "free 3 of 9") && (!Utils.IsFontInstalled(f.facename)))
                    {
                        f.facename = "Free 3 of 9 Extended";
                    }
                }
                
                // The height is taken as an absolute value, so a negative XML height still gives a
                // positive size in points.
                Font fo = new Font(f.facename, Math.Abs(Utility.GenericUtils.string2integer(f.height)), style);
                _fontPreparati[f.id] = fo;
                _fontDaParametro[f.id] = f; 
            }
        }

        /// <summary>
        /// Hundredths of a millimetre to points. Example: 2540 gives 25.4 mm, which is 1 inch or 72
        /// points.
        /// </summary>
        static float MmcentToPoints(int val)
        {
            //72 units (in 72 dpi) per inch
            //1 inch = 25,4 mm
            return (float)(72 * ((float)val / 100) / 25.4);
        }

        /// <summary>
        /// The inverse of MmcentToPoints. It truncates, so a round trip can lose up to one unit.
        /// </summary>
        static int PointsToMmcent(float val)
        {
            //72 units (in 72 dpi) per inch
            //1 inch = 25,4 mm
            return (int)(val * 100 * 25.4 / 72);
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);

            using (Graphics g = e.Graphics)
            {
                g.PageUnit = GraphicsUnit.Point;
                foreach (testo t in _stampa.contenuto)
                {
                    int x = Utility.GenericUtils.string2integer(t.x);
                    int y = Utility.GenericUtils.string2integer(t.y);
                    int interspazio_eventuale = Utility.GenericUtils.string2integer(t.interspazio_eventuale);
                    string testoDaStampare = t.contenuto.esa2string();
                    int larghezzaMax = Utility.GenericUtils.string2integer(t.larghezza);
                    x += (int)_margineLeft;
                    y += (int)_margineTop;
                    // Throws when id_font is missing from the font list, as the class summary
                    // assumes.
                    Font f = _fontPreparati[t.id_font];
                    // Letter spacing wins over maximum width. Each character is placed
                    // interspazio_eventuale units after the previous one.
                    if (interspazio_eventuale > 0)
                    {
                        //caratteri distanziati
                        for (int ch = 0; ch < testoDaStampare.Length; ch++)
                        {
                            StampaTesto(g, x, y, testoDaStampare.Substring(ch, 1), f);
                            x += (int)interspazio_eventuale;
                        }
                    }
                    else if (larghezzaMax > 0)
                    {
                        StampaTestoConLarghezzaMassima(g, x, y, testoDaStampare, f, larghezzaMax);
                    }
                    else
                    {
                        StampaTesto(g, x, y, testoDaStampare, f);
                    }
                }
            }
            // indicate that there are no more pages and the OnEndPrint method can be called (or the way to exit is dispose)
            e.HasMorePages = false;
            _currentPageNumber++;
        }

        void StampaTesto(Graphics g, int x, int y, string txt, Font f)
        {
            SizeF tSize = g.MeasureString(txt, f);
            // Cell ascent in points. y is the baseline, so text is drawn this far higher so that
            // its baseline lands on y.
            float altezza_carattereUnits = (f.SizeInPoints / f.FontFamily.GetEmHeight(f.Style) * f.FontFamily.GetCellAscent(f.Style));

            g.DrawString(txt, f, _brush, MmcentToPoints(x), MmcentToPoints(y)- altezza_carattereUnits);
        }

        void StampaTestoConLarghezzaMassima(Graphics g, int x, int y, string txt, Font f, int larghezza)
        {
            Font fontDaStampare = new Font(f.FontFamily, f.SizeInPoints, f.Style);
            // The size shrinks by 10% per pass until the text fits. Example: 10 pt, then 9, then
            // 8.1.
            while (PointsToMmcent(g.MeasureString(txt, fontDaStampare).Width) > larghezza)
            {
                fontDaStampare = new Font(fontDaStampare.FontFamily, fontDaStampare.SizeInPoints * 0.9F, fontDaStampare.Style);
            }
            StampaTesto(g, x, y, txt, fontDaStampare);
        }
    }
}
