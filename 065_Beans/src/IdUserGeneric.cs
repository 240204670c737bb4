/*
 * Keeps a user identifier as plain text in idStr and derives a hex view from it. Reading IdEsa
 * encodes idStr with Utils.ConvertToHex, and writing it decodes the hex back into idStr with
 * Utils.ConvertHexToString.
 */
using System;
using Beans.Interface;

namespace Beans
{
    public class IdUserGeneric : IIdUser
    {
        
        private string idStr;
        #region Proprieties
        /// <summary>
        /// id in esadecimale
        /// </summary>
        public string IdEsa
        {
            get
            {
                // The null or empty check comes first, because ConvertToHex loops over the string
                // and would throw on null.
                if (String.IsNullOrEmpty(idStr))
                {
                   return String.Empty; 
                }
                return Utils.ConvertToHex(idStr);
            }
            set
            {
                // A null value throws here. An odd-length value gets a leading '0', so "141"
                // becomes "0141".
                idStr = Utils.ConvertHexToString(value);
            }
        }

        public string IdStr
        {
            get { return idStr; }
            set { idStr = value; }
        }
        
        #endregion Proprieties

        public IdUserGeneric()
        {
            idStr = String.Empty;
        }
        public IdUserGeneric(string id)
        {
            idStr = id;
        }
    }
}
