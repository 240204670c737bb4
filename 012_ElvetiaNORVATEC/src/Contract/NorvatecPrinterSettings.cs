using System;
using System.ComponentModel;

namespace Elvetia.NORVATEC.Contract
{
    /// <summary>
    /// One printer choice (printer, tray, orientation, paper size) of a Printer; the property grid
    /// offers the values of the converters beside it.
    /// </summary>
    public class NorvatecPrinterSettings
    {
        public NorvatecPrinterSettings()
        {
        }

        /// <summary>
        /// userId, driver and port are passed empty by every caller and not kept.
        /// </summary>
        public NorvatecPrinterSettings(string userId, string name, string driver, string port,
                                       string sourceName, string orientamento, string paperSize, string stampaNomeBasso)
        {
            UserId = userId;
            Name = name;
            SourceName = sourceName;
            Orientamento = orientamento;
            PaperSize = paperSize;
            StampaNomeBasso = stampaNomeBasso;
        }

        [TypeConverter(typeof(PrintersTypeConverter))]
        public string Name { get; set; }

        [TypeConverter(typeof(PrinterSourceTypeConverter))]
        public string SourceName { get; set; }

        [TypeConverter(typeof(PaperOrientationTypeConverter))]
        public string Orientamento { get; set; }

        [TypeConverter(typeof(PaperSizeTypeConverter))]
        public string PaperSize { get; set; }

        public string StampaNomeBasso { get; set; }

        /// <summary>User the device settings belong to (PrintersInfo.Printer_set).</summary>
        public string UserId { get; set; }

        /// <summary>Left and top margins measured on the device, in millimetres ("00,00").</summary>
        public string ML { get; set; }

        public string MT { get; set; }
    }
}
