/*
 * Holds one printer's stored barcode value, counting direction and update timestamp.
 */
using System;

namespace Barcode.Client
{
    public class Barcode
    {
        public string Stampante { get; set; }
        public string Valore { get; set; }
        public bool OrdineInverso { get; set; }
        public DateTime DataUpd { get; set; }
    }
}
