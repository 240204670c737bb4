/*
 * An identifier that stores only its plain text form and derives the hex form each time IdEsa is
 * read. Equality and hashing both use that plain text, so two instances with the same text count
 * as the same key.
 */
namespace Beans
{
    public class IdMwGeneric : global::Beans.Interface.IIdMw
    {
        private string idStr = string.Empty;

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            IdMwGeneric otherIdMw = obj as IdMwGeneric;
            // The cast to object makes this a reference check, so any == operator defined for the
            // type is bypassed.
            if ((object)otherIdMw == null)
                return false;
            else
                return (this.idStr == otherIdMw.IdStr);
        }

        public override int GetHashCode()
        {
            return this.idStr.GetHashCode();
        }

        public string IdEsa
        {
            get
            {
                // An empty or null id gives an empty IdEsa without calling the conversion.
                if (string.IsNullOrEmpty(idStr))
                    return string.Empty;

                return Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.StringToHex(idStr);
            }
            // The setter stores the converted text, so after IdEsa is set, IdStr returns the plain
            // form.
            set { this.idStr = Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.HexToString(value); }
        }

        public string IdStr
        {
            get { return this.idStr; }
            set { this.idStr = value; }
        }

        public global::Beans.Interface.IIdMw EncryptedId { get { return this; } }

        public string IdClrStr { get { return this.IdStr; } }

        public IdMwGeneric()
        {
            this.idStr = string.Empty;
        }

        public IdMwGeneric(string id)
        {
            this.idStr = id;
        }
    }
}
