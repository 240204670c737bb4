/*
 * Represents one request record: ids, a date string, a flag, a TipStatoRichiesta state object and
 * the list of Vaccinazione items tied to it. It holds only references, so the state and the list
 * are shared with anything else that holds them, and each starts null until set. There is no
 * validation anywhere.
 */
using System.Collections.Generic;

namespace WelvaVio
{
    public class RichiestaVaccinoDTOList
    {
        private object _codTipAreaPatologia;

        private object _flagNonDeambulante;

        /// <summary>
        /// The ids and flgRichiamo are non-nullable int, so an unset value reads 0 and cannot be
        /// told apart from a real 0.
        /// </summary>
        private int _idRichiestaVaccino;

        private int _idCampagnaVaccinale;

        /// <summary>
        /// The date is kept as raw text with no parsing, so its format is whatever the setter
        /// received.
        /// </summary>
        private string _dataRichiesta;

        private int _flgRichiamo;

        private TipStatoRichiesta _tipStatoRichiesta;

        private List<Vaccinazione> _vaccinazione;

        public int idRichiestaVaccino
        {
            get
            {
                return _idRichiestaVaccino;
            }
            set
            {
                _idRichiestaVaccino = value;
            }
        }

        public string dataRichiesta
        {
            get
            {
                return _dataRichiesta;
            }
            set
            {
                _dataRichiesta = value;
            }
        }

        public int idCampagnaVaccinale
        {
            get
            {
                return _idCampagnaVaccinale;
            }
            set
            {
                _idCampagnaVaccinale = value;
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

        /// <summary>
        /// The getter returns the stored list itself, so adding or removing items through it
        /// changes this object. The list may also be null, and iterating a null list throws.
        /// </summary>
        public List<Vaccinazione> vaccinazione
        {
            get
            {
                return _vaccinazione;
            }
            set
            {
                _vaccinazione = value;
            }
        }

        public object flagNonDeambulante
        {
            get
            {
                return _flagNonDeambulante;
            }
            set
            {
                _flagNonDeambulante = value;
            }
        }

        public object codTipAreaPatologia
        {
            get
            {
                return _codTipAreaPatologia;
            }
            set
            {
                _codTipAreaPatologia = value;
            }
        }

        public int flgRichiamo
        {
            get
            {
                return _flgRichiamo;
            }
            set
            {
                _flgRichiamo = value;
            }
        }
    }
}
