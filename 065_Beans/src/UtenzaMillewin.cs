/*
 * A user account's settings and status: tax code, enabling and activation values, group-practice
 * code, the user id, last-access and password-change dates, password duration and extra
 * information. Each member is a plain field-backed property, with no checks between them.
 */
using System;

namespace Beans
{
    public class UtenzaMillewin
    {
        /// <summary>
        /// All five strings start empty, so an unset value reads as an empty string rather than
        /// null.
        /// </summary>
        private string codiceFiscale = string.Empty;

        public string CodiceFiscale
        {
            get { return this.codiceFiscale; }
            set { this.codiceFiscale = value; }
        }
        private string abilitazione = string.Empty;

        public string Abilitazione
        {
            get { return this.abilitazione; }
            set { this.abilitazione = value; }
        }
        private string attivazioneMillewin = string.Empty;

        public string AttivazioneMillewin
        {
            get { return this.attivazioneMillewin; }
            set { this.attivazioneMillewin = value; }
        }
        private string attivazioneRRSNet = string.Empty;

        public string AttivazioneRRSNet
        {
            get { return this.attivazioneRRSNet; }
            set { this.attivazioneRRSNet = value; }
        }
        private string codiceMedicinaDiGruppo = string.Empty;

        public string CodiceMedicinaDiGruppo
        {
            get { return this.codiceMedicinaDiGruppo; }
            set { this.codiceMedicinaDiGruppo = value; }
        }
        /// <summary>
        /// Holds any IIdMw, and nothing here requires it to be an IdMwUser.
        /// </summary>
        private global::Beans.Interface.IIdMw userMw;

        public global::Beans.Interface.IIdMw UserMw
        {
            get { return this.userMw; }
            set { this.userMw = value; }
        }
        private DateTime? dataUltimoAccesso;

        public DateTime? DataUltimoAccesso
        {
            get { return this.dataUltimoAccesso; }
            set { this.dataUltimoAccesso = value; }
        }
        private DateTime? dataCambioPassword;

        public DateTime? DataCambioPassword
        {
            get { return this.dataCambioPassword; }
            set { this.dataCambioPassword = value; }
        }
        /// <summary>
        /// Nullable, so null means no duration is recorded. The class does not combine it with
        /// DataCambioPassword.
        /// </summary>
        private int? durataPassword;

        public int? DurataPassword
        {
            get { return this.durataPassword; }
            set { this.durataPassword = value; }
        }
        /// <summary>
        /// Null until a UserExtraInfo is assigned.
        /// </summary>
        private global::Beans.ConfigManager.UserExtraInfo extraInfo;

        public global::Beans.ConfigManager.UserExtraInfo ExtraInfo
        {
            get { return extraInfo; }
            set { extraInfo = value; }
        }
    }
}
