/*
 * Groups readings into one list per reading type, so each kind travels in its own typed
 * collection.
 */
using System.Collections.Generic;

namespace MyHealthBook.Web.Api.Dto
{
    public class MisuraDto
    {
        public List<BMI> BMIS { get; set; }

        public List<FC> FCS { get; set; }
        public List<PA> PAS { get; set; }
        public List<Glicemia> Glicemie { get; set; }
        public List<INR> INRS { get; set; }
        public List<FR> FRS { get; set; }
        public List<SPO2> SPO2S { get; set; }
        /// <summary>
        /// No list is created here, so each stays null until assigned.
        /// </summary>
        public List<Temperatura> Temperature { get; set; }
    }
}
