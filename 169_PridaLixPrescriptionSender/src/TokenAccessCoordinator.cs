using System;
using System.Threading;

namespace PridaLix.Prescription.Sender
{
    /// <summary>
    /// Coordinatore per evitare accessi concorrenti al token USB
    /// Usa Mutex globale Windows per IPC tra processi
    /// </summary>
    public class TokenAccessCoordinator
    {
        /// <summary>
        /// The "Global\" prefix makes the mutex visible across all sessions, so senders in
        /// different sessions also exclude each other.
        /// </summary>
        private static readonly string MUTEX_NAME = @"Global\PridaLixCertificateAccess";
        /// <summary>
        /// Created lazily and never disposed; the shown code calls AcquireTokenAccess once per
        /// process.
        /// </summary>
        private static Mutex _tokenMutex;

        /// <summary>
        /// Acquisisce il lock per l'accesso esclusivo al token
        /// Attende fino a timeout se un altro processo usa il certificato
        /// </summary>
        public static IDisposable AcquireTokenAccess(int timeoutSeconds = 30)
        {
            if (_tokenMutex == null)
            {
                // Crea mutex globale (visibile a tutti i processi)
                _tokenMutex = new Mutex(false, MUTEX_NAME);
            }

            bool acquired = false;
            try
            {
                // Attendi fino a timeout
                acquired = _tokenMutex.WaitOne(TimeSpan.FromSeconds(timeoutSeconds));

                if (!acquired)
                {
                    throw new TimeoutException(
                        $"Impossibile acquisire l'accesso al token entro {timeoutSeconds} secondi. " +
                        "Un altro processo sta utilizzando il certificato.");
                }

                Console.Error.WriteLine($"[TOKEN] Accesso al token acquisito");
                return new TokenAccessHandle(_tokenMutex);
            }
            catch
            {
                // Reached only when acquisition did not happen; calling ReleaseMutex on a mutex
                // this thread does not own throws, and that is swallowed.
                if (!acquired && _tokenMutex != null)
                {
                    try { _tokenMutex.ReleaseMutex(); } catch { }
                }
                throw;
            }
        }

        /// <summary>
        /// Releases the mutex once; the flag makes extra Dispose calls do nothing.
        /// </summary>
        private class TokenAccessHandle : IDisposable
        {
            private readonly Mutex _mutex;
            private bool _disposed;

            public TokenAccessHandle(Mutex mutex)
            {
                _mutex = mutex;
            }

            public void Dispose()
            {
                if (!_disposed)
                {
                    try
                    {
                        // ReleaseMutex must run on the thread that acquired the mutex, so dispose
                        // the handle on the same thread, as the using block in Invia does.
                        _mutex.ReleaseMutex();
                        Console.Error.WriteLine($"[TOKEN] Accesso al token rilasciato");
                    }
                    catch { }
                    _disposed = true;
                }
            }
        }
    }
}
