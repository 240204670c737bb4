/*
 * Serializable practitioner record: a list of identifiers, each an id with its type code, plus an
 * optional validity window given by nullable effective and expiration dates.
 */
using System;
using System.Collections.Generic;
using DK = It.Eim.Logging;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Data.OleDb;

namespace Eu.Teltaza.X1V1Gateway
{
	[Serializable()]
	public class Practitioner
	{
        public List<PractitionerIdentifier> IdList { get; set; }
        public DateTime? EffectiveDate { get; set; }
        public DateTime? ExpirationDate { get; set; }

        /// <summary>
        /// Starts the list with exactly one identifier built from the arguments; both dates default
        /// to null.
        /// </summary>
        public Practitioner(string id, string identifierTypeCode, DateTime? effectiveDate = null, DateTime? expirationDate = null)
        {
            this.IdList = new List<PractitionerIdentifier>();
            IdList.Add(new PractitionerIdentifier(id, identifierTypeCode));
            this.EffectiveDate = effectiveDate;
            this.ExpirationDate = expirationDate;
        }

        /// <summary>
        /// Creates an empty identifier list, so IdList is non-null after either constructor.
        /// </summary>
        internal Practitioner()
        {
            this.IdList = new List<PractitionerIdentifier>();
        }

    }	
	
	
	[Serializable()]
	public class PractitionerIdentifier
	{
        public string ID { get; set; }
        public string IdentifierTypeCode { get; set; }

        public PractitionerIdentifier(string id, string identifierTypeCode)
        {
            this.ID = id;
            this.IdentifierTypeCode = identifierTypeCode;
        }
    }

}
