/*
 * Sends a fiscal code and a sync type as a form-encoded POST, with Basic authentication, to a
 * fixed JSON service and returns the response body as text. Any WebException is rethrown as a
 * plain Exception whose message carries the original message and, when the server answered, the
 * error body it sent.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace LibNewRRS
{
    public class ApiCaller
    {
        public string ExecutePostRequest(string codicefiscale, string tipo)
        {
            // Only these two exact, case-sensitive values pass; a null tipo also fails this test
            // and is rejected.
            if (tipo != "NewRRS" && tipo != "X")
                throw new ArgumentException("Il parametro 'tipo' deve essere 'NewRRS' o 'X'");
           
            // Configurazione della richiesta
            string url = "https://services.example/ttweb/json/utils/tiposync.json";
            string username = "admin";
            string password = "<API_PASSWORD>";

            // Codifica per l'autenticazione Basic
            string authHeader = Convert.ToBase64String(Encoding.ASCII.GetBytes(username + ":" + password));

            // Prepara i dati del form
            string postData = $"codicefiscale={Uri.EscapeDataString(codicefiscale)}&tipo={Uri.EscapeDataString(tipo)}";

            try
            {
                // Crea la richiesta
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";

                // Aggiungi l'intestazione di autenticazione
                request.Headers["Authorization"] = "Basic " + authHeader;

                // Scrivi i dati nella richiesta
                using (StreamWriter writer = new StreamWriter(request.GetRequestStream()))
                {
                    writer.Write(postData);
                }

                // Ottieni la risposta
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (WebException e)
            {
                // Response is set when the server returned an HTTP error status, such as 401 or
                // 500, and is null for failures with no reply, such as a timeout or a name that
                // does not resolve.
                if (e.Response != null)
                {
                    using (Stream stream = e.Response.GetResponseStream())
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        string errorResponse = reader.ReadToEnd();
                        throw new Exception($"Errore nella chiamata API: {e.Message} - Risposta: {errorResponse}");
                    }
                }
                throw new Exception($"Errore nella chiamata API: {e.Message}");
            }
        }
    }
}
