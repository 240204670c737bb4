/*
 * Print creates an HtmlPrinter, has it lay out the certificate using the annulment and worker-copy
 * flags, and returns its text.
 */
namespace IllnessCertificate
{
	using System.Xml.Serialization;

	using System.Web.Services;
	using System.Web.Services.Protocols;

	public partial class IllnessCertificatePrinter : CertificatoPrintInfo {

		private string _html;
        private int _bestRowCount;

        /// <summary>
        /// Returns empty text, so this printer serializes nothing.
        /// </summary>
        public override string SerializeData() {
			return string.Empty;
		}

        public string Print(IllnessCertificateData data, bool soloCopiaLavoratore, bool annullamento)
        {
			HtmlPrinter htmlPrinter = new HtmlPrinter();
            htmlPrinter.StampaCertificato(data, annullamento,soloCopiaLavoratore);
			return htmlPrinter.GetString();
		}
    }
}
