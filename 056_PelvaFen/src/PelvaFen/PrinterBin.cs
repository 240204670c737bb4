/*
 * Holds one paper bin as a number and a name. PdfPrintEngine.GetPrinterBins builds one for each
 * two-field line it parses. Both values are set only in the constructor.
 */
namespace PelvaFen
{
    public class PrinterBin
    {
        private int _number;
        private string _name;

        public int Number
        {
            get { return _number; }
        }

        public string Name
        {
            get { return _name; }
        }

        public PrinterBin(int number, string name)
        {
            // Overwritten by the next lines, so the stored name is exactly the argument, null
            // included.
            this._name = string.Empty;
            this._number = number;
            this._name = name;
        }
    }
}
