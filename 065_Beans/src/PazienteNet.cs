/*
 * A patient summary: code, surname, name, tax code, birth date, the linked user and doctor, a
 * privacy value, the agreement type, and revocation and death dates. Every member is a plain
 * field-backed property, and ToString builds a display name from surname and name.
 */
using System;

namespace Beans
{
    public class PazienteNet
    {
        private string _codice;

        public string codice
        {
            get { return _codice; }
            set { _codice = value; }
        }
        private string _cognome;

        public string cognome
        {
            get { return _cognome; }
            set { _cognome = value; }
        }
        private string _nome;

        public string nome
        {
            get { return _nome; }
            set { _nome = value; }
        }
        private string _codice_fiscale;

        public string codice_fiscale
        {
            get { return _codice_fiscale; }
            set { _codice_fiscale = value; }
        }
        /// <summary>
        /// Nascita, DataRevoca and DataDecesso are nullable, so a missing date is null rather than
        /// a placeholder value.
        /// </summary>
        private Nullable<DateTime> _nascita;

        public Nullable<DateTime> nascita
        {
            get { return _nascita; }
            set { _nascita = value; }
        }
        private string _userid;

        public string userid
        {
            get { return _userid; }
            set { _userid = value; }
        }
        private string _nomeuser;

        public string nomeuser
        {
            get { return _nomeuser; }
            set { _nomeuser = value; }
        }
        private string _cognomeuser;

        public string cognomeuser
        {
            get { return _cognomeuser; }
            set { _cognomeuser = value; }
        }
        private string _cfMedico;

        public string cfMedico
        {
            get { return _cfMedico; }
            set { _cfMedico = value; }
        }
        /// <summary>
        /// Any int is accepted, and the value starts at 0.
        /// </summary>
        private int _privacy;

        public int privacy
        {
            get { return _privacy; }
            set { _privacy = value; }
        }
        private string _idMedicoRichiedente;

        public string IdMedicoRichiedente
        {
            get { return _idMedicoRichiedente; }
            set { _idMedicoRichiedente = value; }
        }
        /// <summary>
        /// The property over this field is named TipoConvenzione.
        /// </summary>
        private string _convenzione;

        public string TipoConvenzione
        {
            get { return _convenzione; }
            set { _convenzione = value; }
        }
        private DateTime? _dataRevoca;

        public DateTime? DataRevoca
        {
            get { return _dataRevoca; }
            set { _dataRevoca = value; }
        }
        private DateTime? _dataDecesso;

        public DateTime? DataDecesso
        {
            get { return _dataDecesso; }
            set { _dataDecesso = value; }
        }
        private string _titolareRiferimento;

        public string TitolareRiferimento
        {
            get { return _titolareRiferimento; }
            set { _titolareRiferimento = value; }
        }

        /// <summary>
        /// Joins surname, a space and name, with a null part becoming empty. Surname A with name B
        /// gives "A B", and an object with neither gives a single space.
        /// </summary>
        public override string ToString()
        {
            return _cognome + " " + _nome;
        }
    }
}
