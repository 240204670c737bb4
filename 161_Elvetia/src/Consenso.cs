using Elvetia;
using System;

namespace Elvetia
{
    /// <summary>
    /// One consent entry; Attiva and DaInviare are independent flags.
    /// </summary>
    class Consenso
    {
        #region Propriet&
        public String Codice{ get; set; }
        public String Descrizione { get; set; }
        public Boolean Attiva { get; set; }
        public Boolean DaInviare { get; set; }
        #endregion
    }
}
