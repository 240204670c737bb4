using System;
using System.Collections.Generic;
using DK = It.Eim.Logging;
using System.Security;

namespace Eu.Teltaza.X1V1Gateway
{
	[Serializable()]	
	public class X1V1RoleList : List<X1V1Role>
	{

    }

    [Serializable()]
    public class X1V1Role
    {
		/// <summary>
		/// The separator between role name and operative unit inside an LDAP cn value. It is
		/// matched case-insensitively.
		/// </summary>
		internal const string ROLE_OPERATIVEUNIT_SEPARATOR = "_UO_";
		
        #region Properties
        public string UO { get; set; }
        public string RoleName { get; set; }
        public string LDAPRole { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// All three fields start empty rather than null.
        /// </summary>
        public X1V1Role()
        {
            this.RoleName = String.Empty;
            this.UO = String.Empty;
            this.LDAPRole = String.Empty;
        }

        public X1V1Role(string roleName, string UO)
        {
            this.RoleName = roleName;
            this.UO = UO;
            this.LDAPRole = String.Empty;
        }

        /// <summary>
        /// Parses a role from an LDAP string such as "cn=Medico_UO_COD01,ou=x", which gives
        /// RoleName "Medico" and UO "COD01". LDAPRole always keeps the raw input.
        /// </summary>
        internal X1V1Role(string LDAPString)
        {
            LDAPRole = LDAPString;

            // Default value
            RoleName = String.Empty;
            UO = String.Empty;

            // recuperaimo lo specifico ruolo
            try
            {
                string parsedRoleString = String.Empty;

                // Ricerchiamo l'indicazione del ruolo specifico
                string equalSign = "cn";
                int indx = -1;
                // Only the first "cn" occurrence is used, and the value runs from the next '=' to
                // the next ','. Without a trailing comma Substring throws, and the empty defaults
                // remain.
                if ((indx = LDAPString.IndexOf(equalSign)) >= 0)
                {
                    // Estraiamo il valore formattato RUOLO_UO_CODICEUO
                    int j = LDAPString.IndexOf('=', indx) + 1;
                    parsedRoleString = LDAPString.Substring(j, LDAPString.IndexOf(',', indx) - j);
                    parsedRoleString = parsedRoleString.Trim();

                    /* La variabile serve per poter ritagliare UO e ROLE grazie ad una
                    * stringa maiuscola QUALSIASI nome di ruolo è ammesso nelle stringhe
                    * di ricerca ma deve necessariamente possedere '_UO_'
                    *      - Es. medico primario cardiologo_UO_COD_OU_01
                    */

                    string sourceUpper = parsedRoleString.ToUpper();
					// The separator is searched in an upper-cased copy, so "_uo_" also matches,
					// while the slices keep the original casing.
					string _UO_string = ROLE_OPERATIVEUNIT_SEPARATOR;

                    // Indice della stringa che contiene '_UO_'
                    int _UO_Index = sourceUpper.IndexOf(_UO_string);

                    // Il ruolo fornito ha un UO ?
                    if (_UO_Index > 0)
                    {
                        // The check requires index > 0, so a value that starts with the separator
                        // is kept whole as RoleName and UO stays empty.
                        UO = parsedRoleString.Substring(_UO_Index + _UO_string.Length);
                        RoleName = parsedRoleString.Substring(0, _UO_Index);
                    }
                    else
                        RoleName = parsedRoleString;
                }

            }
            catch
            {

            }

        }
        #endregion
    }
}
