/*
 * Runs as a separate process that reads prescription parameters, sends one prescription and
 * reports the outcome. The parameters come either as a Base64 JSON argument or from a JSON file
 * given after --file. Each stage checks its input and, on failure, returns its own exit code,
 * usually after writing a PrescriptionResult as one JSON line on stdout. Valid parameters go to
 * PrescriptionSender.InviaConTimeout, and its result sets the exit code. When not in verbose mode
 * LoggerSist writes to stderr, so stdout then holds only that JSON line.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;

using Newtonsoft.Json;

namespace PridaLix.Prescription.Sender
{
    /// <summary>
    /// Entry point del processo isolato per l'invio delle prescrizioni
    /// </summary>
    class Program
    {
        // Exit codes
        private enum ExitCode
        {
            Success = 0,
            InvalidArguments = 1,
            /// <summary>
            /// Also returned when the --file path exists but cannot be read.
            /// </summary>
            InvalidParameters = 2,
            /// <summary>
            /// Returned when the sender gives back a result with Success false, not when an
            /// exception is thrown.
            /// </summary>
            SendFailed = 3,
            /// <summary>
            /// Covers the cooperative send timeout and a token lock wait that ran out, because
            /// InviaConTimeout rethrows both as TimeoutException.
            /// </summary>
            Timeout = 4,
            UnhandledException = 5,
            InvalidBase64 = 6,
            InvalidJson = 7,
            FileNotFound = 8
        }

        // Default timeout: 120 secondi (2 minuti)
        private const int DEFAULT_TIMEOUT_SECONDS = 120;
        /// <summary>
        /// Uso:
        ///   PridaLix.Prescription.Sender.exe [--verbose] [--file] &lt;base64-encoded-json-parameters&gt;
        ///
        /// Exit codes:
        ///   0 = Success
        ///   1 = Invalid arguments
        ///   2 = Invalid parameters (Base64 empty)
        ///   3 = Send failed (exception during send)
        ///   4 = Timeout
        ///   5 = Unhandled exception
        ///   6 = Invalid Base64 format
        ///   7 = Invalid JSON format
        ///   8 = File not found
        /// </summary>
        static int Main(string[] args)
        {
            // The PID is read once, so the start and end log lines report the same value.
            int currentProcessId = Process.GetCurrentProcess().Id;

            // VERBOSE: Cerca --verbose PRIMA di tutto
            bool verboseMode = args.Any(a => a == "--verbose" || a == "-v");

            // Imposta la modalità verbose nel logger
            LoggerSist.VerboseMode = verboseMode;

            // Rimuove --verbose dagli argomenti se presente
            args = args.Where(a => a != "--verbose" && a != "-v").ToArray();

            // This is the first log call made after VerboseMode is set, so the choice between
            // stdout and stderr for logs is already fixed here.
            LoggerSist.Info($"Processo avviato - PID: {currentProcessId}");
            LoggerSist.Debug($"Modalità verbose: {(verboseMode ? "ATTIVA" : "DISATTIVATA")}");

            // Because every return below is inside this try, the finally block logs the end of the
            // process on each path, including help and version.
            try
            {
                // Gestione parametri help/version
                if (args.Length > 0 && IsHelpRequest(args[0]))
                {
                    PrintHelp();
                    return (int)ExitCode.Success;
                }
                // Only the first remaining argument is checked. Since "-v" has already been
                // removed as the verbose flag, version has only its long form.
                if (args.Length > 0 && IsVersionRequest(args[0]))
                {
                    PrintVersion();
                    return (int)ExitCode.Success;
                }

                // Validazione parametri
                if (args.Length < 1)
                {
                    // This path and the two below that return InvalidArguments or
                    // InvalidParameters write no JSON result, so a caller sees only the exit code
                    // and stderr.
                    LoggerSist.Error("Parametri insufficienti");
                    Console.Error.WriteLine("Uso: PridaLix.Prescription.Sender.exe [--verbose] <json-parametri-base64>");
                    Console.Error.WriteLine("  oppure: PridaLix.Prescription.Sender.exe [--verbose] --file <percorso-file-json>");
                    return (int)ExitCode.InvalidArguments;
                }

                string json;

                // Modalità file: legge parametri da file invece che da argomento
                if (args[0] == "--file" || args[0] == "-f")
                {
                    // For example, "--file" with nothing after it ends here with exit code 1, and
                    // any arguments after the path are ignored.
                    if (args.Length < 2)
                    {
                        LoggerSist.Error("Percorso file mancante dopo --file");
                        return (int)ExitCode.InvalidArguments;
                    }
                    string filePath = args[1];
                    LoggerSist.Debug($"Lettura parametri da file: {filePath}");

                    // A missing file is checked before reading, so it gets its own code, 8, while
                    // other read failures below return 2.
                    if (!File.Exists(filePath))
                    {
                        LoggerSist.Error($"File non trovato: {filePath}");
                        var result = new PrescriptionResult
                        {
                            Success = false,
                            ErrorCode = "FILE_NOT_FOUND",
                            ErrorMessage = $"File parametri non trovato: {filePath}"
                        };
                        Console.WriteLine(JsonConvert.SerializeObject(result));
                        return (int)ExitCode.FileNotFound;
                    }

                    try
                    {
                        // The text is read as UTF-8 JSON, with no Base64 step, unlike the argument
                        // path.
                        json = File.ReadAllText(filePath, Encoding.UTF8);
                        LoggerSist.Debug($"File letto: {json.Length} caratteri");
                        LoggerSist.Verbose($"Contenuto file (primi 200 caratteri): {json.Substring(0, Math.Min(200, json.Length))}...");
                    }
                    catch (Exception fileEx)
                    {
                        LoggerSist.Error($"Errore lettura file: {fileEx.Message}");
                        var result = new PrescriptionResult
                        {
                            Success = false,
                            ErrorCode = "FILE_READ_ERROR",
                            ErrorMessage = $"Impossibile leggere il file: {fileEx.Message}"
                        };
                        Console.WriteLine(JsonConvert.SerializeObject(result));
                        // This shares exit code 2 with an empty Base64 argument; the JSON
                        // ErrorCode FILE_READ_ERROR tells the two apart.
                        return (int)ExitCode.InvalidParameters;
                    }
                }
                else
                {
                    // Modalità diretta: argomento Base64
                    string base64 = args[0];
                    // A whitespace-only argument is rejected here with no JSON, before decoding is
                    // tried.
                    if (string.IsNullOrWhiteSpace(base64))
                    {
                        LoggerSist.Error("Parametro Base64 vuoto");
                        return (int)ExitCode.InvalidParameters;
                    }

                    LoggerSist.Debug($"Decodifica Base64 - Lunghezza: {base64.Length} caratteri");

                    // Decodifica Base64 -> JSON
                    // Parametri inviati in Base64 per evitare conflitti con entrata framework
                    try
                    {
                        // Only Convert.FromBase64String throws FormatException here; UTF-8
                        // decoding replaces bad byte sequences instead of failing.
                        json = Encoding.UTF8.GetString(Convert.FromBase64String(base64));
                        LoggerSist.Debug($"JSON decodificato - Lunghezza: {json.Length} caratteri");
                    }
                    catch (FormatException formatEx)
                    {
                        LoggerSist.Error($"Errore Base64: {formatEx.Message}");
                        var result = new PrescriptionResult
                        {
                            Success = false,
                            ErrorCode = "INVALID_BASE64",
                            ErrorMessage = $"Formato Base64 non valido: {formatEx.Message}"
                        };
                        Console.WriteLine(JsonConvert.SerializeObject(result));
                        return (int)ExitCode.InvalidBase64;
                    }
                }

                // Deserializzazione parametri JSON
                PrescriptionParameters parametri;
                try
                {
                    LoggerSist.Debug("Deserializzazione JSON in corso...");
                    // Deserialization returns null for the JSON literal null and for empty text,
                    // so those cases need the explicit check below.
                    parametri = JsonConvert.DeserializeObject<PrescriptionParameters>(json);

                    if (parametri == null)
                    {
                        // JsonSerializationException derives from JsonException, so a null result
                        // takes the same INVALID_JSON path with exit code 7.
                        throw new JsonSerializationException("Deserializzazione ha restituito null");
                    }

                    // Logging IdRicetta here needs parametri to be non-null, which the check above
                    // guarantees.
                    LoggerSist.Debug($"Parametri deserializzati: IdRicetta={parametri.IdRicetta}, IsNSSN={parametri.IsNSSN}");
                    LoggerSist.Verbose($"ConfigPath: {parametri.ConfigPath}");
                    LoggerSist.Verbose($"CodiceFiscaleOperatore: {parametri.CodiceFiscaleOperatore}");
                }
                catch (JsonException jsonEx)
                {
                    LoggerSist.Error($"Errore JSON: {jsonEx.Message}");
                    var result = new PrescriptionResult
                    {
                        Success = false,
                        ErrorCode = "INVALID_JSON",
                        ErrorMessage = $"JSON non valido: {jsonEx.Message}",
                        StackTrace = jsonEx.StackTrace
                    };
                    Console.WriteLine(JsonConvert.SerializeObject(result));
                    return (int)ExitCode.InvalidJson;
                }

                LoggerSist.Info($"Elaborazione ricetta: {parametri.IdRicetta}, NSSN: {parametri.IsNSSN}");

                // Setup timeout
                int timeoutSeconds = parametri.TimeoutSeconds > 0
                    ? parametri.TimeoutSeconds
                    : DEFAULT_TIMEOUT_SECONDS;

                // The timeout is TimeoutSeconds when it is positive and otherwise 120; for
                // example, 45 gives 45, while 0 or -5 gives 120.
                LoggerSist.Info($"Timeout impostato: {timeoutSeconds}s");

                // Esecuzione invio con timeout
                LoggerSist.Debug("Creazione PrescriptionSender...");
                // The constructor only checks for null and builds the retry policy; no network or
                // token access happens until InviaConTimeout runs.
                var sender = new PrescriptionSender(parametri);

                LoggerSist.Info("Avvio invio prescrizione...");
                // A TimeoutException from here goes to the TIMEOUT handler below; other exceptions
                // InviaConTimeout rethrows go to the EXCEPTION handler.
                var result2 = sender.InviaConTimeout(timeoutSeconds);

                // ErrorCode is null on success, so "NONE" is logged in its place.
                LoggerSist.Info($"Invio completato - Success: {result2.Success}, ErrorCode: {result2.ErrorCode ?? "NONE"}");

                // Serializzazione risultato come JSON
                if (result2.Success)
                {
                    LoggerSist.Verbose($"{"NRE:"} {result2.NRE}");
                    LoggerSist.Verbose($"{"IdentificativoPrescrizione:"} {result2.IdentificativoPrescrizione}");
                }
                else
                {
                    LoggerSist.Error($"Errore invio: {result2.ErrorMessage}");
                    LoggerSist.Verbose($"StackTrace: {result2.StackTrace}");
                }

                // The full result, with the stack trace on failure, is written to stdout as one
                // JSON line.
                var jsonSerialized = JsonConvert.SerializeObject(result2);
                Console.WriteLine(jsonSerialized);

                // Any failed result maps to 3, whatever its ErrorCode, such as TOKEN_BUSY or
                // SEND_ERROR.
                return result2.Success
                    ? (int)ExitCode.Success
                    : (int)ExitCode.SendFailed;
            }
            catch (TimeoutException tex)
            {
                // The result is built here because no PrescriptionResult came back from
                // InviaConTimeout on this path.
                LoggerSist.Error($"TIMEOUT: {tex.Message}");
                var result = new PrescriptionResult
                {
                    Success = false,
                    ErrorCode = "TIMEOUT",
                    ErrorMessage = $"Timeout durante l'invio: {tex.Message}"
                };
                Console.WriteLine(JsonConvert.SerializeObject(result));
                return (int)ExitCode.Timeout;
            }
            catch (Exception ex)
            {
                // This catches anything not handled above, including exceptions rethrown from the
                // send task, and reports it with exit code 5.
                LoggerSist.Error($"EXCEPTION: {ex.GetType().Name} - {ex.Message}");
                LoggerSist.Verbose($"StackTrace: {ex.StackTrace}");

                var result = new PrescriptionResult
                {
                    Success = false,
                    ErrorCode = "EXCEPTION",
                    ErrorMessage = ex.Message,
                    StackTrace = ex.StackTrace
                };
                Console.WriteLine(JsonConvert.SerializeObject(result));
                return (int)ExitCode.UnhandledException;
            }
            finally
            {
                // This runs after the return value is already chosen, so it cannot change the exit
                // code.
                LoggerSist.Info($"Processo terminato - PID: {currentProcessId}");
            }
        }

        /// <summary>
        /// Verifica se il parametro è una richiesta di aiuto
        /// </summary>
        private static bool IsHelpRequest(string arg)
        {
            // The match is exact and case-sensitive, so "-H" or "--HELP" is treated as a Base64
            // argument.
            return arg == "--help" || arg == "-h" || arg == "/?";
        }

        /// <summary>
        /// Verifica se il parametro è una richiesta di versione
        /// </summary>
        private static bool IsVersionRequest(string arg)
        {
            // This matches "--version" only when it is the first argument left after the verbose
            // flags are removed.
            return arg == "--version";
        }

        /// <summary>
        /// Stampa l'help del programma
        /// </summary>
        private static void PrintHelp()
        {
            Console.WriteLine("PridaLix.Prescription.Sender - Invio prescrizioni in processo separato");
            Console.WriteLine();
            Console.WriteLine("Uso:");
            Console.WriteLine("  PridaLix.Prescription.Sender.exe [--verbose] <json-parametri-base64>");
            Console.WriteLine("  PridaLix.Prescription.Sender.exe [--verbose] --file <percorso-file-json>");
            Console.WriteLine();
            Console.WriteLine("Opzioni:");
            Console.WriteLine("  --help, -h, /?     Mostra questo messaggio di aiuto");
            Console.WriteLine("  --version          Mostra la versione");
            Console.WriteLine("  --file, -f         Legge i parametri da file JSON");
            Console.WriteLine("  --verbose, -v      Abilita logging dettagliato e mantiene la console aperta");
            Console.WriteLine();
            Console.WriteLine("Esempi:");
            Console.WriteLine("  # Invio normale (console nascosta)");
            Console.WriteLine("  PridaLix.Prescription.Sender.exe --file params.json");
            Console.WriteLine();
            Console.WriteLine("  # Invio con log dettagliati (console visibile fino alla chiusura manuale)");
            Console.WriteLine("  PridaLix.Prescription.Sender.exe --verbose --file params.json");
        }

        /// <summary>
        /// Stampa la versione del programma
        /// </summary>
        private static void PrintVersion()
        {
            // Reports the assembly version of the running executable.
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            Console.WriteLine($"PridaLix.Prescription.Sender v{version}");
        }
    }
}
