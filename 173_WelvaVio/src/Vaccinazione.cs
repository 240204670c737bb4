/*
 * Describes one vaccination entry: ids, drug and batch data, dates and times as strings, a dose
 * number, the site, an operator code, two state objects and two risk-related slots. It is the
 * element type of RichiestaVaccinoDTOList.vaccinazione. VaccinazioniList uses most of the same
 * names with different types, such as nullable ints, typed times and a typed questionnaire list,
 * so moving data between the two means copying each member by hand. Every member is a plain
 * get/set with no checks.
 */
using System.Collections.Generic;

namespace WelvaVio
{
    public class Vaccinazione
    {
        private string _codSitoInoculazione;

        /// <summary>
        /// codiceCategoriaRischio and codiceCondizioneRischio are typed object, so they keep
        /// whatever runtime type was assigned, and readers must test or cast them before use.
        /// VaccinazioniList has no counterpart for them or for tipDoseAddizionale.
        /// </summary>
        private object _codiceCategoriaRischio;

        private object _codiceCondizioneRischio;

        private string _codiceFiscaleMedicoOperatore;

        private string _dataScadenza;

        private string _dataSomministrazione;

        private string _desFarmaco;

        private string _desSitoInoculazione;

        /// <summary>
        /// dose, idFarmaco, idRichiestaVaccinazione and idVaccinazione are plain int here, so an
        /// unset one reads 0. In VaccinazioniList the same names are int? and an unset one reads
        /// null, so copying from there needs a null check or GetValueOrDefault.
        /// </summary>
        private int _dose;

        /// <summary>
        /// flgGravidanza is int? in both this class and VaccinazioniList, so it copies across
        /// directly and a null value is kept.
        /// </summary>
        private int? _flgGravidanza;

        private int _idFarmaco;

        private int _idRichiestaVaccinazione;

        private int _idVaccinazione;

        private string _lottoVaccino;

        /// <summary>
        /// Both times are plain strings here, while VaccinazioniList types them as OraPrenotazione
        /// and OraVaccinazione, so the two classes cannot exchange these values by simple
        /// assignment.
        /// </summary>
        private string _oraPrenotazione;

        private string _oraVaccinazione;

        /// <summary>
        /// Items are stored as object, not as QuestionarioAnamnesi, so reading a field of an entry
        /// needs a cast, and whatever was put in comes back unchanged. The getter hands out the
        /// stored list itself, so edits through it change this object.
        /// </summary>
        private List<object> _questionarioAnamnesi;

        /// <summary>
        /// sesso is a string here but the member-less Sesso class in VaccinazioniList.
        /// </summary>
        private string _sesso;

        private string _tipDoseAddizionale;

        /// <summary>
        /// Carries its own TipStatoRichiesta reference, separate from the one on the
        /// RichiestaVaccinoDTOList that lists this entry. Nothing in these classes keeps the two
        /// equal.
        /// </summary>
        private TipStatoRichiesta _tipStatoRichiesta;

        private TipStatoVaccinazione _tipStatoVaccinazione;

        public TipStatoVaccinazione tipStatoVaccinazione
        {
            get
            {
                return _tipStatoVaccinazione;
            }
            set
            {
                _tipStatoVaccinazione = value;
            }
        }

        public string dataSomministrazione
        {
            get
            {
                return _dataSomministrazione;
            }
            set
            {
                _dataSomministrazione = value;
            }
        }

        public string oraVaccinazione
        {
            get
            {
                return _oraVaccinazione;
            }
            set
            {
                _oraVaccinazione = value;
            }
        }

        public string oraPrenotazione
        {
            get
            {
                return _oraPrenotazione;
            }
            set
            {
                _oraPrenotazione = value;
            }
        }

        public int idVaccinazione
        {
            get
            {
                return _idVaccinazione;
            }
            set
            {
                _idVaccinazione = value;
            }
        }

        public int idRichiestaVaccinazione
        {
            get
            {
                return _idRichiestaVaccinazione;
            }
            set
            {
                _idRichiestaVaccinazione = value;
            }
        }

        public TipStatoRichiesta tipStatoRichiesta
        {
            get
            {
                return _tipStatoRichiesta;
            }
            set
            {
                _tipStatoRichiesta = value;
            }
        }

        public int idFarmaco
        {
            get
            {
                return _idFarmaco;
            }
            set
            {
                _idFarmaco = value;
            }
        }

        public string desFarmaco
        {
            get
            {
                return _desFarmaco;
            }
            set
            {
                _desFarmaco = value;
            }
        }

        public string codiceFiscaleMedicoOperatore
        {
            get
            {
                return _codiceFiscaleMedicoOperatore;
            }
            set
            {
                _codiceFiscaleMedicoOperatore = value;
            }
        }

        public string lottoVaccino
        {
            get
            {
                return _lottoVaccino;
            }
            set
            {
                _lottoVaccino = value;
            }
        }

        public int dose
        {
            get
            {
                return _dose;
            }
            set
            {
                _dose = value;
            }
        }

        public string dataScadenza
        {
            get
            {
                return _dataScadenza;
            }
            set
            {
                _dataScadenza = value;
            }
        }

        public string codSitoInoculazione
        {
            get
            {
                return _codSitoInoculazione;
            }
            set
            {
                _codSitoInoculazione = value;
            }
        }

        public string desSitoInoculazione
        {
            get
            {
                return _desSitoInoculazione;
            }
            set
            {
                _desSitoInoculazione = value;
            }
        }

        public string sesso
        {
            get
            {
                return _sesso;
            }
            set
            {
                _sesso = value;
            }
        }

        public int? flgGravidanza
        {
            get
            {
                return _flgGravidanza;
            }
            set
            {
                _flgGravidanza = value;
            }
        }

        public List<object> questionarioAnamnesi
        {
            get
            {
                return _questionarioAnamnesi;
            }
            set
            {
                _questionarioAnamnesi = value;
            }
        }

        public object codiceCategoriaRischio
        {
            get
            {
                return _codiceCategoriaRischio;
            }
            set
            {
                _codiceCategoriaRischio = value;
            }
        }

        public object codiceCondizioneRischio
        {
            get
            {
                return _codiceCondizioneRischio;
            }
            set
            {
                _codiceCondizioneRischio = value;
            }
        }

        public string tipDoseAddizionale
        {
            get
            {
                return _tipDoseAddizionale;
            }
            set
            {
                _tipDoseAddizionale = value;
            }
        }
    }
}
