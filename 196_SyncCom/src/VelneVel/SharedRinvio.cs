/*
 * Holds state shared between threads for a send run and a patient download run, with each piece
 * guarded by its own Mutex. SharedRinvio keeps a running flag and an accumulated error text.
 * Starting a run clears the errors and raises the flag in one step, errors are appended one per
 * line, and reading them does not clear them. SharedScarico keeps a FIFO queue of patients to
 * download, a list of failed patients and a running flag. Callers fill the queue with
 * SetPatientsToSync and take patients one at a time until null comes back. Failures are drained as
 * newline-separated codice_fiscale values.
 */
using System;
using System.Collections.Generic;
using Beans;
using System.Threading;

namespace SyncCom.VelneVel
{
    public class SharedRinvio
    {
        private static log4net.ILog logger = log4net.LogManager.GetLogger("SincrocomSendRinvio");

        private bool _flagRinvio = false;
        private string _errori = "";

        /// <summary>
        /// Mutex ownership is per thread, so each ReleaseMutex here must run on the thread that
        /// called WaitOne.
        /// </summary>
        private Mutex _mutexFlagRinvio;
        private Mutex _mutexErroriRinvio;
        
        public void StartInvio()
        {
            // Only this method holds both mutexes at once, so the error reset and the flag change
            // become visible together. No other method takes both, so the lock order cannot
            // deadlock.
            _mutexFlagRinvio.WaitOne();
            _mutexErroriRinvio.WaitOne();

            _errori = "";
            _flagRinvio = true;
            _mutexFlagRinvio.ReleaseMutex();
            _mutexErroriRinvio.ReleaseMutex();
        }

        public bool GetStatoInvio()
        {
            bool ret = false;
            _mutexFlagRinvio.WaitOne();
            ret = _flagRinvio;
            _mutexFlagRinvio.ReleaseMutex();
            return ret;
        }

        public void StopInvio()
        {
            _mutexFlagRinvio.WaitOne();
            _flagRinvio = false;
            _mutexFlagRinvio.ReleaseMutex();
        }

        public void AddErroreInvio(string errore)
        {
            _mutexErroriRinvio.WaitOne();
            try
            {
                // Each error ends with a newline; adding "A" and then "B" leaves "A\nB\n".
                _errori += errore + "\n";
            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
            }
            _mutexErroriRinvio.ReleaseMutex();
        }

        public string GetErroriInvio()
        {
            string ret = null;
            _mutexErroriRinvio.WaitOne();
            try
            {
                // Strings are immutable, so the returned reference stays a fixed snapshot even if
                // errors are added later.
                ret = _errori;
            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
            }
            _mutexErroriRinvio.ReleaseMutex();
            
            return ret;
        }

        public SharedRinvio()
        {
            _errori = "";
            // These unnamed mutexes start unowned and are visible only inside this process.
            _mutexFlagRinvio = new Mutex();
            _mutexErroriRinvio = new Mutex();
        }
    }

    public class SharedScarico
    {
        private static log4net.ILog logger = log4net.LogManager.GetLogger("SincrocomSendRinvio");
        /// <summary>
        /// Patients still waiting for download, taken in insertion order by GetPatientToSync.
        /// </summary>
        private Queue<PazienteNet> _pazienti_da_scaricare;
        /// <summary>
        /// Patients whose download failed, kept until GetPazientiFalliti drains them.
        /// </summary>
        private List<PazienteNet> _pazienti_falliti_da_scaricare;
        private bool _flag_scaricamento = false;

        private Mutex _mutexPazientiDaScaricare;
        private Mutex _mutexPazientiFalliti;
        private Mutex _mutexFlagScaricamento;
        
        public void IniziaScaricamento() {
            _mutexFlagScaricamento.WaitOne();
            _flag_scaricamento = true;
            _mutexFlagScaricamento.ReleaseMutex();
        }

        public void TerminaScaricamento() {
            _mutexFlagScaricamento.WaitOne();
            _flag_scaricamento = false;
            _mutexFlagScaricamento.ReleaseMutex();
        }

        public bool GetStatoScaricamento()
        {
            bool ret = false;
            _mutexFlagScaricamento.WaitOne();
            ret = _flag_scaricamento;
            _mutexFlagScaricamento.ReleaseMutex();
            return ret;
        }

        public void SetPatientsToSync(List<PazienteNet> pazienti, PazienteNet pazienteSincronizzato)
        {
            _mutexPazientiDaScaricare.WaitOne();
            try
            {
                if (pazienti != null)
                {
                    // With a synced patient given, entries with the same codice are skipped. Null
                    // lists and null entries are always ignored. Entries are appended to whatever
                    // is already queued. For example, codes [1, 2, 1] with synced code 1 enqueue
                    // only 2.
                    bool filtro = true;
                    if (pazienteSincronizzato == null)
                        filtro = false;

                    foreach (PazienteNet p in pazienti)
                    {
                        if (p != null)
                        {
                            if (filtro)
                            {
                                if (p.codice != pazienteSincronizzato.codice)
                                {
                                    _pazienti_da_scaricare.Enqueue(p);
                                }
                            }
                            else
                            {
                                _pazienti_da_scaricare.Enqueue(p);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
            }
            _mutexPazientiDaScaricare.ReleaseMutex();
        }

        public PazienteNet GetPatientToSync() {
            PazienteNet toRet = null;
            _mutexPazientiDaScaricare.WaitOne();
            try {
                // Returns null when the queue is empty at the moment of the call.
                if (_pazienti_da_scaricare.Count > 0) {
                    toRet = _pazienti_da_scaricare.Dequeue();
                }
            }
            catch (Exception ex) {
                logger.Error(this, ex);
            }
            _mutexPazientiDaScaricare.ReleaseMutex();
            return toRet;
        }

        public void AddPazienteFallito(PazienteNet paz)
        {
            _mutexPazientiFalliti.WaitOne();
            _pazienti_falliti_da_scaricare.Add(paz);
            _mutexPazientiFalliti.ReleaseMutex();
        }

        public string GetPazientiFalliti()
        {
            string cfs = "";
            _mutexPazientiFalliti.WaitOne();
            // Builds one codice_fiscale per line, then empties the list so each failure is
            // reported only once. An empty list gives "".
            if (_pazienti_falliti_da_scaricare.Count > 0)
            {
                foreach (PazienteNet p in _pazienti_falliti_da_scaricare)
                {
                    cfs += p.codice_fiscale;
                    cfs += "\n";
                }
                _pazienti_falliti_da_scaricare.Clear();
                _pazienti_falliti_da_scaricare = new List<PazienteNet>();
            }
            _mutexPazientiFalliti.ReleaseMutex();
            
            return cfs;
        }

        public SharedScarico()
        {
            // All collections and mutexes are created here, before any thread can use the
            // instance.
            _pazienti_da_scaricare = new Queue<PazienteNet>();
            _pazienti_falliti_da_scaricare = new List<PazienteNet>();

            _mutexPazientiDaScaricare = new Mutex();
            _mutexPazientiFalliti = new Mutex();
            _mutexFlagScaricamento = new Mutex();
        }

    }
}
