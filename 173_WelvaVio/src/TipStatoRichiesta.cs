/*
 * Pairs an integer state code with its text description and is used by RichiestaVaccinoDTOList,
 * Vaccinazione and VaccinazioniList. The code is non-nullable, so an unset one reads 0.
 */
namespace WelvaVio
{
    public class TipStatoRichiesta
    {
        private int _codStatoRichiesta;

        private string _desStatoRichiesta;

        public int codStatoRichiesta
        {
            get
            {
                return _codStatoRichiesta;
            }
            set
            {
                _codStatoRichiesta = value;
            }
        }

        public string desStatoRichiesta
        {
            get
            {
                return _desStatoRichiesta;
            }
            set
            {
                _desStatoRichiesta = value;
            }
        }
    }
}
