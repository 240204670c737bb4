/*
 * Person with legal guardian fiscal codes, exemptions, two ASL links, a category and card data.
 */
using System.Collections.Generic;
using RemoteServicesCommons.Models.Anag;
using Newtonsoft.Json;

namespace RemoteServicesCommons.Models
{
    //structures
    public class Patient : Person
    {
        public List<string> LegalGuardianFiscalCodes { get; set; }

        public List<Exemption> Exemptions { get; set; }

        public string Mpi { get; set; }

        public Asl BelongingAsl { get; set; }

        /// <summary>
        /// ASL in which pick up prescription
        /// </summary>
        public Asl AssistanceAsl { get; set; }

        public PatientCategory Category { get; set; }

        public TeamCard TeamCard { get; set; }

        public SasnCard SasnCard { get; set; }

        /// <summary>
        /// Person's constructor runs first and builds its own lists, then this adds empty
        /// LegalGuardianFiscalCodes and Exemptions; BelongingAsl, AssistanceAsl, TeamCard and
        /// SasnCard stay null.
        /// </summary>
        public Patient() { LegalGuardianFiscalCodes = new List<string>(); Exemptions = new List<Exemption>(); }
    }
}
