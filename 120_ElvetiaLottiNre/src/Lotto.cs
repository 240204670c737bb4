/*
 * Holds one stored NRE batch: its codes, protocol bounds, size, codes issued so far (N), next
 * protocol and next code. The manager reads and writes it through the DAO.
 */
using System;

namespace Elvetia.LottiNre
{
    public class Lotto
    {
        #region Properties

        public string Cf { get; set; }
        public DateTime Data { get; set; }
        public string CodRegione { get; set; }
        public string CodRagLotto { get; set; }
        public string IdentificativoLotto { get; set; }
        public string CodLotto { get; set; }
        public int MinProtocollo { get; set; }
        public int MaxProtocollo { get; set; }
        public int TotNre { get; set; }
        /// <summary>
        /// GetInfoLotto marks a batch valid while N is below TotNre.
        /// </summary>
        public int N { get; set; }
        public int Protocollo { get; set; }
        public string Nre { get; set; }
        public DateTime DataUpd { get; set; }

        #endregion
    }
}
