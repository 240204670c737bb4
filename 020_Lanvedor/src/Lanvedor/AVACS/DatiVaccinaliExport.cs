/*
 * Wraps a list of DatiVaccinali records with a success flag and a message.
 */
using System.Collections.Generic;

namespace Lanvedor.AVACS
{
    public class DatiVaccinaliExport
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public List<DatiVaccinali> DatiVaccinali { get; set; }
    }
}
