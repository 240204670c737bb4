using System;
using System.Net;
using System.Text;

namespace IllnessCertificate
{
    /// <summary>
    /// Missing from the part: the base of the certificate printers (a printer can serialize its data).
    /// </summary>
    public abstract class CertificatoPrintInfo
    {
        public abstract string SerializeData();
    }

    /// <summary>
    /// Missing from the part: writes a sick-leave certificate as an HTML page. The worker's copy
    /// (soloCopiaLavoratore) leaves out the diagnosis, which only the employer-free INPS copy carries.
    /// </summary>
    public class HtmlPrinter
    {
        private readonly StringBuilder html = new StringBuilder();

        public void StampaCertificato(IllnessCertificateData data, bool annullamento, bool soloCopiaLavoratore)
        {
            html.Clear();
            html.Append("<html><head><meta charset=\"utf-8\"/><title>Certificato di malattia</title></head><body>");
            html.Append("<h2>Certificato di malattia").Append(soloCopiaLavoratore ? " - copia per il lavoratore" : string.Empty).Append("</h2>");
            if (data.Receipt != null)
            {
                Row("Protocollo", data.Receipt.IdCertificato);
                Row("Data ricezione", data.Receipt.DataRicezione.ToString("dd/MM/yyyy HH:mm"));
                if (annullamento && !string.IsNullOrEmpty(data.Receipt.IdAnnullamento))
                    Row("Annullato con protocollo", data.Receipt.IdAnnullamento);
            }
            if (data.Medico != null)
                Row("Medico", data.Medico.Cognome + " " + data.Medico.Nome + " (" + data.Medico.CodiceFiscale + ")");
            if (data.Lavoratore != null)
            {
                Row("Lavoratore", data.Lavoratore.Cognome + " " + data.Lavoratore.Nome);
                Row("Codice fiscale", data.Lavoratore.CodiceFiscale);
            }
            if (data.Residenza != null)
                Row("Residenza", data.Residenza.Via + " " + data.Residenza.NCivico + ", " + data.Residenza.Cap + " " + data.Residenza.Comune + " (" + data.Residenza.Provincia + ")");
            if (data.Reperibilita != null && data.Reperibilita.Indirizzo != null && !string.IsNullOrEmpty(data.Reperibilita.Indirizzo.Via))
                Row("Reperibilità", data.Reperibilita.Cognome + " " + data.Reperibilita.Indirizzo.Via + " " + data.Reperibilita.Indirizzo.NCivico + ", "
                    + data.Reperibilita.Indirizzo.Cap + " " + data.Reperibilita.Indirizzo.Comune);
            Row("Tipo certificato", data.TipoCertificato.ToString());
            Row("Visita", data.TipoVisita.ToString());
            Row("Data rilascio", data.DataRilascio.ToString("dd/MM/yyyy"));
            Row("Prognosi", "dal " + data.DataInizio.ToString("dd/MM/yyyy") + " al " + data.DataFine.ToString("dd/MM/yyyy"));
            if (!soloCopiaLavoratore)
            {
                Row("Diagnosi", data.CodiceDiagnosi);
                Row("Note diagnosi", data.NoteDiagnosi);
            }
            Row("Luogo", data.Luogo);
            html.Append("</table></body></html>");
        }

        private void Row(string label, string value)
        {
            if (html.ToString().IndexOf("<table>", StringComparison.Ordinal) < 0)
                html.Append("<table>");
            html.Append("<tr><td>").Append(WebUtility.HtmlEncode(label)).Append("</td><td>").Append(WebUtility.HtmlEncode(value ?? string.Empty)).Append("</td></tr>");
        }

        public string GetString()
        {
            return html.ToString();
        }
    }
}
