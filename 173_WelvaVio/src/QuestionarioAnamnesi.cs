/*
 * Describes one questionnaire entry with three nullable integers and seven strings, each behind a
 * plain get/set property. Instances are listed in VaccinazioniList.questionarioAnamnesi, while
 * Vaccinazione keeps a list of the same name as plain objects. No member checks or converts
 * anything.
 */
namespace WelvaVio
{
    public class QuestionarioAnamnesi
    {
        /// <summary>
        /// The flags and the id use int?, so null means no value was set and stays distinct from 0.
        /// Reading .Value on an unset one throws InvalidOperationException.
        /// </summary>
        private int? _flgTestAggiuntivo;

        private int? _flgVisibile;

        private int? _idDomanda;

        /// <summary>
        /// The options are held as one string rather than a collection, so nothing here splits or
        /// checks their contents.
        /// </summary>
        private string _opzioniRisposta;

        private string _risposta;

        private string _sessoRiferimento;

        /// <summary>
        /// testDomanda and testoAggiuntivo differ in prefix. Each property reads only its own
        /// field, so swapping the names when copying data silently drops a value.
        /// </summary>
        private string _testDomanda;

        private string _testoAggiuntivo;

        private string _testoOpzioniRisposta;

        private string _tipoRisposta;

        public int? flgTestAggiuntivo
        {
            get
            {
                return _flgTestAggiuntivo;
            }
            set
            {
                _flgTestAggiuntivo = value;
            }
        }

        public int? flgVisibile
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

        public int? idDomanda
        {
            get
            {
                return _idDomanda;
            }
            set
            {
                _idDomanda = value;
            }
        }

        public string opzioniRisposta
        {
            get
            {
                return _opzioniRisposta;
            }
            set
            {
                _opzioniRisposta = value;
            }
        }

        public string risposta
        {
            get
            {
                return _risposta;
            }
            set
            {
                _risposta = value;
            }
        }

        public string sessoRiferimento
        {
            get
            {
                return _sessoRiferimento;
            }
            set
            {
                _sessoRiferimento = value;
            }
        }

        public string testDomanda
        {
            get
            {
                return _testDomanda;
            }
            set
            {
                _testDomanda = value;
            }
        }

        public string testoAggiuntivo
        {
            get
            {
                return _testoAggiuntivo;
            }
            set
            {
                _testoAggiuntivo = value;
            }
        }

        public string testoOpzioniRisposta
        {
            get
            {
                return _testoOpzioniRisposta;
            }
            set
            {
                _testoOpzioniRisposta = value;
            }
        }

        public string tipoRisposta
        {
            get
            {
                return _tipoRisposta;
            }
            set
            {
                _tipoRisposta = value;
            }
        }
    }
}
