/*
 * Holds one BMI reading as stored data: the value as text, execution and update dates, patient and
 * doctor ids, problem id, note, unit of measure and external id. Every member stores and returns
 * its value. Only the obsolete IdPaziente converts, between a string and the IdMwPatient held in
 * IdPazienteMw.
 */
using System;
using Beans.Interface;

namespace Beans
{
	/// <summary>
	/// classe che contiene un BMI come bean
	/// </summary>
   public class BMI
   {
        /// <summary>
        /// id and valore start null, unlike the problem id, note, unit and external id below, which
        /// start as "". An unset Id or Valore therefore reads as null.
        /// </summary>
        string id;
        DateTime? data_esecuzione;
        /// <summary>
        /// Kept as text with no parsing or range check, so any string is accepted as is, including
        /// one with a comma decimal or an attached unit.
        /// </summary>
        string valore;
        /// <summary>
        /// Null until set, as is _idMedico; IdPaziente reads a null reference as "".
        /// </summary>
        IIdMw _idPazienteMw = null;
        DateTime? data_aggiornamento;
        IIdMw _idMedico = null;
        string _idProblema = string.Empty;
        string _nota = string.Empty;
        string _unitaMisura = string.Empty;
        string _idEsterno = string.Empty;

        /// <summary>
        /// Costruttore di default
        /// </summary>
        public BMI()
        {

        }

       /// <summary>
       /// getter-setter id del bmi
       /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// getter-setter data esecuzione
        /// </summary>
        public DateTime? DataEsecuzione
        {
            get { return data_esecuzione; }
            set { data_esecuzione = value; }
        }

        /// <summary>
        /// getter-setter valore del bmi
        /// </summary>
        public string Valore
        {
            get { return valore; }
            set { valore = value; }
        }
        public DateTime? DataAggiornamento
        {
            get { return data_aggiornamento; }
            set { data_aggiornamento = value; }
        }

        /// <summary>
        /// Setting null or "" clears IdPazienteMw, and other text is wrapped in a new IdMwPatient.
        /// Reading returns its IdStr, or "" when no patient is set.
        /// </summary>
        [Obsolete("Usare IdPazienteMw")]
        public string IdPaziente
        {
            get { return _idPazienteMw == null ? string.Empty : _idPazienteMw.IdStr; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    _idPazienteMw = null;
                else
                    _idPazienteMw = new IdMwPatient(value);
            }
        }

        public IIdMw IdPazienteMw
        {
            get { return _idPazienteMw; }
            set { _idPazienteMw = value; }
        }
        public IIdMw IdMedico
        {
            get { return _idMedico; }
            set { _idMedico = value; }
        }

        /// <summary>
        /// ID problema MW del BMI
        /// </summary>
        public string IdProblema
        {
            get
            {
                return _idProblema;
            }
            set
            {
                _idProblema = value;
            }
        }
        
        /// <summary>
        ///Campo nota 
        /// </summary>
        public string Nota
        {
            get
            {
                return _nota;
            }
            set
            {
                _nota = value;
            }
        }

        /// <summary>
        /// Unità di misura
        /// </summary>
        public string UnitaMisura
        {
            get
            {
                return _unitaMisura;
            }
            set
            {
                _unitaMisura = value;
            }
        }

        /// <summary>
        /// Id esterno, usato per la sincronizzazione
        /// </summary>
        public string IdEsterno
        {
            get
            {
                return _idEsterno;
            }
            set
            {
                _idEsterno = value;
            }
        }

    }
}
