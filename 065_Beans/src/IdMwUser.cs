/*
 * A user identifier in plain (IdStr) and hex (IdEsa) forms, both set from one input by
 * setIdMwUser. The input's length, not the property that receives it, decides which form it is.
 * Equality needs both forms to match, while the hash uses only IdStr.
 */
using System;

namespace Beans
{
    public class IdMwUser : global::Beans.Interface.IIdMw
    {
        public static int IdLength = 7;
        private string idEsa;
        private string idStr;

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            IdMwUser otherIdMw = obj as IdMwUser;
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
            set { this.setIdMwUser(value); }
        }

        public string IdStr
        {
            get { return this.idStr; }
            set { this.setIdMwUser(value); }
        }

        public global::Beans.Interface.IIdMw EncryptedId { get { return this; } }

        public string IdClrStr { get { return this.IdStr; } }

        public IdMwUser() { }

        public IdMwUser(string idMw)
        {
            this.setIdMwUser(idMw);
        }

        private void setIdMwUser(string idMw)
        {
            // An input of exactly 7 characters is the plain id, and IdEsa is derived from it. Any
            // other length is treated as the hex form, and IdStr is derived from it.
            this.idEsa = (idMw.Length == IdMwUser.IdLength) ? Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.StringToHex(idMw) : idMw;
            this.idStr = (idMw.Length != IdMwUser.IdLength) ? Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.HexToString(idMw) : idMw;
        }

        public static IdMwUser GetIdMw(string idMw)
        {
            IdMwUser idMwRet = null;
            // Empty input, or text containing ERRORE, yields null instead of an id.
            if (idMw.Length > 0 && !idMw.Contains("ERRORE"))
                idMwRet = new IdMwUser(idMw);

            return idMwRet;
        }


    }
}
