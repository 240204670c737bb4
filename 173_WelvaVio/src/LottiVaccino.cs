/*
 * Holds one batch record as plain mutable string properties, with no logic or validation of its
 * own.
 */
namespace WelvaVio
{
    public class LottiVaccino
    {
        //campi utili alla vaccinazione
        public string codMinsan { get; set; }
        public string descrizioneFarmaco { get; set; }

        public string formulazione { get; set;}

        public string idFormulazione { get; set;}
        /// <summary>
        /// Kept as a string, so no date format is enforced here.
        /// </summary>
        public string dataScadenzaLotto { get; set; }
        public string lotto { get; set; }
    }
}
