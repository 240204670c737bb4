/*
 * Signs byte arrays with a smart-card key reached through a PKCS#11 library and returns CMS
 * signatures that embed a certificate path built from the token's certificates plus CA
 * certificates copied from the current user's Windows certificate stores into a local folder. The
 * public entry SignWithBit4OpkiWithMutex runs SignWithBit4Opki inside a SmartcardWorker under
 * Polly retry and timeout policies. SignWithBit4Opki reads token and key identifiers through
 * GetCertificatesCached, then signs through a persistent generator created once by
 * InitializeGenerator. Static state is shared across calls: the generator and its
 * device-certificate cache under _generatorLock, and the token list keyed by PIN under
 * _certificatesLock. ResetPersistentGenerator clears both, so the next call reconnects,
 * re-enumerates the token and refreshes the CA folder.
 */
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using Net.Pkcs11Interop.HighLevelAPI;
using Net.Pkcs11Interop.HighLevelAPI.MechanismParams;
using Net.Pkcs11Interop.HighLevelAPI80;
using Net.Pkcs11Interop.X509Store;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Esf;
using Org.BouncyCastle.Asn1.Ess;
using Org.BouncyCastle.Asn1.Ocsp;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.X509.Qualified;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Utilities.Encoders;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Extension;
using Polly;
using Polly.Timeout;
using System;
using System;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO;
using System;
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Generic;
using System;
using PridaLix.ServiceConnector;
using Log = PridaLix.ServiceConnector.Logger;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;


namespace PridaLix.ServiceConnector
{
    /// <summary>
    /// All members are static, so every caller in the process shares one generator, one certificate
    /// cache and one CA folder.
    /// </summary>
    public class Sicurezza
    {
        /// <summary>
        /// Created on first use by InitializeGenerator and reused by later signatures until
        /// ResetPersistentGenerator logs it out and disposes it.
        /// </summary>
        private static Pkcs7SignatureGenerator.Pkcs7SignatureGenerator _persistentGenerator = null;
        /// <summary>
        /// Guards creation and teardown of _persistentGenerator, together with the
        /// device-certificate fields that ResetPersistentGenerator clears.
        /// </summary>
        private static object _generatorLock = new object();
        /// <summary>
        /// Guards _cachedCertificatesInfo and _cachedPin, which are always read and written as a
        /// pair.
        /// </summary>
        private static object _certificatesLock = new object();
        /// <summary>
        /// Token and key identifiers from the last successful enumeration; callers use only the
        /// first entry.
        /// </summary>
        private static List<(string serial, string label, string keyLabel, string keyId, string issuer)> _cachedCertificatesInfo = null;
        /// <summary>
        /// PIN used for the last successful enumeration; a call with a different PIN forces a new
        /// one.
        /// </summary>
        private static string _cachedPin = null;
        /// <summary>
        /// Relative path, so it resolves against the process's current working directory.
        /// </summary>
        private static string certFolder = "MidaTix\\CA_Certificates";

        /// <summary>
        /// Set only after both the signing certificate and the full list were read, so a failed
        /// read leaves it false and the next call retries.
        /// </summary>
        private static bool _deviceCertificatesCached = false;
        private static byte[] _cachedSigningCertificate = null;
        private static List<byte[]> _cachedAllCertificates = null;

        /// <summary>
        /// Evaluated during type initialization; if no library is found, the FileNotFoundException
        /// surfaces as a TypeInitializationException on first use of the class, and the class stays
        /// unusable for the rest of the process.
        /// </summary>
        private static string pkcs11LibraryPath = GetAvailablePkcs11Library();


        private static string GetAvailablePkcs11Library()
        {
            // Candidates are probed in array order and the first file that exists wins, so earlier
            // entries take priority when several middleware copies are installed.
            string[] pkcs11Paths = {
                "c:\\windows\\SYSTEM32\\bit4xpki.dll",
                "c:\\Program Files\\Bit4Id\\Universal Middleware\\bit4xpki.dll",
                "c:\\windows\\SYSTEM32\\bit4csp2.dll",
                "c:\\windows\\SYSTEM32\\bit4opki.dll"
            };

            foreach (string path in pkcs11Paths)
            {
                if (File.Exists(path))
                {
                    return path;
                }
            }

            throw new FileNotFoundException("Nessuna libreria PKCS#11 Bit4id trovata. Installare il middleware Bit4id Universal.");
        }


        /// <summary>
        /// Signs through the persistent-session path using the first token entry from
        /// GetCertificatesCached; if that list is empty, indexing it throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static byte[] SignWithBit4Opki(byte[] data, string pin)
        {

            int size = 0;
            // Fetching the identifiers first also refreshes the CA folder that is passed below as
            // certsDir.
            var certificatesInfo = GetCertificatesCached(pin);
            byte[] dataToSign = data;
            byte[] signature = null;
            if (size != 0)
                signature = SignWithPkcs11SmartCardSigner(dataToSign, pin);
            else
                signature = SignDocumentWithBit4IdAndPersistentSessionSync(dataToSign, pin, certificatesInfo[0].serial, certificatesInfo[0].label, certificatesInfo[0].keyLabel, certificatesInfo[0].keyId, certFolder);
            return signature;

        }

        /// <summary>
        /// Serializes signing through a SmartcardWorker and bounds each try with a timeout. Worst
        /// case: per worker, three 15-second timed attempts plus 0.5 s and 1 s waits, about 46.5 s;
        /// with two workers, about 93 s before the final TimeoutRejectedException escapes.
        /// </summary>
        public static byte[] SignWithBit4OpkiWithMutex(byte[] data, string pin)
        {

            // policies
            var retry = Policy.Handle<Exception>()
                .WaitAndRetry(new[] { TimeSpan.FromMilliseconds(500), TimeSpan.FromSeconds(1) },
                              (ex, d, i, ctx) => { /* no logs */ });

            // The pessimistic strategy makes the caller stop waiting after 15 seconds and throw
            // TimeoutRejectedException even if the delegate ignores cancellation; the abandoned
            // work is not stopped by the policy.
            var timeout = Policy.Timeout<byte[]>(
               TimeSpan.FromSeconds(15), TimeoutStrategy.Pessimistic);

            // 2 tentativi: il secondo dopo ricrea il worker
            for (int attempt = 0; attempt < 2; attempt++)
            {
                // The name uses the Windows Global\ kernel-object namespace, which spans all
                // sessions on the machine rather than only the current one.
                var worker = new SmartcardWorker("Global\\Bit4idSmartcardMutex");
                // The retry policy handles every Exception, including the timeout's
                // TimeoutRejectedException, so up to three attempts run on the same worker before
                // anything reaches the catch below. Non-timeout errors that survive the retries
                // propagate out of the loop directly.
                try
                {
                    // ordine: retry avvolge timeout
                    return retry.Wrap(timeout).Execute(() =>
                        worker.Run(() => SignWithBit4Opki(data, pin)));
                }
                catch (TimeoutRejectedException)
                {
                    // After the first worker times out on all its retries, the loop disposes it
                    // and builds a new one; a timeout on the second worker is rethrown to the
                    // caller.
                    if (attempt == 1) throw;
                    // altrimenti: ciclo → worker viene ricreato
                }
                finally { worker?.Dispose(); }
            }

            throw new InvalidOperationException("smartcard: firma non riuscita dopo recreate");
        }

        #region SignUsbCertificate

        /// <summary>
        /// Reads the signing certificate and the full certificate list from the device once and
        /// stores them in the static cache; later calls with the flag already set do nothing.
        /// </summary>
        private static void CacheDeviceCertificates(Pkcs7SignatureGenerator.Pkcs7SignatureGenerator generator)
        {
            if (!_deviceCertificatesCached && generator != null)
            {
                try
                {
                    _cachedSigningCertificate = generator.GetSigningCertificate();
                    // The short pause separates two consecutive device reads.
                    System.Threading.Thread.Sleep(300); // pausa tra chiamate
                    _cachedAllCertificates = generator.GetAllCertificates();

                    _deviceCertificatesCached = true;
                }
                catch (Exception)
                {
                    // The rethrow keeps the original exception and stack, and leaves the cache
                    // flag false for the next attempt.
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the token/key identifier list. It is reused while the PIN matches the last
        /// successful one; otherwise the token is re-enumerated and the local CA folder is pruned
        /// and refilled for the issuer of the first entry.
        /// </summary>
        private static List<(string serial, string label, string keyLabel, string keyId, string issuer)> GetCertificatesCached(string pin)
        {
            // Holding the lock across the whole refresh means concurrent first calls enumerate the
            // token once; later callers wait and then hit the cache.
            lock (_certificatesLock)
            {
                // Se abbiamo già i dati cachati e il PIN non è cambiato, restituiscili
                if (_cachedCertificatesInfo != null && _cachedPin == pin)
                {
                    return _cachedCertificatesInfo;
                }

                // Altrimenti, recupera i certificati e aggiorna la cache
                try
                {
                    _cachedCertificatesInfo = GetCertificates(pin);
                    if (!Directory.Exists(certFolder))
                    {
                        Directory.CreateDirectory(certFolder);
                    }

                    // Depends on entry 0; an empty enumeration throws here and falls into the
                    // catch below.
                    FindDeleteAndSaveCA(_cachedCertificatesInfo[0].issuer, certFolder);

                    // The PIN is recorded only after enumeration and the CA refresh both succeed,
                    // so a failed refresh with a new PIN leaves the old PIN stored.
                    _cachedPin = pin;
                    return _cachedCertificatesInfo;
                }
                catch (Exception)
                {
                    // Se il recupero fallisce, ma abbiamo comunque dati cachati, usali
                    if (_cachedCertificatesInfo != null && _cachedPin == pin)
                    {
                        // A failed refresh falls back to cached data only when the stored PIN
                        // equals the requested one.
                        return _cachedCertificatesInfo;
                    }

                    // Altrimenti, propaga l'errore
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns the process-wide generator, creating it on first use. Once it exists, every
        /// argument is ignored until ResetPersistentGenerator clears it, so a different token, PIN
        /// or key takes effect only after a reset.
        /// </summary>
        private static Pkcs7SignatureGenerator.Pkcs7SignatureGenerator InitializeGenerator(
            string pkcs11Library,
            string tokenSerial,
            string tokenLabel,
            string pin,
            string keyLabel,
            string keyId,
            Pkcs7SignatureGenerator.HashAlgorithm hashAlgorithm,
            Pkcs7SignatureGenerator.SignatureScheme sigScheme)
        {
            // The lock is held for the whole creation, up to 10 seconds, so concurrent callers
            // block here instead of opening a second session.
            lock (_generatorLock)
            {
                if (_persistentGenerator == null)
                {
                    try
                    {

                        // The token passed to Task.Run only prevents a task that has not started
                        // yet; a constructor already running is not interrupted by it.
                        using (var timeoutCts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(10)))
                        {
                            var task = System.Threading.Tasks.Task.Run(() =>
                            {
                                // Tentativo con retry interno per problemi transitori
                                const int maxRetries = 3;
                                // Attempts 0 and 1 log and sleep 2 s on failure. The filter
                                // excludes attempt 2, so its exception escapes the lambda and
                                // faults the task. Three slow attempts with two pauses can exceed
                                // the 10-second wait below.
                                for (int attempt = 0; attempt < maxRetries; attempt++)
                                {
                                    try
                                    {
                                        // Construction connects to the token with the given PIN
                                        // and key identifiers; every failure is treated as
                                        // possibly transient.
                                        return new Pkcs7SignatureGenerator.Pkcs7SignatureGenerator(
                                            pkcs11Library, tokenSerial, tokenLabel, pin,
                                            keyLabel, keyId, hashAlgorithm, sigScheme);
                                    }
                                    catch (Exception ex) when (attempt < maxRetries - 1)
                                    {
                                        // Log dell'errore e retry solo se non è l'ultimo tentativo
                                        Log.LogRequest($"Tentativo {attempt + 1} fallito: {ex.Message}",
                                                     "InitializeGenerator_Retry");
                                        // Pauses between attempts run inside the task, so they
                                        // count against the 10-second wait.
                                        System.Threading.Thread.Sleep(2000); // Pausa tra tentativi
                                        continue;
                                    }
                                }

                                // Se arriviamo qui, tutti i tentativi sono falliti
                                return new Pkcs7SignatureGenerator.Pkcs7SignatureGenerator(
                                    pkcs11Library, tokenSerial, tokenLabel, pin,
                                    keyLabel, keyId, hashAlgorithm, sigScheme);
                            }, timeoutCts.Token);

                            // On timeout, the task may still finish later, but its result is
                            // discarded because _persistentGenerator is not assigned.
                            if (!task.Wait(10000)) // 10 secondi separati dal caching
                            {
                                // This TimeoutException is caught by the generic handler below and
                                // rewrapped, so callers receive a plain Exception whose message
                                // contains "PKCS#11".
                                throw new TimeoutException("Timeout durante l'inizializzazione del generatore PKCS#11");
                            }
                            // Result is read only after Wait returned true; a faulted task already
                            // threw AggregateException from Wait.
                            _persistentGenerator = task.Result;
                        }
                    }
                    catch (AggregateException aggEx)
                    {
                        // Keeps the field null so the next caller tries to create the generator
                        // again.
                        _persistentGenerator = null;
                        // Unwraps the task fault so the message reports the constructor's real
                        // error rather than the aggregate wrapper.
                        var innerEx = aggEx.InnerException ?? aggEx;
                        throw new Exception($"Errore durante l'inizializzazione del generatore PKCS#11: {innerEx.Message}", innerEx);
                    }
                    catch (Exception ex)
                    {
                        _persistentGenerator = null;
                        throw new Exception($"Errore durante l'inizializzazione del generatore PKCS#11: {ex.Message}", ex);
                    }
                }

                return _persistentGenerator;
            }
        }


        /// <summary>
        /// Opens a fresh generator for this call only, reads the device certificates under a
        /// 10-second limit, signs, logs out and disposes it. Every error is logged and rethrown
        /// unchanged.
        /// </summary>
        private static byte[] SignDocumentWithBit4IdSessionPerCall(byte[] data, string pin, string tokenSerial, string tokenLabel, string keyLabel, string keyId, string certsDir)
        {

            try
            {
                // Parametri fissi per semplicità
                Pkcs7SignatureGenerator.HashAlgorithm hashAlgorithm = Pkcs7SignatureGenerator.HashAlgorithm.SHA256;
                // Fixed to SHA-256 with RSA PKCS#1 v1.5 and CMS output, so the
                // NotSupportedException branch below is not reached with these values.
                Pkcs7SignatureGenerator.SignatureScheme sigScheme = Pkcs7SignatureGenerator.SignatureScheme.RSASSA_PKCS1_v1_5;
                Pkcs7SignatureGenerator.OutputFormat outputFormat = Pkcs7SignatureGenerator.OutputFormat.CMS;

                // Inizializza il generatore con i parametri passati
                using (Pkcs7SignatureGenerator.Pkcs7SignatureGenerator generator = new Pkcs7SignatureGenerator.Pkcs7SignatureGenerator(
                    pkcs11LibraryPath,
                    tokenSerial, // Usa il serial number reale del token
                    tokenLabel,
                    pin, // Il PIN in chiaro
                    keyLabel, // Il label della chiave dalla configurazione
                    keyId, // L'ID della chiave dalla configurazione
                    hashAlgorithm,
                    sigScheme))
                {
                    // Ottieni certificati con timeout specifico per comunicazione USB
                    byte[] signingCertificate = null;
                    List<byte[]> otherCertificates = null;

                    // The 10-second limit covers both certificate reads, including the 300 ms
                    // pause between them.
                    using (var timeoutCts = new System.Threading.CancellationTokenSource(10000)) // 10 secondi per certificati
                    {
                        try
                        {
                            var certTask = System.Threading.Tasks.Task.Run(() =>
                            {
                                // Captured locals are written from the task; they are read only
                                // after Wait confirms completion.
                                signingCertificate = generator.GetSigningCertificate();
                                System.Threading.Thread.Sleep(300); // pausa tra chiamate
                                otherCertificates = generator.GetAllCertificates();
                            }, timeoutCts.Token);

                            // A false return means the reads are still running; they are abandoned
                            // and reported as a TimeoutException.
                            if (!certTask.Wait(10000))
                            {
                                throw new TimeoutException($"Timeout durante il recupero dei certificati dal dispositivo USB dopo {10000}ms");
                            }
                        }
                        catch (AggregateException aggEx)
                        {
                            // A cancelled task surfaces from Wait as an AggregateException;
                            // cancellation is translated into the same TimeoutException as a plain
                            // overrun, and other faults are rethrown as the aggregate.
                            if (aggEx.InnerException is System.Threading.Tasks.TaskCanceledException || aggEx.InnerException is OperationCanceledException)
                            {
                                throw new TimeoutException($"Timeout durante il recupero dei certificati dal dispositivo USB dopo {10000}ms");
                            }
                            throw;
                        }
                    }

                    // Aggiungi anche i certificati dalla cartella se specificata
                    if (!string.IsNullOrEmpty(certsDir))
                    {
                        // Every file in the folder is added whatever its extension, unlike
                        // SignWithPkcs11SmartCardSigner, which adds only *.cer files.
                        foreach (var file in Directory.GetFiles(certsDir))
                        {
                            otherCertificates.Add(File.ReadAllBytes(file));
                        }
                    }

                    // Costruisci il path dei certificati
                    var certPath = Pkcs7SignatureGenerator.CertUtils.BuildCertPath(signingCertificate, otherCertificates, true);

                    // Genera la firma in base al formato richiesto
                    if (outputFormat == Pkcs7SignatureGenerator.OutputFormat.CMS)
                    {
                        // Non usare timeout qui - la firma occorre attendere l'interazione dell'utente su schermo
                        using (var signCts = new System.Threading.CancellationTokenSource(10000)) // 10 secondi per la firma
                        {
                            try
                            {
                                // The signing certificate is converted to a BouncyCastle object,
                                // and the chain from BuildCertPath is passed with it for embedding
                                // in the CMS structure.
                                var signature = generator.GenerateSignature(data, false,
                                    Pkcs7SignatureGenerator.CertUtils.ToBouncyCastleObject(signingCertificate), certPath);

                                // Logout runs only on success; on failure the using block still
                                // disposes the generator.
                                generator.Logout();

                                return signature;
                            }
                            catch (AggregateException aggEx)
                            {
                                throw;
                            }
                        }
                    }
                    else
                    {
                        throw new NotSupportedException($"Output format \"{outputFormat}\" is not supported");
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged under a tag naming this method so failures can be told apart from those
                // of the persistent path.
                Log.LogRequest("Errore durante la firma: " + ex.Message, "SignDocumentWithBit4IdSessionPerCall_Error");
                throw;
            }



        }

        /// <summary>
        /// Signs through a Pkcs11SmartCardSigner created for this call, using the first cached
        /// token entry. The PIN is passed to each certificate read and to the signing call. The
        /// chain adds the *.cer files from the CA folder.
        /// </summary>
        public static byte[] SignWithPkcs11SmartCardSigner(byte[] data, string pin)
        {

            try
            {
                var certificatesInfo = GetCertificatesCached(pin);
                // A null or empty identifier list becomes a generic exception, which the outer
                // handler logs and rethrows.
                if (certificatesInfo == null || certificatesInfo.Count == 0)
                    throw new Exception("Nessun certificato trovato");

                var serial = certificatesInfo[0].serial;
                var label = certificatesInfo[0].label;
                var keyLabel = certificatesInfo[0].keyLabel;
                var keyId = certificatesInfo[0].keyId;



                using (var generator = new Pkcs11SmartCardSigner(
                    pkcs11LibraryPath, // o il percorso della tua libreria PKCS#11
                    serial,            // Numero di serie del token
                    label,             // Nome del token
                    keyLabel,          // Etichetta della chiave
                    keyId,             // ID della chiave
                    Pkcs11SmartCardSigner.HashAlgorithmType.SHA256))
                {
                    // Ottieni il certificato di firma
                    byte[] signingCertificate = generator.GetSigningCertificate(pin);

                    // Ottieni tutti i certificati
                    List<byte[]> allCertificates = generator.GetAllCertificates(pin);


                    // Assicurati che la cartella per i certificati esista
                    if (!System.IO.Directory.Exists(certFolder))
                    {
                        // After this step the folder exists, so the check that follows succeeds
                        // unless creation was bypassed.
                        System.IO.Directory.CreateDirectory(certFolder);
                    }

                    if (System.IO.Directory.Exists(certFolder))
                    {
                        // Only *.cer files are added; these are the files written by
                        // FindDeleteAndSaveCA and FindAndSaveCA.
                        foreach (var file in Directory.GetFiles(certFolder, "*.cer"))
                        {
                            allCertificates.Add(File.ReadAllBytes(file));
                        }
                    }




                    // Converti il certificato di firma in un oggetto BouncyCastle
                    X509Certificate signingCert = Pkcs7SignatureGenerator.CertUtils.ToBouncyCastleObject(signingCertificate);

                    // Costruisci la catena di certificati
                    ICollection<X509Certificate> certPath = Pkcs7SignatureGenerator.CertUtils.BuildCertPath(signingCertificate, allCertificates, true);

                    // Firma i dati
                    byte[] signature = generator.SignData(
                        data,
                        pin,
                        signingCert,
                        certPath,
                        detached: false);
                    // Here detached is false, which requests a signature that carries the signed
                    // data inside the CMS structure.
                    return signature;


                }

            }
            catch (Exception ex)
            {
                // The exception is logged with its message only, then rethrown with its original
                // stack trace intact.
                Log.LogRequest("Errore durante la firma con Pkcs11SmartCardSigner: " + ex.Message, "SignWithPkcs11SmartCardSigner_Error");
                throw;
            }
        }


        /// <summary>
        /// Main signing path. It reuses the persistent generator and the cached device
        /// certificates, adds the folder's CA files, builds the chain and produces a CMS signature.
        /// Selected failures tear down the generator so the next call reconnects.
        /// </summary>
        private static byte[] SignDocumentWithBit4IdAndPersistentSessionSync(byte[] data, string pin, string tokenSerial, string tokenLabel, string keyLabel, string keyId, string certsDir)
        {

            try
            {

                // Parametri fissi per semplicità
                Pkcs7SignatureGenerator.HashAlgorithm hashAlgorithm = Pkcs7SignatureGenerator.HashAlgorithm.SHA256;
                Pkcs7SignatureGenerator.SignatureScheme sigScheme = Pkcs7SignatureGenerator.SignatureScheme.RSASSA_PKCS1_v1_5;
                Pkcs7SignatureGenerator.OutputFormat outputFormat = Pkcs7SignatureGenerator.OutputFormat.CMS;

                // Inizializza o recupera il generatore persistente
                var generator = InitializeGenerator(
                    pkcs11LibraryPath,
                    tokenSerial,
                    tokenLabel,
                    pin,
                    keyLabel,
                    keyId,
                    hashAlgorithm,
                    sigScheme);

                // InitializeGenerator throws rather than returning null, so this check guards only
                // against a future change in that method.
                if (generator == null)
                {
                    throw new InvalidOperationException("Impossibile inizializzare il generatore PKCS#11");
                }

                // Ottieni certificati (uso cache se già disponibili)
                byte[] signingCertificate;
                List<byte[]> otherCertificates;

                // On the first call after startup or after a reset, the device is read once
                // through CacheDeviceCertificates; later calls read nothing from the device apart
                // from the signing itself.
                if (_deviceCertificatesCached)
                {
                    // Usa i certificati in cache per evitare richieste aggiuntive
                    signingCertificate = _cachedSigningCertificate;
                    // A copy is taken so that the folder certificates added below never accumulate
                    // in the shared cache on repeated calls.
                    otherCertificates = new List<byte[]>(_cachedAllCertificates);
                }
                else
                {
                    // Solo se non sono in cache, li recuperiamo dal dispositivo
                    CacheDeviceCertificates(generator);
                    signingCertificate = _cachedSigningCertificate;
                    otherCertificates = new List<byte[]>(_cachedAllCertificates);
                }

                // Aggiungi i certificati aggiuntivi dalla cartella se specificata
                if (!string.IsNullOrEmpty(certsDir))
                {
                    // Every file in certsDir is added, not only *.cer files; with the default CA
                    // folder this is what GetCertificatesCached prepared.
                    foreach (var file in Directory.GetFiles(certsDir))
                    {
                        otherCertificates.Add(File.ReadAllBytes(file));
                    }
                }

                // Costruisci il path dei certificati
                var certPath = Pkcs7SignatureGenerator.CertUtils.BuildCertPath(signingCertificate, otherCertificates, true);

                // Genera la firma in base al formato richiesto
                if (outputFormat == Pkcs7SignatureGenerator.OutputFormat.CMS)
                {
                    return generator.GenerateSignature(data, false,
                            Pkcs7SignatureGenerator.CertUtils.ToBouncyCastleObject(signingCertificate), certPath);
                }
                else
                {
                    throw new NotSupportedException($"Output format \"{outputFormat}\" is not supported");
                }
            }
            catch (TimeoutException tex)
            {
                // In caso di timeout, assicuriamoci di ripulire il generatore
                ResetPersistentGenerator();
                // Only a TimeoutException raised here directly reaches this branch; a timeout
                // inside InitializeGenerator arrives wrapped as a plain Exception and is handled
                // by the branch below.
                throw;
            }
            catch (Exception ex)
            {
                // In caso di errori USB/PKCS#11, resetta il generatore se necessario
                if (ex.Message.Contains("PKCS#11") || ex.Message.Contains("USB") ||
                    ex.Message.Contains("token") || ex.Message.Contains("CKR_") ||
                    ex.Message.Contains("device"))
                {

                    // Contains is ordinal and case-sensitive, so "Token" or "pkcs#11" do not
                    // match. For example, "Errore durante l'inizializzazione del generatore
                    // PKCS#11: ..." matches "PKCS#11" and triggers a reset.
                    ResetPersistentGenerator();
                }
                // All errors are rethrown; the reset only affects what the next call does.
                throw;
            }
        }

        /// <summary>
        /// Tears down the shared session and clears every cache, so the next signature creates a
        /// new generator, re-reads the device certificates and re-enumerates the token.
        /// </summary>
        public static void ResetPersistentGenerator()
        {
            // Generator fields are cleared under _generatorLock. The certificate cache is cleared
            // afterwards under its own lock, so the two locks are never held together here.
            lock (_generatorLock)
            {
                try
                {
                    // Logout precedes Dispose; any error from either is swallowed, because the
                    // finally block clears the state regardless.
                    _persistentGenerator.Logout();
                    _persistentGenerator?.Dispose();
                }
                catch (Exception ex)
                {
                    // Ignora errori di pulizia
                }
                finally
                {
                    _persistentGenerator = null;
                    // Reset anche della cache dei certificati
                    _cachedSigningCertificate = null;
                    _cachedAllCertificates = null;
                    // Clearing the flag makes the next persistent-path call read the certificates
                    // from the device again.
                    _deviceCertificatesCached = false;
                }
            }
            // Forgetting the token list and PIN also makes the next GetCertificatesCached refresh
            // the CA folder.
            InvalidateCertificatesCache();
        }

        /// <summary>
        /// Forces the next GetCertificatesCached call to enumerate the token again, whatever PIN it
        /// receives.
        /// </summary>
        public static void InvalidateCertificatesCache()
        {
            lock (_certificatesLock)
            {
                _cachedCertificatesInfo = null;
                _cachedPin = null;
            }
        }


        /// <summary>
        /// Signs with the persistent generator but reads both certificates from the device on every
        /// call instead of using the device-certificate cache, and logs the CA directory and each
        /// file it adds.
        /// </summary>
        private static byte[] SignDocumentWithBit4IdAndPersistentSession(byte[] data, string pin, string tokenSerial, string tokenLabel, string keyLabel, string keyId, string certsDir)
        {
            try
            {
                // These strings stay null, so the enum defaults below are never overridden and the
                // Enum.Parse branches are not taken.
                string hashAlgorithmStr = null;
                string signatureSchemeStr = null;
                string outputFormatStr = null;

                Pkcs7SignatureGenerator.HashAlgorithm hashAlgorithm = Pkcs7SignatureGenerator.HashAlgorithm.SHA256;
                Pkcs7SignatureGenerator.SignatureScheme sigScheme = Pkcs7SignatureGenerator.SignatureScheme.RSASSA_PKCS1_v1_5;
                Pkcs7SignatureGenerator.OutputFormat outputFormat = Pkcs7SignatureGenerator.OutputFormat.CMS;

                if (!string.IsNullOrEmpty(hashAlgorithmStr))
                    hashAlgorithm = (Pkcs7SignatureGenerator.HashAlgorithm)Enum.Parse(typeof(Pkcs7SignatureGenerator.HashAlgorithm), hashAlgorithmStr);

                if (!string.IsNullOrEmpty(signatureSchemeStr))
                    sigScheme = (Pkcs7SignatureGenerator.SignatureScheme)Enum.Parse(typeof(Pkcs7SignatureGenerator.SignatureScheme), signatureSchemeStr);

                if (!string.IsNullOrEmpty(outputFormatStr))
                    outputFormat = (Pkcs7SignatureGenerator.OutputFormat)Enum.Parse(typeof(Pkcs7SignatureGenerator.OutputFormat), outputFormatStr);

                // Because the generator is shared, the identifiers passed here matter only when no
                // generator exists yet.
                var generator = InitializeGenerator(
                    pkcs11LibraryPath,
                    tokenSerial,
                    tokenLabel,
                    pin,
                    keyLabel,
                    keyId,
                    hashAlgorithm,
                    sigScheme);

                byte[] signingCertificate = generator.GetSigningCertificate();
                // Each call gets the list straight from the generator, so adding folder files
                // mutates only that returned list.
                List<byte[]> otherCertificates = generator.GetAllCertificates();

                if (!string.IsNullOrEmpty(certsDir))
                {
                    Log.LogRequest(certsDir, "SignDocumentWithBit4Id_CertDir");
                    foreach (var file in Directory.GetFiles(certsDir))
                    {
                        otherCertificates.Add(File.ReadAllBytes(file));
                        Log.LogRequest(file, "SignDocumentWithBit4Id_Cert");
                    }
                }

                var certPath = Pkcs7SignatureGenerator.CertUtils.BuildCertPath(signingCertificate, otherCertificates, true);

                if (outputFormat == Pkcs7SignatureGenerator.OutputFormat.CMS)
                {
                    return generator.GenerateSignature(data, false, Pkcs7SignatureGenerator.CertUtils.ToBouncyCastleObject(signingCertificate), certPath);
                }
                else
                {
                    throw new NotSupportedException($"Output format \"{outputFormatStr}\" is not supported");
                }
            }
            catch (Exception ex)
            {
                // Propaga l'eccezione originale invece di cambiare il tipo
                // per evitare problemi con Finally dei chiamanti
                throw ex;
            }
        }

        /// <summary>
        /// Finds a token certificate by serial number and returns it as an X509Certificate2,
        /// showing modal message boxes at each step. Each box blocks the calling thread until the
        /// user closes it, so this method needs an interactive desktop session.
        /// </summary>
        public static System.Security.Cryptography.X509Certificates.X509Certificate2 GetCertificateBySerial(string pin, string certSerial, string pkcs11Library = "c:\\windows\\SYSTEM32\\bit4opki.dll")
        {
            System.Windows.Forms.MessageBox.Show("Ricerca certificato con serial " + certSerial);
            // Only the presence of the PIN is displayed, never its value.
            System.Windows.Forms.MessageBox.Show("PIN: " + (string.IsNullOrEmpty(pin) ? "assente" : "presente"));
            // GetCertificateInfo compares serials exactly, and indexing [0] below throws when that
            // lookup returns nothing.
            var certificatesInfo = GetCertificateInfo(pin, certSerial);
            System.Windows.Forms.MessageBox.Show($"Certificati trovati sul token con serial {certificatesInfo.Count}");

            // If a persistent generator already exists, pkcs11Library and these identifiers are
            // ignored and the existing session is used.
            var generator = InitializeGenerator(pkcs11Library, certificatesInfo[0].serial, certificatesInfo[0].label, pin, certificatesInfo[0].keyLabel, certificatesInfo[0].keyId, Pkcs7SignatureGenerator.HashAlgorithm.SHA256, Pkcs7SignatureGenerator.SignatureScheme.RSASSA_PKCS1_v1_5);

            System.Windows.Forms.MessageBox.Show("Generatore inizializzato");

            List<byte[]> allCertificates = generator.GetAllCertificates();

            System.Windows.Forms.MessageBox.Show($"Certificati trovati sul token: {allCertificates.Count}");

            foreach (var cert in allCertificates)
            {
                // Built from raw certificate bytes only, so the returned object carries no private
                // key and HasPrivateKey is false.
                X509Certificate2 x509 = new X509Certificate2(cert);
                System.Windows.Forms.MessageBox.Show(x509.SerialNumber);
                // Spaces are removed and case is ignored, so "01 ab" matches "01AB", a looser rule
                // than the exact comparison in GetCertificateInfo.
                if (string.Equals(x509.SerialNumber.Replace(" ", ""), certSerial.Replace(" ", ""), StringComparison.OrdinalIgnoreCase))
                {
                    System.Windows.Forms.MessageBox.Show(
                        $"Trovato certificato:\n\n" +
                        $"Subject: {x509.Subject}\n" +
                        $"Issuer: {x509.Issuer}\n" +
                        $"Serial: {x509.SerialNumber}\n" +
                        $"Valid From: {x509.NotBefore}\n" +
                        $"Valid To: {x509.NotAfter}\n" +
                        $"Has Private Key: {x509.HasPrivateKey}",
                        "Certificato trovato",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Information);
                    return x509;
                }
            }

            // Reached when no certificate on the token has the requested serial after
            // normalization.
            throw new Exception("Certificato con serial " + certSerial + " non trovato sul token.");
        }

        /// <summary>
        /// Per-call variant that mirrors SignDocumentWithBit4IdAndPersistentSession but creates and
        /// disposes its own generator, with no explicit logout.
        /// </summary>
        private static byte[] SignDocumentWithBit4Id(byte[] data, string pin, string tokenSerial, string tokenLabel, string keyLabel, string keyId, string certsDir)
        {
            try
            {




                // Parametri minimi - solo i parametri essenziali

                string hashAlgorithmStr = null; // Default, richiesto nella firma
                // With all three strings null, the values are fixed at SHA-256, RSA PKCS#1 v1.5
                // and CMS, as in the other signing paths.
                string signatureSchemeStr = null; // Default, richiesto nella firma
                string outputFormatStr = null;   // Default, richiesto nella firma

                // Converti i parametri di stringa in valori di enumerazione
                Pkcs7SignatureGenerator.HashAlgorithm hashAlgorithm = Pkcs7SignatureGenerator.HashAlgorithm.SHA256;
                Pkcs7SignatureGenerator.SignatureScheme sigScheme = Pkcs7SignatureGenerator.SignatureScheme.RSASSA_PKCS1_v1_5;
                Pkcs7SignatureGenerator.OutputFormat outputFormat = Pkcs7SignatureGenerator.OutputFormat.CMS;

                if (!string.IsNullOrEmpty(hashAlgorithmStr))
                    hashAlgorithm = (Pkcs7SignatureGenerator.HashAlgorithm)Enum.Parse(typeof(Pkcs7SignatureGenerator.HashAlgorithm), hashAlgorithmStr);

                if (!string.IsNullOrEmpty(signatureSchemeStr))
                    sigScheme = (Pkcs7SignatureGenerator.SignatureScheme)Enum.Parse(typeof(Pkcs7SignatureGenerator.SignatureScheme), signatureSchemeStr);

                if (!string.IsNullOrEmpty(outputFormatStr))
                    outputFormat = (Pkcs7SignatureGenerator.OutputFormat)Enum.Parse(typeof(Pkcs7SignatureGenerator.OutputFormat), outputFormatStr);

                // Inizializza il generatore con i parametri passati
                using (var generator = new Pkcs7SignatureGenerator.Pkcs7SignatureGenerator(
                    pkcs11LibraryPath,
                    tokenSerial, // Usa il serial number reale del token
                    tokenLabel,
                    pin, // Il PIN in chiaro
                    keyLabel, // Il label della chiave dalla configurazione
                    keyId, // L'ID della chiave dalla configurazione
                    hashAlgorithm,
                    sigScheme))
                {
                    // Ottieni i certificati

                    byte[] signingCertificate = generator.GetSigningCertificate();
                    // Both certificate reads happen on the calling thread with no timeout, unlike
                    // the session-per-call variant above.
                    List<byte[]> otherCertificates = generator.GetAllCertificates();

                    if (!string.IsNullOrEmpty(certsDir))
                    {
                        Log.LogRequest(certsDir, "SignDocumentWithBit4Id_CertDir");
                        // Every file in the directory is added and logged whatever its extension.
                        foreach (var file in Directory.GetFiles(certsDir))
                        {
                            otherCertificates.Add(File.ReadAllBytes(file));
                            Log.LogRequest(file, "SignDocumentWithBit4Id_Cert");
                        }
                    }


                    // Costruisci il path dei certificati
                    var certPath = Pkcs7SignatureGenerator.CertUtils.BuildCertPath(signingCertificate, otherCertificates, true);

                    // Genera la firma in base al formato richiesto
                    if (outputFormat == Pkcs7SignatureGenerator.OutputFormat.CMS)
                    {
                        byte[] toSign = data; // Il documento da firmare
                        return generator.GenerateSignature(toSign, false, Pkcs7SignatureGenerator.CertUtils.ToBouncyCastleObject(signingCertificate), certPath);
                    }
                    else
                    {
                        throw new NotSupportedException($"Output format \"{outputFormatStr}\" is not supported");
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;

            }
        }

        /// <summary>
        /// Keeps the CA folder consistent with one issuer. It deletes *.cer files whose issuer does
        /// not contain the given string, then, if the folder is empty, copies the first matching
        /// certificate from the current user's stores. Every error is swallowed.
        /// </summary>
        public static void FindDeleteAndSaveCA(string issuer, string outputFolderPath)
        {
            try
            {
                // First check if certificate already exists in the folder
                if (Directory.Exists(outputFolderPath))
                {
                    // The substring test is ordinal and case-sensitive; unreadable files are
                    // deleted as well.
                    foreach (string file in Directory.GetFiles(outputFolderPath, "*.cer"))
                    {
                        // check if the issuer contains the issuer string, if not delete it
                        try
                        {
                            X509Certificate2 cert = new X509Certificate2(File.ReadAllBytes(file));
                            if (!cert.Issuer.Contains(issuer))
                            {
                                File.Delete(file);
                            }
                        }
                        catch (Exception)
                        {
                            // If we can't read the certificate, try to delete it anyway
                            try { File.Delete(file); } catch (Exception) { }
                        }
                    }
                }

                // The check counts files of any extension, so a leftover non-.cer file prevents
                // the store search. If the folder does not exist, this call throws and the outer
                // catch ends the method silently.
                if (Directory.GetFiles(outputFolderPath).Length == 0)
                {
                    // Stores are searched in this order and the search stops at the first match,
                    // so a Root match wins over the others.
                    StoreName[] storeNames = { StoreName.Root, StoreName.CertificateAuthority, StoreName.TrustedPeople, StoreName.TrustedPublisher };

                    foreach (StoreName storeName in storeNames)
                    {
                        // Only the CurrentUser location is searched; LocalMachine stores are not
                        // consulted.
                        using (X509Store store = new X509Store(storeName, StoreLocation.CurrentUser))
                        {
                            try
                            {
                                // Open the store
                                store.Open(OpenFlags.ReadOnly);

                                // Look for the certificate with the matching issuer
                                X509Certificate2Enumerator enumerator = store.Certificates.GetEnumerator();
                                while (enumerator.MoveNext())
                                {
                                    X509Certificate2 cert = enumerator.Current;
                                    {
                                        // A certificate qualifies when its own issuer contains the
                                        // given issuer string; a self-signed CA certificate issued
                                        // under that name therefore matches itself.
                                        if (cert.Issuer.Contains(issuer))
                                        {
                                            // The file is named after the subject, for example
                                            // "CN=Example CA, O=Example.cer". Characters in the
                                            // subject that are invalid in file names make this
                                            // write throw, which the store-level catch turns into
                                            // moving on to the next store.
                                            File.WriteAllBytes(Path.Combine(outputFolderPath, cert.Subject + ".cer"), cert.RawData);
                                            return; // Certificate found, no need to search further
                                        }
                                    }
                                }

                                // If we get here, certificate wasn't found in this store
                                // Continue to next store
                            }
                            catch (Exception) { }
                        }
                    }

                }
            }
            catch (Exception)
            {
                // Sopprime l'errore per evitare problemi di stabilità
            }
        }




        /// <summary>
        /// Same store search as FindDeleteAndSaveCA but with no pruning and no empty-folder
        /// condition. Each call writes the first match, overwriting a file with the same subject
        /// name, and reports failures on the console instead of hiding them.
        /// </summary>
        public static void FindAndSaveCA(string issuer, string outputFolderPath)
        {
            try
            {
                StoreName[] storeNames = { StoreName.Root, StoreName.CertificateAuthority, StoreName.TrustedPeople, StoreName.TrustedPublisher };

                foreach (StoreName storeName in storeNames)
                {
                    using (X509Store store = new X509Store(storeName, StoreLocation.CurrentUser))
                    {
                        try
                        {
                            // Open the store
                            store.Open(OpenFlags.ReadOnly);

                            // Look for the certificate with the matching issuer
                            X509Certificate2Enumerator enumerator = store.Certificates.GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                X509Certificate2 cert = enumerator.Current;
                                {
                                    if (cert.Issuer.Contains(issuer))
                                    {
                                        // The output folder must already exist; otherwise the
                                        // write throws, the error is logged for this store, and
                                        // the search continues with the next one.
                                        File.WriteAllBytes(Path.Combine(outputFolderPath, cert.Subject + ".cer"), cert.RawData);
                                        return; // Certificate found, no need to search further
                                    }
                                }
                            }

                            // If we get here, certificate wasn't found in this store
                            // Continue to next store
                        }
                        catch (Exception storeEx)
                        {
                            // Log store-specific error and continue to the next store
                            Console.WriteLine($"Errore durante l'accesso allo store {storeName}: {storeEx.Message}");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Log the overall operation failure
                Console.WriteLine("Errore durante la ricerca o il salvataggio del certificato: " + ex.Message);
            }
        }

        /// <summary>
        /// Enumerates every initialized token on every slot through the PKCS#11 X509 store and
        /// returns one tuple per selected certificate. The returned order, slot by slot and then
        /// certificate by certificate, decides which entry callers use as [0].
        /// </summary>
        private static List<(string serial, string label, string keyLabel, string keyId, string issuer)> GetCertificates(string pin)
        {
            // The PIN is handed to the store through a provider object instead of being passed
            // directly.
            IPinProvider pinProvider = new MyPinProvider(pin);
            var certs = new List<(string certSerial, string certLabel, string keyLabel, string keyId, string issuer)>();
            using (Pkcs11X509Store store = new Pkcs11X509Store(pkcs11LibraryPath, pinProvider))
            {
                foreach (Pkcs11Slot slot in store.Slots)
                {
                    if (slot.Token != null && slot.Token.Info.Initialized)
                    {
                        // The token's serial and label identify the token later, when a generator
                        // or signer opens a session on it.
                        string token = slot.Token.Info.SerialNumber;
                        string tokenLabel = slot.Token.Info.Label;

                        // Each certificate's label and id fill the keyLabel and keyId slots, and
                        // the signers later use them to locate the private key.
                        foreach (Pkcs11X509Certificate cert in slot.Token.Certificates)
                        {
                            if (cert.Info.ParsedCertificate.Extensions["2.5.29.15"] is not X509KeyUsageExtension keyUsage
                                     || !keyUsage.KeyUsages.HasFlag(X509KeyUsageFlags.DigitalSignature))
                                certs.Add((token, tokenLabel, cert.Info.Label, cert.Info.Id, cert.Info.ParsedCertificate.Issuer));

                        }

                    }
                }
                // An empty list is returned when no slot holds an initialized token or no
                // certificate is selected; callers indexing [0] then throw.
                return certs;
            }



        }

        /// <summary>
        /// Like GetCertificates, but selects certificates by serial number instead of by key usage.
        /// </summary>
        private static List<(string serial, string label, string keyLabel, string keyId, string issuer)> GetCertificateInfo(string pin, string serial)
        {
            IPinProvider pinProvider = new MyPinProvider(pin);
            var certs = new List<(string certSerial, string certLabel, string keyLabel, string keyId, string issuer)>();
            using (Pkcs11X509Store store = new Pkcs11X509Store(pkcs11LibraryPath, pinProvider))
            {
                foreach (Pkcs11Slot slot in store.Slots)
                {
                    if (slot.Token != null && slot.Token.Info.Initialized)
                    {
                        string token = slot.Token.Info.SerialNumber;
                        string tokenLabel = slot.Token.Info.Label;

                        foreach (Pkcs11X509Certificate cert in slot.Token.Certificates)
                        {
                            // Ordinal comparison against the serial text parsed from the
                            // certificate, so the caller's serial must match exactly, including
                            // case and with no spaces.
                            if (cert.Info.ParsedCertificate.SerialNumber != serial)
                                continue;
                            certs.Add((token, tokenLabel, cert.Info.Label, cert.Info.Id, cert.Info.ParsedCertificate.Issuer));
                        }

                    }
                }
                // May contain several entries if the same serial appears on more than one token;
                // callers use only the first.
                return certs;
            }



        }




        /// <summary>
        /// Signs through raw Pkcs11Interop calls instead of CMS: it loads the library in
        /// multi-threaded mode, logs in as CKU_USER on the slot chosen by Dump.Helpers, and returns
        /// the bare signature bytes.
        /// </summary>
        public static byte[] SignWithBit4Opki_old(byte[] data, string pin)
        {
            Pkcs11InteropFactories factories = new Pkcs11InteropFactories();

            // Load unmanaged PKCS#11 library
            using (IPkcs11Library pkcs11Library = factories.Pkcs11LibraryFactory.LoadPkcs11Library(factories, pkcs11LibraryPath, AppType.MultiThreaded))
            {
                // Find slot connected to BIT4ID smart card
                ISlot slot = Dump.Helpers.GetUsableSlot(pkcs11Library);

                // Open PKCS#11 session
                using (ISession session = slot.OpenSession(SessionType.ReadWrite))
                {
                    // Login as a normal user with plain text PIN
                    session.Login(CKU.CKU_USER, pin);

                    IObjectHandle publicKeyHandle = null;
                    IObjectHandle privateKeyHandle = null;

                    Dump.Helpers.GenerateKeyPair(session, out publicKeyHandle, out privateKeyHandle);


                    // Prepare signing mechanism
                    IMechanism mechanism = session.Factories.MechanismFactory.Create(CKM.CKM_SHA1_RSA_PKCS);

                    // Sign data                    
                    byte[] toSign = data;
                    // The result is a raw RSA signature block with no certificates or CMS
                    // wrapping, unlike the other signing methods.
                    byte[] signature = session.Sign(mechanism, privateKeyHandle, toSign);

                    // Logout
                    session.Logout();
                    // Logout has already run; the using blocks then close the session and unload
                    // the library in that order.
                    return signature;
                }
            }

        }


        #endregion SignUsbCertificate



    }
}
