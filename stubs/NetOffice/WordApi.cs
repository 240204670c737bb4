// Stand-in for NetOffice.WordApi (the Word automation wrapper OfficeConversionClass of 172 falls
// back to), which no registry serves; Word itself is an outside program. Only the members called.
// Starting Word fails as on a machine where it is not installed, so the conversion reports no PDF.
using System;
using System.Runtime.InteropServices;

namespace NetOffice.WordApi
{
    public class Application : IDisposable
    {
        public Application()
        {
            throw new COMException("Word.Application is not registered on this machine.");
        }

        public Enums.WdAlertLevel DisplayAlerts { get; set; }

        public Documents Documents { get; } = new Documents();

        public void Quit() { }

        public void Dispose() { }
    }

    public class Documents
    {
        public Document Open(object fileName, object confirmConversions, object readOnly, object addToRecentFiles)
        {
            throw new COMException("Word.Application is not registered on this machine.");
        }
    }

    public class Document : IDisposable
    {
        public void SaveAs(object fileName, object fileFormat) { }

        public void Close() { }

        public void Dispose() { }
    }
}

namespace NetOffice.WordApi.Enums
{
    public enum WdAlertLevel
    {
        wdAlertsNone = 0,
        wdAlertsMessageBox = -2,
        wdAlertsAll = -1,
    }

    public enum WdSaveFormat
    {
        wdFormatDocument = 0,
        wdFormatPDF = 17,
    }
}
