/*
 * A serializable holder for three strings: a namespace ID, a universal ID and that ID's type. They
 * can be set one at a time through the properties or all together through the three-argument
 * constructor.
 */
using System;

namespace Eu.Teltaza.BrisaRex {
	[Serializable()]
	public class AssigningAuthority {
		private string _namespaceID;
		private string _universalID;
		private string _universalIDType;

		public string NamespaceID {
			get {
				return _namespaceID;
			}
			set {
				_namespaceID = value;
			}
		}

		public string UniversalID {
			get {
				return _universalID;
			}
			set {
				_universalID = value;
			}
		}

		public string UniversalIDType {
			get {
				return _universalIDType;
			}
			set {
				_universalIDType = value;
			}
		}

		/// <summary>
		/// Leaves all three values null.
		/// </summary>
		public AssigningAuthority() { }

		public AssigningAuthority(string namespaceId, string universalId, string universalIdType) {
			NamespaceID = namespaceId;
			UniversalID = universalId;
			UniversalIDType = universalIdType;
		}
    }
}
