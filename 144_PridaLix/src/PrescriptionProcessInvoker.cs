// Hands one prescription to the PridaLix.Prescription.Sender.exe program (169) in its own process,
// as SistNorvatec does when the mw_gate setting asks for it: the parameters travel as Base64 JSON
// in the shape of the sender's PrescriptionParameters. Missing from the repo; written from the
// call in SistNorvatec and the sender's command line.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using log4net;

namespace PridaLix
{
    public class PrescriptionProcessInvoker
    {
        public const string SenderExe = "PridaLix.Prescription.Sender.exe";
        private readonly ILog logger;

        public PrescriptionProcessInvoker(ILog logger)
        {
            this.logger = logger ?? LogManager.GetLogger(typeof(PrescriptionProcessInvoker));
        }

        /// <summary>Starts the sender; with attendi it waits up to timeoutSeconds and returns its exit code, else -1.</summary>
        public int InviaPrescrizione(string codAutenticazione, string idRicetta, string nomeMedico, string cognomeMedico,
            string publImpegnativa, string codiceFiscaleOperatore, string codiceAsl, string codiceMedicoPrescrittore,
            bool isNSSN, string base64Pdf, string protocolloTransazione, string xmlParams, string codiceRegionaleMedico,
            string configPath, bool fseOscurata, bool tutela, string maggiorTutela, int timeoutSeconds, bool attendi)
        {
            var parameters = new
            {
                PublImpegnativa = publImpegnativa,
                IdRicetta = idRicetta,
                CodAutenticazione = codAutenticazione,
                MaggiorTutela = maggiorTutela,
                NomeMedico = nomeMedico,
                CognomeMedico = cognomeMedico,
                CodiceAsl = codiceAsl,
                CodiceMedicoPrescrittore = codiceMedicoPrescrittore,
                IsNSSN = isNSSN,
                Base64Pdf = base64Pdf,
                ProtocolloTransazione = protocolloTransazione,
                FseOscurata = fseOscurata,
                Tutela = tutela,
                ConfigPath = configPath,
                CodiceFiscaleOperatore = codiceFiscaleOperatore,
                CodiceRegionaleMedico = codiceRegionaleMedico,
                TimeoutSeconds = timeoutSeconds,
                XmlParams = xmlParams
            };
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(parameters);
            string exe = Path.Combine(Path.GetDirectoryName(typeof(PrescriptionProcessInvoker).Assembly.Location), SenderExe);

            var psi = new ProcessStartInfo(exe, Convert.ToBase64String(Encoding.UTF8.GetBytes(json)))
            {
                UseShellExecute = false,
                CreateNoWindow = true
            };
            logger.Info($"Avvio {SenderExe} per la ricetta {idRicetta}");
            using (var process = Process.Start(psi))
            {
                if (!attendi)
                    return -1;
                if (!process.WaitForExit(Math.Max(1, timeoutSeconds) * 1000 + 5000))
                {
                    process.Kill();
                    throw new TimeoutException($"{SenderExe} non ha terminato entro {timeoutSeconds} s");
                }
                logger.Info($"{SenderExe} terminato con codice {process.ExitCode}");
                return process.ExitCode;
            }
        }
    }
}
