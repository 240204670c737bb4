/*
 * Serializable holder for a facility's namespace id, universal id and universal id type, set as a
 * group through the constructor or one by one through the property setters.
 */
using System;
using DK = It.Eim.Logging;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Data.OleDb;


namespace Eu.Teltaza.X1V1Gateway
{
	[Serializable()]
	public class AssigningFacility
	{
        public string NamespaceID { get; set; }
        public string UniversalID { get; set; }
        public string UniversalIDType { get; set; }

        public AssigningFacility() { }

        public AssigningFacility(string namespaceId, string universalId, string universalIdType)
        {
            this.NamespaceID = namespaceId;
            this.UniversalID = universalId;
            this.UniversalIDType = universalIdType;
        }
		
	}

}
