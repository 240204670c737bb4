/*
 * A certificate record held as plain mutable properties. Most optional values are nullable, so
 * "not set" stays distinct from false, zero or a default date. The patient identifier has a single
 * backing field of type IIdMw, which is reachable two ways: directly through IdPazienteMw, and
 * through the obsolete IdPaziente string property, which converts to and from that field. A write
 * through either property changes what the other one reads.
 */
using System;
using Beans.Abstract;
using Beans.Interface;

namespace Beans
{
    /// <summary>
    /// Classe che rappresente il certificato.
    /// </summary>
    public class Certificato
    {
        /// <summary>
        /// Null means "not set" for this and the other nullable dates; none of them defaults to
        /// DateTime.MinValue.
        /// </summary>
        private Nullable<DateTime> _dataRegistrazione;
        private string _nome;
        private string _testo;
        private string _codiceCertificato;
        /// <summary>
        /// This is the only string field that starts as an empty string. Every other string field
        /// starts as null until it is assigned.
        /// </summary>
        private string _codiceEsterno = string.Empty;
        private Nullable<DateTime> _dataInizioMalattia;
        private Nullable<DateTime> _dataAggiornamento;
        private IIdMw _idMedicoRichiedente;
        private string _idProblema;
        /// <summary>
        /// This is the single store behind both IdPaziente and IdPazienteMw.
        /// </summary>
        private IIdMw _idPazienteMw;
        /// <summary>
        /// Nullable, so a certificate whose prognosis days are unknown reads null rather than 0.
        /// </summary>
        private Nullable<int> _giorniDiPrognosi;
        private string _id;
        /// <summary>
        /// Ripetibile and Stampato are tri-state: true, false, or null when never set.
        /// </summary>
        private Nullable<bool> _ripetibile;
        private Nullable<bool> _stampato;
        private string _valore;

        public Certificato()
        {
        }

        /// <summary>
        /// Proprietà che contiene la data di registrazione del certificato
        /// </summary>
        public Nullable<DateTime> DataRegistrazione
        {
            get { return _dataRegistrazione; }
            set { _dataRegistrazione = value; }
        }


        /// <summary>
        /// Proprietà che contiene il nome del certificato
        /// </summary>
        public string Nome
        {
            get { return _nome; }
            set { _nome = value; }
        }

        /// <summary>
        /// Proprietà che contiene il testo del certificato firmato.
        /// </summary>
        public string Testo
        {
            get { return _testo; }
            set { _testo = value; }
        }

        /// <summary>
        /// Proprietà che contiene il codice in questo era codice primario.
        /// </summary>
        public string CodiceCertificato
        {
            get { return _codiceCertificato; }
            set { _codiceCertificato = value; }
        }

        /// <summary>
        /// Proprietà che contiene il codice esterno dell’SCP. O nazionale per i certificati di malattia.
        /// </summary>
        public string CodiceEsterno
        {
            get { return _codiceEsterno; }
            set { _codiceEsterno = value; }
        }

        public Nullable<DateTime> DataAggiornamento
        {
            get { return _dataAggiornamento; }
            set { _dataAggiornamento = value; }
        }

        public Nullable<DateTime> DataInizioMalattia
        {
            get { return _dataInizioMalattia; }
            set { _dataInizioMalattia = value; }
        }

        public Nullable<int> GiorniDiPrognosi
        {
            get { return _giorniDiPrognosi; }
            set { _giorniDiPrognosi = value; }
        }

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public IIdMw IdMedicoRichiedente
        {
            get { return _idMedicoRichiedente; }
            set { _idMedicoRichiedente = value; }
        }

        public string IdProblema
        {
            get { return _idProblema; }
            set { _idProblema = value; }
        }

        [Obsolete("Usare IdPazienteMw")]
        public string IdPaziente
        {
            get
            {
                // An absent identifier reads back as an empty string instead of null. Callers of
                // the string form therefore cannot tell "never set" from "cleared".
                if (_idPazienteMw == null)
                    return string.Empty;
                else
                    return _idPazienteMw.IdStr;
            }
            set
            {
                // Null and empty both clear the stored id. This keeps the round trip consistent:
                // setting "" and then reading gives "" through the null branch of the getter.
                if (string.IsNullOrEmpty(value))
                    _idPazienteMw = null;
                else
                    _idPazienteMw = new IdMwPatient(value);
            }
        }

        /// <summary>
        /// Assigning here bypasses the string conversion. Whatever is stored decides what
        /// IdPaziente returns, through its IdStr.
        /// </summary>
        public IIdMw IdPazienteMw
        {
            get { return _idPazienteMw; }
            set { _idPazienteMw = value; }
        }

        /// <summary>
        /// Proprietà che indica se il certificato è ripetibile o no
        /// </summary>
        public Nullable<bool> Ripetibile
        {
            get { return _ripetibile; }
            set { _ripetibile = value; }
        }

        public Nullable<bool> Stampato
        {
            get { return _stampato; }
            set { _stampato = value; }
        }

        public string Valore
        {
            get { return _valore; }
            set { _valore = value; }
        }
    }
}
