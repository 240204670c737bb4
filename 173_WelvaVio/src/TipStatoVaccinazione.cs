/*
 * Pairs an integer vaccination state code with a description and adds two object-typed members. It
 * is used by Vaccinazione and VaccinazioniList, and an unset code reads 0.
 */
namespace WelvaVio
{
    public class TipStatoVaccinazione
    {
        private int _codStatoVaccinazione;

        private string _desStatoVaccinazione;

        /// <summary>
        /// flgVisibile is object here but int? in QuestionarioAnamnesi, so copying a value from
        /// this class into that one needs a cast, which fails if the stored runtime type does not
        /// match.
        /// </summary>
        private object _flgVisibile;

        private object _pk;

        public int codStatoVaccinazione
        {
            get
            {
                return _codStatoVaccinazione;
            }
            set
            {
                _codStatoVaccinazione = value;
            }
        }

        public string desStatoVaccinazione
        {
            get
            {
                return _desStatoVaccinazione;
            }
            set
            {
                _desStatoVaccinazione = value;
            }
        }

        public object flgVisibile
        {
            get
            {
                return _flgVisibile;
            }
            set
            {
                _flgVisibile = value;
            }
        }

        public object pk
        {
            get
            {
                return _pk;
            }
            set
            {
                _pk = value;
            }
        }
    }
}
