/*
 * Static helpers for hiding the process's console window and queuing a patient for
 * synchronization. InsertSyncQueue reads the patient's identifying data from the local database
 * and serializes it to JSON. It then stores a new SyncQueue row whose Buffer is a JSON list: a
 * "PrimoInvio" marker followed by that patient JSON. Errors are logged through the class logger
 * rather than thrown, so callers cannot tell whether the row was written.
 */
using Beans;
using Beans.Commons;
using log4net;
using MilleBridge;
using MilleBridge.DBModel;
using MilleBridge.QueueAdapter;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Utility;

namespace SyncMLProcessor
{
    class Utils
    { 

        public static void HideConsole()
        {
            var procId = System.Diagnostics.Process.GetCurrentProcess();
            IntPtr h = procId.MainWindowHandle;

            // MainWindowHandle is IntPtr.Zero when the process has no main window, so ShowWindow
            // is skipped; nCmdShow 0 is the Win32 hide command.
            if (h != IntPtr.Zero)
                ShowWindow(h, 0);
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);


        public static void InsertSyncQueue(string UserId, IdMwPatient idMwPatient, string status, DBConnectionParams dbLocal, string direction)
        {
            try
            {
                DateTime now = System.DateTime.Now;
                // The string id is wrapped so that its IdEsa form can be stored in the queue row.
                IdMwUser ueserId = new IdMwUser(UserId);

                using (SyncQueueDao syncQueueDao = new SyncQueueDao(dbLocal))
                {
                    List<string> lstBuffers = new List<string>();

                    // Buffer order matters: the marker is always the first element and the patient
                    // JSON the second.
                    lstBuffers.Add("PrimoInvio");

                    string pazientiJson = string.Empty;

                    using (MilleDbStorage milleDbStorageR = new MilleDbStorage(dbLocal))
                    {
                        // A failed lookup is only logged, and pazientiJson stays empty, so the
                        // queue row is still written.
                        try
                        {
                            List<pazienti_nos02> patients = milleDbStorageR.LoadPatientsInfoFromIdentifiers(new List<string>() { idMwPatient.IdStr });

                            // Only the first match is used; with no match pazientiJson stays
                            // empty.
                            if (patients.Count > 0)
                            {
                                pazienti pazienti = new pazienti()
                                {
                                    codice = idMwPatient.IdStr,
                                    codice_fiscale = patients[0].codice_fiscale,
                                    cognome = patients[0].cognome,
                                    nome = patients[0].nome
                                };

                                pazientiJson = Newtonsoft.Json.JsonConvert.SerializeObject(pazienti);
                            }
                        }
                        catch (Exception e)
                        {
                            logger.Error(e);
                        }
                    }

                    // Added even when empty, which keeps the list at exactly two elements.
                    lstBuffers.Add(pazientiJson);

                    // Each call gets a fresh GUID, so repeated calls for the same patient add
                    // separate rows; TimeLast and DateUpd share the same timestamp.
                    SyncQueue syncQueue = new SyncQueue()
                    {
                        Id = Guid.NewGuid().ToString(),
                        Status = status,
                        Direction = "S",
                        Type = "P",
                        SubType = string.Empty,
                        PatientId = idMwPatient.IdEsa,
                        UserId = ueserId.IdEsa,
                        Buffer = Newtonsoft.Json.JsonConvert.SerializeObject(lstBuffers),
                        TimeLast = now,
                        DateUpd = now
                    };

                    syncQueue = syncQueueDao.Put(syncQueue);
                }
            }
            catch (Exception e)
            {
                logger.Error(e);
            }
        }
        private static readonly ILog logger = LogManager.GetLogger(typeof(Utils));
    }
}
