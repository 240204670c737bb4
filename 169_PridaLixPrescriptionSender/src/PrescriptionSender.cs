/*
 * Creates a CDA document, signs it and registers it with the service, retrying the whole sequence
 * on communication, timeout, web and cryptographic errors. InviaConTimeout runs Invia on a pool
 * thread and turns cancellation into a TimeoutException. Invia holds the cross-process token lock
 * from TokenAccessCoordinator for all attempts, including the waits between them. Each attempt
 * calls Main.CreaCda, then Main.SignCda, then InviaAlServizio. Errors that end the retries become
 * a failed PrescriptionResult, while cancellation is thrown back to the caller.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Polly;
using Polly.Retry;

namespace PridaLix.Prescription.Sender
{
    /// <summary>
    /// Classe per l'invio delle prescrizioni tramite job isolato
    /// </summary>
    public class PrescriptionSender
    {
        /// <summary>
        /// Never changes after construction, so every retry attempt rebuilds the CDA from the same
        /// values.
        /// </summary>
        private readonly PrescriptionParameters _parametri;
        /// <summary>
        /// Retries only the four listed exception types, so an InvalidOperationException ends the
        /// attempts at once. The waits are 2^attempt seconds (2 s, 4 s, 8 s), which allows up to
        /// four attempts and 14 s of sleeping.
        /// </summary>
        private readonly RetryPolicy _retryPolicy;

        public PrescriptionSender(PrescriptionParameters parametri)
        {
            // A null here fails at construction rather than later inside the retry lambda.
            _parametri = parametri ?? throw new ArgumentNullException(nameof(parametri));

            // Configurazione retry policy con backoff esponenziale
            _retryPolicy = Policy
                .Handle<CommunicationException>()
                .Or<TimeoutException>()
                .Or<System.Net.WebException>()
                .Or<CryptographicException>()
                .WaitAndRetry(
                    retryCount: 3,
                    sleepDurationProvider: retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)),
                    onRetry: (exception, timeSpan, retryCount, context) =>
                    {
                        // Polly calls this before each sleep, with retryCount running from 1 to 3
                        // and timeSpan holding that wait.
                        LogRetry(retryCount, exception, timeSpan);
                    });
        }

        /// <summary>
        /// Invia la prescrizione con timeout
        /// </summary>
        public PrescriptionResult InviaConTimeout(int timeoutSeconds)
        {
            // The timer starts here, so the limit covers the wait for the token lock as well as
            // every retry and its sleep.
            using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds)))
            {
                try
                {
                    // Blocks until Invia returns. Cancellation is only seen at the
                    // ThrowIfCancellationRequested checks, so a blocking CDA, sign or service call
                    // runs to its end before the timeout takes effect. A cancel before the task
                    // starts also faults .Result with a cancellation.
                    return Task.Run(() => Invia(cts.Token), cts.Token).Result;
                }
                catch (AggregateException ae) when (ae.InnerException is OperationCanceledException)
                {
                    // A cancellation that escapes Invia, whether from a token check or from
                    // Task.Run itself, reaches Program as a TimeoutException and so maps to exit
                    // code 4.
                    throw new TimeoutException($"Operazione interrotta dopo {timeoutSeconds} secondi");
                }
                catch (AggregateException ae) when (ae.InnerException != null)
                {
                    // Propaga l'eccezione interna per preservare il tipo originale
                    throw ae.InnerException;
                }
            }
        }

        /// <summary>
        /// Metodo principale di invio con retry policy
        /// </summary>
        private PrescriptionResult Invia(CancellationToken cancellationToken)
        {
            // Only the failure paths fill this beyond Success; on the success path the fields are
            // set after the policy returns.
            var risultato = new PrescriptionResult();

            // These are declared outside the lambda, so each attempt overwrites them and the
            // values from the last attempt remain.
            byte[] cda2_signed = null;
            string cda2 = string.Empty;

            // Acquisisce il lock globale per evitare accessi concorrenti al token
            using (TokenAccessCoordinator.AcquireTokenAccess(timeoutSeconds: 30))
            {
                try
                {
                    // This check lets a timeout that ran out while waiting for the lock stop the
                    // send before any CDA is built.
                    cancellationToken.ThrowIfCancellationRequested();

                    LoggerSist.Debug("Esecuzione retry policy...");

                    // Execute reruns the whole lambda, so a send failure in step 3 causes the CDA
                    // to be recreated and signed again before the next try.
                    _retryPolicy.Execute(() =>
                    {
                        cancellationToken.ThrowIfCancellationRequested();

                        // PASSO 1: Creazione CDA
                        LoggerSist.Debug("PASSO 1: Creazione CDA...");
                        cda2 = Main.CreaCda(
                            _parametri.PublImpegnativa,
                            _parametri.IdRicetta,
                            _parametri.CodAutenticazione,
                            _parametri.MaggiorTutela,
                            _parametri.NomeMedico,
                            _parametri.CognomeMedico,
                            _parametri.CodiceAsl,
                            _parametri.CodiceMedicoPrescrittore,
                            _parametri.IsNSSN,
                            _parametri.Base64Pdf,
                            _parametri.ProtocolloTransazione);

                        // An empty CDA throws InvalidOperationException, which the policy does not
                        // retry, so it goes straight to the SEND_ERROR result.
                        if (string.IsNullOrEmpty(cda2))
                        {
                            throw new InvalidOperationException("Creazione CDA fallita: documento vuoto");
                        }

                        LoggerSist.Info($"CDA creato - Lunghezza: {cda2.Length} caratteri");
                        // Math.Min keeps Substring within bounds; for example, a 320-character CDA
                        // is logged whole, and a 2000-character one is cut to 500.
                        LoggerSist.Verbose($"CDA (primi 500 caratteri): {cda2.Substring(0, Math.Min(500, cda2.Length))}...");

                        cancellationToken.ThrowIfCancellationRequested();

                        // PASSO 2: Firma CDA
                        LoggerSist.Debug("PASSO 2: Firma CDA...");
                        // A CryptographicException thrown while signing is on the retry list, so
                        // the send is attempted again after the backoff wait.
                        cda2_signed = Main.SignCda(cda2);

                        if (cda2_signed == null || cda2_signed.Length == 0)
                        {
                            throw new InvalidOperationException("Firma CDA fallita: documento firmato vuoto");
                        }

                        LoggerSist.Info($"CDA firmato - Dimensione: {cda2_signed.Length} bytes");

                        cancellationToken.ThrowIfCancellationRequested();

                        // PASSO 3: Invio al servizio
                        LoggerSist.Debug("PASSO 3: Invio al servizio SIST...");
                        InviaAlServizio(cda2_signed, cancellationToken);

                        LoggerSist.Info($"CDA inviato con successo - NSSN: {_parametri.IsNSSN}");
                    });

                    // Success is set only after Execute returns without an exception, so reaching
                    // this line means one attempt finished all three steps.
                    risultato.Success = true;
                    // NRE and IdentificativoPrescrizione both echo the input IdRicetta, and
                    // Versione is a fixed string.
                    risultato.NRE = _parametri.IdRicetta;
                    risultato.IdentificativoPrescrizione = _parametri.IdRicetta;
                    risultato.Versione = "1.0";

                    LoggerSist.Debug("Invio completato con successo");
                    return risultato;
                }
                catch (TimeoutException ex)
                {
                    // This catches a TimeoutException that escapes the retry policy after its last
                    // attempt and returns it as a TOKEN_BUSY result instead of throwing.
                    LoggerSist.Error($"Timeout acquisizione token: {ex.Message}");
                    risultato.Success = false;
                    risultato.ErrorCode = "TOKEN_BUSY";
                    risultato.ErrorMessage = ex.Message;
                    return risultato;
                }
                catch (OperationCanceledException)
                {
                    // Rethrowing lets InviaConTimeout turn the cancellation into a
                    // TimeoutException.
                    LoggerSist.Error("Operazione annullata");
                    throw;
                }
                catch (Exception ex)
                {
                    // This catches the rest, including non-retried errors and retried errors after
                    // the last attempt, and returns them as SEND_ERROR with the stack trace.
                    LoggerSist.Error($"Errore durante invio: {ex.Message}");
                    LoggerSist.Verbose($"StackTrace: {ex.StackTrace}");
                    risultato.Success = false;
                    risultato.ErrorCode = "SEND_ERROR";
                    risultato.ErrorMessage = ex.Message;
                    risultato.StackTrace = ex.StackTrace;
                    return risultato;
                }
            } // Il lock viene rilasciato automaticamente qui
        }

        /// <summary>
        /// Logga il tentativo di retry
        /// </summary>
        private void LogRetry(int retryCount, Exception exception, TimeSpan timeSpan)
        {
            // The "/3" in the message is written separately from the retryCount: 3 setting, so the
            // two must be changed together.
            LoggerSist.Info($"RETRY {retryCount}/3 - Errore: {exception.Message}. Nuovo tentativo tra {timeSpan.TotalSeconds}s...");
            LoggerSist.Verbose($"Eccezione completa: {exception}");
        }

        /// <summary>
        /// Invia il CDA firmato al servizio PridaLix
        /// </summary>
        private void InviaAlServizio(byte[] cda2_signed, CancellationToken ct)
        {
            // This is the last cancellation check before the service call, which cannot be
            // interrupted once it starts.
            ct.ThrowIfCancellationRequested();

            // Inizializza e invia
            var main = new Main();
            // The literal arguments are passed positionally; their meaning is defined by
            // Main.InizializzaPridaLix.
            main.InizializzaPridaLix(
                _parametri.CodiceFiscaleOperatore,
                _parametri.CodiceRegionaleMedico,
                _parametri.CodiceAsl,
                false,
                null,
                null,
                true); // SkipSist = true perché siamo già nel Sender

            // The service receives the signed bytes as Base64 text, not the raw byte array.
            string base64Cda2 = Utility.ToBase64(cda2_signed);

            // A registration outcome other than OK is raised as an error.
            string esito;
            // Both branches take the same arguments and differ only in the registration method
            // called.
            if (_parametri.IsNSSN)
            {
                esito = main.Servizi.SetRegistraPrescrizioneNSSN(
                    base64Cda2,
                    _parametri.FseOscurata,
                    _parametri.Tutela);
            }
            else
            {
                esito = main.Servizi.New_SetRegistraPrescrizione(
                    base64Cda2,
                    _parametri.FseOscurata,
                    _parametri.Tutela);
            }
            // This error is not on the retry list, so a rejection ends the send with SEND_ERROR
            // and no further attempts.
            if (esito != "OK")
                throw new InvalidOperationException("Prescrizione non accettata dal servizio SIST: " + esito);
        }
    }
}
