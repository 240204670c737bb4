// Added: the SISS (Lombardy) sender of illness certificates the forms call when frmMain.SissActive is set, missing from
// the first commit. SissUtils builds the GCM request envelope; it goes, as the SISS therapy plans (089) send theirs,
// to the host's SISS session (SISS.SissCom, SISS_CONSUME) over the host bus, which consumes it on the SISS middleware.
// The answer carries the certificate's id (or its cancellation id), or an esitoNegativo with its exceptions.
using System.Linq;
using System.Xml.Linq;
using Elvetia.Millewin.Contract;
using IllnessCertificate;

namespace MilleACN.SissTranslate
{
    public class CertificatoMalattia
    {
        /// <summary>
        /// Sends the certificate (action COMPILE, MODIFY or DELETE) and keeps the receipt on data; a refusal throws
        /// an IllnessCertificateException with SISS's error and exceptions, as 188's client does with INPS's.
        /// </summary>
        public void _send_data_to_siss(IllnessCertificateData data, string action, string idPaziente, IMillewin millewin, out bool succeeded)
        {
            succeeded = false;
            XElement risposta = XDocument.Parse(Utility.NorvatecNotificationHelper.NotificaEvento("SISS_CONSUME", SissUtils.GenerateXml(data, action, millewin), "", 30000)).Root;
            XElement negativo = risposta.Descendants("esitoNegativo").FirstOrDefault();
            if (negativo != null)
            {
                var esito = new EsitoNegativo { CodiceErrore = (string)negativo.Element("codiceErrore"), DescErrore = (string)negativo.Element("descErrore") };
                esito.Eccezioni.AddRange(negativo.Elements("eccezione").Select(e => new Eccezione { Codice = (string)e.Element("codice"), Descrizione = (string)e.Element("descrizione"), NomeCampo = (string)e.Element("nomeCampo") }));
                throw new IllnessCertificateException(IllnessCertificateErrorType.InvalidCertificate,
                    string.Join("\n", new[] { esito.CodiceErrore + " " + esito.DescErrore }.Concat(esito.Eccezioni.Select(e => e.Codice + " " + e.Descrizione + " (" + e.NomeCampo + ")"))));
            }
            XElement ricevuta = risposta.Descendants("ricevuta").First();
            Receipt receipt = data.Receipt ?? new Receipt();
            if (SissUtils.ACTION_DELETE.Equals(action))
                receipt.IdAnnullamento = (string)ricevuta.Element("idAnnullamento");
            else
            {
                if (SissUtils.ACTION_MODIFY.Equals(action))
                    receipt.IdVecchioCertificato = receipt.IdCertificato;
                receipt.IdCertificato = (string)ricevuta.Element("idCertificato");
            }
            receipt.DataRicezione = System.DateTime.ParseExact((string)ricevuta.Element("dataRicezione"), "yyyyMMddHHmmss", null);
            data.Receipt = receipt;
            succeeded = true;
        }
    }
}
