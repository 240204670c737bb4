/*
 * Serializable value holder for a coded agency entry: an identifier and text under a named code
 * system, an alternate identifier and text under a second system, a version id for each system and
 * the original text.
 */
using System;
using DK = It.Eim.Logging;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Data.OleDb;


namespace Eu.Teltaza.X1V1Gateway
{
	[Serializable()]
	public class AssigningAgency
	{
        public string Identifier { get; set; }
        public string Text { get; set; }
        public string NameCodSystem { get; set; }
        public string AlternateId { get; set; }
        public string AlternateText { get; set; }
        public string NameAlternCodSystem { get; set; }
        public string CodSystemVerId { get; set; }
        public string AlternCodSystemVerId { get; set; }
        public string OriginalText { get; set; }

		/// <summary>
		/// Leaves every property null, so callers fill only the fields they have.
		/// </summary>
		public AssigningAgency() { }

        /// <summary>
        /// Copies each remaining argument into the property of the same name, null values included.
        /// </summary>
        public AssigningAgency(string identifier, string text, string universalIdType, string nameCodSystem, string alternateId, string alternateText, string nameAlternCodSystem, string codSystemVerId, string alternCodSystemVerId, string originalText)
        {
            this.Identifier = identifier;
            this.Text = text;
            this.NameCodSystem = nameCodSystem;
            this.AlternateId = alternateId;
            this.AlternateText = alternateText;
            this.NameAlternCodSystem = nameAlternCodSystem;
            this.CodSystemVerId = codSystemVerId;
            this.AlternCodSystemVerId = alternCodSystemVerId;
            this.OriginalText = originalText;
        }
    }
}
