// Stand-in for SANIARP_CLASSES.RicevutaDiAccoglienza, the vendor library's acceptance receipt
// (see SaniarpOfflineElaboration.cs): the fields Elvetia.SANIARP.COM.Saniarp reads.
using System;

namespace SANIARP_CLASSES
{
    public class RicevutaDiAccoglienza
    {
        public string codiceEsito;
        public string codiceSaniarp;
        public DateTime dataAccoglienza;
        public string descrizioneEsito;
        public long dimensioneFileAllegato;
        public string nomeFileAllegato;
        public string protocolloSAC;
    }
}
