/*
 * Holds one vaccination entry with mostly the same names as Vaccinazione but different typing: the
 * ids and dose are int?, the questionnaire is a List<QuestionarioAnamnesi>, and the two times and
 * sesso use their own types. It lacks the risk-code slots and tipDoseAddizionale that Vaccinazione
 * has. All members are plain get/set pairs with no checks, and every field starts null.
 */
using System.Collections.Generic;

namespace WelvaVio
{
    public class VaccinazioniList
    {
        /// <summary>
        /// Text fields such as dates and codes are stored exactly as given, without parsing or
        /// trimming.
        /// </summary>
        private string _codSitoInoculazione;

        private string _codiceFiscaleMedicoOperatore;

        private string _dataScadenza;

        private string _dataSomministrazione;

        private string _desFarmaco;

        private string _desSitoInoculazione;

        /// <summary>
        /// With int?, a missing dose or id reads as null instead of 0. Reading .Value on an unset
        /// one throws InvalidOperationException, so use HasValue or GetValueOrDefault.
        /// </summary>
        private int? _dose;

        private int? _flgGravidanza;

        private int? _idFarmaco;

        private int? _idRichiestaVaccinazione;

        private int? _idVaccinazione;

        private string _lottoVaccino;

        /// <summary>
        /// oraPrenotazione and oraVaccinazione hold references to their own types rather than
        /// strings, so they start null and need a null check before any member is read.
        /// </summary>
        private OraPrenotazione _oraPrenotazione;

        private OraVaccinazione _oraVaccinazione;

        /// <summary>
        /// Unlike in Vaccinazione, entries here are typed, so their fields read without casts. The
        /// getter returns the stored list itself, so changes through it alter this object, and a
        /// null list must be checked before iterating.
        /// </summary>
        private List<QuestionarioAnamnesi> _questionarioAnamnesi;

        /// <summary>
        /// The Sesso type declares no members, so this property can only record whether an instance
        /// was assigned, not any value.
        /// </summary>
        private Sesso _sesso;

        /// <summary>
        /// Each state is a separate object reference. If the same instance is assigned to two
        /// entries, an edit through one is seen by the other.
        /// </summary>
        private TipStatoRichiesta _tipStatoRichiesta;

        private TipStatoVaccinazione _tipStatoVaccinazione;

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

        public int? dose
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

        public int? idFarmaco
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

        public int? idRichiestaVaccinazione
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

        public int? idVaccinazione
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

        public OraPrenotazione oraPrenotazione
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

        public OraVaccinazione oraVaccinazione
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

        public List<QuestionarioAnamnesi> questionarioAnamnesi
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

        public Sesso sesso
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
    }
}
