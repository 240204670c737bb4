/*
 * Describes a user role as a role name plus an operative unit. It is built from the two parts
 * directly or by parsing an LDAP string whose OU value joins them with the _UO_ separator, and it
 * keeps that LDAP string too.
 */
using System;

namespace Eu.Teltaza.BrisaRex
{
	[Serializable]
	public class DalbenoRole
	{
		internal const string ROLE_OPERATIVEUNIT_SEPARATOR = "_UO_";

		private string operativeUnit;
		private string roleName;
		private string ldapRole;

		public string UO
		{
			get
			{
				return this.operativeUnit;
			}
			set
			{
				this.operativeUnit = value;
			}
		}

		public string RoleName
		{
			get
			{
				return this.roleName;
			}
			set
			{
				this.roleName = value;
			}
		}

		public string LDAPRole
		{
			get
			{
				return this.ldapRole;
			}
			set
			{
				this.ldapRole = value;
			}
		}

		public DalbenoRole()
		{
			this.RoleName = string.Empty;
			this.UO = string.Empty;
			this.LDAPRole = string.Empty;
		}

		public DalbenoRole(string roleName, string UO)
		{
			this.RoleName = roleName;
			this.UO = UO;
			this.LDAPRole = string.Empty;
		}

		/// <summary>
		/// Takes the value of the first OU= component up to the next comma, trims it, and splits it
		/// at the first _UO_, found ignoring case. For example, OU=Nurse_uo_Ward3 gives RoleName
		/// Nurse and UO Ward3. With no separator, or one at position 0, the whole value becomes
		/// RoleName. A missing comma or null input throws inside the try and is swallowed, leaving
		/// both parts empty.
		/// </summary>
		internal DalbenoRole(string LDAPString)
		{
			this.LDAPRole = LDAPString;
			this.RoleName = string.Empty;
			this.UO = string.Empty;
			try
			{
				string text = string.Empty;
				string text2 = "OU=";
				int start = -1;
				if ((start = LDAPString.IndexOf(text2)) >= 0)
				{
					int num = LDAPString.IndexOf('=', start) + 1;
					text = LDAPString.Substring(num, LDAPString.IndexOf(',', start) - num);
					text = text.Trim();
					string upperText = text.ToUpper();
					string text3 = "_UO_";
					int num2 = upperText.IndexOf(text3);
					if (num2 > 0)
					{
						this.UO = text.Substring(num2 + text3.Length);
						this.RoleName = text.Substring(0, num2);
					}
					else
					{
						this.RoleName = text;
					}
				}
			}
			catch
			{
			}
		}
	}
}
