/*
 * Serializable pair holding an organization id together with the code that states its identifier
 * type.
 */
using System;
using DK = It.Eim.Logging;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Data.OleDb;

namespace Eu.Teltaza.X1V1Gateway
{
	[Serializable()]
	public class Organization
	{
        public string IdentifierTypeCode { get; set; }
        public string OrganizationId { get; set; }
	}
}
