/*
 * A patient identifier kept in two forms, plain (IdStr) and hex (IdEsa), both filled from one
 * input. The length of the input decides which form it is. Setting either property runs the same
 * routine, so only the text's length matters, not which property receives it.
 */
using System;

namespace Beans
{
    public class IdMwPatient : global::Beans.Interface.IIdMw
    {
        /// <summary>
        /// This field is public and not read-only, so changing it changes how every later value is
        /// classified.
        /// </summary>
        public static int IdLength = 22;
        private string idEsa;
        private string idStr;

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            IdMwPatient otherIdMw = obj as IdMwPatient;
            if ((object)otherIdMw == null)
                return false;
            else
                return (this.idEsa == otherIdMw.idEsa && this.idStr == otherIdMw.IdStr);
        }

        public override int GetHashCode()
        {
            return this.idStr.GetHashCode();
        }

        public string IdEsa
        {
            get { return this.idEsa; }
            set { this.setIdMwPatient(value); }
        }

        public string IdStr
        {
            get { return this.idStr; }
            set { this.setIdMwPatient(value); }
        }

        public global::Beans.Interface.IIdMw EncryptedId { get { return this; } }

        public string IdClrStr { get { return this.IdStr; } }

        public IdMwPatient() { }

        public IdMwPatient(string idMw)
        {
            this.setIdMwPatient(idMw);
        }

        private void setIdMwPatient(string idMw)
        {
            // An input of exactly 22 characters is taken as the plain form, and IdEsa is derived
            // with StringToHex. Any other length, including empty, is taken as the hex form, and
            // IdStr is derived with HexToString. A null input throws on Length.
            this.idEsa = (idMw.Length == IdMwPatient.IdLength) ? Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.StringToHex(idMw) : idMw;
            this.idStr = (idMw.Length != IdMwPatient.IdLength) ? Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.HexToString(idMw) : idMw;
        }

        public static IdMwPatient GetIdMw(string idMw)
        {
            IdMwPatient idMwRet = null;
            // Returns null for an empty id or for one containing the text ERRORE. A null argument
            // throws on Length.
            if (idMw.Length > 0 && !idMw.Contains("ERRORE"))
                idMwRet = new IdMwPatient(idMw);

            return idMwRet;
        }
    }
}
