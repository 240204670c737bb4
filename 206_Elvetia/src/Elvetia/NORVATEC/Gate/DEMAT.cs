/*
 * Routes a queued prescription through the DEMAT project. SendPrescription reads key/value
 * parameters from DataExt and copies an auth code into the shared gate parameters. It returns
 * early for print-only gates and for skipped non-medical SISS rows. Otherwise rows whose version
 * starts with "0." are used as they are and others pass through DoDemat. The result is saved to
 * the queue, and the Servizio parameter picks the SATPE or SAASPE handler. SendPrescription fills
 * the millewin and glb_params fields that those helpers and DoDemat read, so it must run first,
 * and Stop closes the client instance kept by DoDemat.
 */
using System;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Contract;
using Eu.Teltaza.MilleCommons.Utility;
using Elvetia.Millewin.Contract;
using Elvetia.NORVATEC.Contract;
using Beans;
using Beans.Commons;
using Utility;
using log4net;
using System.Windows.Forms;
using MilleBridge.Queue;
using System.Reflection;
using Elvetia.NORVATEC.DematClient;
using IDemat = Eu.Teltaza.MilleCommons.Contract.IDemat;

namespace Elvetia.NORVATEC.Gate
{
    class DEMAT : GenericProject
    {
        /// <summary>
        /// Passed by ref to DEMAT_client.DoDematNoLegacy, so the client can fill it and keep it
        /// across prescriptions; Stop closes it when it is not null.
        /// </summary>
        private IDemat dematInstance;
        /// <summary>
        /// Gate parameters from the latest SendPrescription call; DoDemat passes them to the
        /// client.
        /// </summary>
        private GateParameters glb_params;
        /// <summary>
        /// Data manager taken from glb_params["datamanager"]; SendPrescriptionSATPE uses it for the
        /// user type and SetExtendedImpegnativa.
        /// </summary>
        private IMillewin millewin;

        public override bool Start()
        {   
            return base.Start();
        }

        public override string SendPrescription(QueueRow prescription, ref GateParameters glb_params, bool printOnly = false, params string[] parameters)
        {
            string result = string.Empty;
            bool toBeSkipped = false;
            this.glb_params = glb_params;

            var prescriptionParameters = prescription.DataExt.DecodeParameters();
            var authCodeParameter = "MlAuth2F";
            // The auth code is copied into the gate parameters only when the row also carries
            // Progetto, so the caller's parameters keep it after this call.
            if (prescriptionParameters.ContainsKey(authCodeParameter) && prescriptionParameters.ContainsKey("Progetto"))
            {
               var value = prescriptionParameters[authCodeParameter].Value;
               glb_params.AddParameter(authCodeParameter, value);
            }
            var prescriptionReference = prescriptionParameters.GetParameter("Progetto");
            var isConcessoSsnTrue = prescriptionParameters.GetParameter("ConcessoSsn");
            millewin = (IMillewin)glb_params.Parameter["datamanager"];
            // A gate with a PrintOnly parameter never dematerializes: it prints through the base
            // class only when printOnly is true, passing an empty first parameter and the raw
            // DataExt, and otherwise returns an empty string.
            if (glb_params.Parameter.ContainsKey("PrintOnly"))
            {
                if (printOnly)
                {
                    result = base.SendPrescription(prescription, ref glb_params, printOnly, new string[] { string.Empty, prescription.DataExt });
                }
                return result;
            }
            // For SISS rows sent by a non-medical user, processing stops unless ConcessoSsn is not
            // "true" and GestioneStudio_CollaboratoreStampaNonConcessi returns true; ConcessoSsn
            // "true" always skips. Non-SISS rows are not skipped here.
            if (prescriptionReference == "SISS" && millewin.User.Tipo == TipoUtente.NonMedico)
            {
                if (isConcessoSsnTrue != "true" && Utils.GestioneStudio_CollaboratoreStampaNonConcessi())
                {
                    toBeSkipped = false;
                }
                else
                {
                    toBeSkipped = true;
                }                
            }
            if (toBeSkipped)
                return result;

            // Medical users always go through DEMAT; non-medical users only when DataSetVersion is
            // exactly "1.0".
            if (millewin.User.Tipo != TipoUtente.NonMedico || prescription.DataSetVersion == "1.0")
            {
                QueueRow dematPrescription;
                // DoDemat may return a different row from the client, which replaces the original
                // from here on.
                if (prescription.DataSetVersion.StartsWith("0."))
                {
                    dematPrescription = prescription;

                }
                else
                {
                    dematPrescription = this.DoDemat(prescription);
                }
                string prescriptionType = QueueParameterExtensionMethods.GetParameter(
                    QueueParameterExtensionMethods.DecodeParameters(dematPrescription.DataExt),
                    "Servizio");
                // Saved before dispatch, so the queue holds the processed row even when Servizio
                // matches neither handler and the result stays empty.
                using(AdoQueueDao dao = new AdoQueueDao(((BackEndConnectionsParams)glb_params.Parameter["backEnd"]).CloneToDbConnectionParams()))
                {
                    dao.Update(dematPrescription);
                }

                if (prescriptionType == "SATPE")
                {
                    result = this.SendPrescriptionSATPE(dematPrescription, ref glb_params, printOnly);
                }
                else if (prescriptionType == "SAASPE")
                {
                    result = this.SendPrescriptionSAASPE(dematPrescription, ref glb_params, printOnly);
                }
            }
            else if (millewin.User.Tipo == TipoUtente.NonMedico)
            {
                // Non-medical users with version 2.x or 3.x get a memo preview instead; other
                // versions do nothing and return empty.
                if (prescription.DataSetVersion.StartsWith("2.") || prescription.DataSetVersion.StartsWith("3."))
                {
                    Utils.GetMemoPreview(prescription, prescriptionReference, millewin);
                }
            }            

            return result;
        }
        /// <summary>
        /// Only updates the queue row and the Millewin extension, and returns an empty string.
        /// </summary>
        private string SendPrescriptionSATPE(QueueRow demat_prescription, ref GateParameters glb_params, bool printOnly)
        {
            var result = string.Empty;
            var prescriptionParameters = demat_prescription.DataExt.DecodeParameters();
            var backEndConnectionParams = (BackEndConnectionsParams)glb_params.Parameter["backEnd"];

            // Suspended rows and versions 2.1 and 2.2 are only given a note and the current time
            // and saved; their status is not changed here.
            if (demat_prescription.Status.Equals(PrescriptionStatus.Sospesa)
                || demat_prescription.DataSetVersion.Equals("2.1")
                || demat_prescription.DataSetVersion.Equals("2.2")) //Non eseguo, ma solo accodando le prescrizioni
            {
                if (demat_prescription.Status.Equals(PrescriptionStatus.Sospesa))
                    demat_prescription.Note = "SOSPESA IN ATTESA DI ELABORAZIONE";
                else
                {
                    var description = demat_prescription.ProjectName;
                    // Example: project DEMAT with Progetto SISS gives the note "INVIATA AL
                    // PROGETTO DEMAT SISS".
                    if (description == "DEMAT")
                    {
                        description += $" {prescriptionParameters.GetParameter("Progetto")}";
                    }
                    demat_prescription.Note = $"INVIATA AL PROGETTO {description}";
                }

                demat_prescription.TimeLast = DateTime.Now;

                using(AdoQueueDao dao = new AdoQueueDao(backEndConnectionParams.CloneToDbConnectionParams()))
                {
                    dao.Update(demat_prescription);
                }
              }
            else //Esecuzione della prescrizione
            {
                if (demat_prescription.DataSetVersion.StartsWith("0."))
                {
                    // A 0.3 row is pushed to the queue as version 2.0 and tagged TIPO "20". Other
                    // 0.x versions are tagged with their digits, e.g. "0.1" gives "01". A 0.3 row
                    // no longer starts with "0." at the Accodata check below.
                    if(demat_prescription.DataSetVersion.Equals("0.3"))
                    {
                        using (AdoQueueDao dao = new AdoQueueDao(backEndConnectionParams.CloneToDbConnectionParams()))
                        {                            
                            demat_prescription.DataSetVersion = "2.0";
                            dao.Push(demat_prescription);
                        }
                        millewin.SetExtendedImpegnativa(demat_prescription.PatientId.ConvertToHexIfNeeded(22), demat_prescription.PrescriptionId.ConvertToHexIfNeeded(7), "TIPO", "2.0".Replace(".", string.Empty));
                    }else
                        millewin.SetExtendedImpegnativa(demat_prescription.PatientId.ConvertToHexIfNeeded(22), demat_prescription.PrescriptionId.ConvertToHexIfNeeded(7), "TIPO", demat_prescription.DataSetVersion.Replace(".", string.Empty));
                }

                // Rows other than Abortita become Accodata when the user is medical or the version
                // still starts with "0.".
                if (demat_prescription.Status != PrescriptionStatus.Abortita)
                {
                    if (millewin.User.Tipo != TipoUtente.NonMedico || demat_prescription.DataSetVersion.StartsWith("0."))
                    {
                        using (AdoQueueDao dao = new AdoQueueDao(backEndConnectionParams.CloneToDbConnectionParams()))
                        {
                            demat_prescription.Status = PrescriptionStatus.Accodata;
                            dao.Update(demat_prescription);
                        }
                    }
                }
            }

                return result;
        }

        /// <summary>
        /// Forwards an Accodata row to each secondary project with its rowData and DataExt,
        /// skipping MEDIR when rowData is empty; returns an empty string.
        /// </summary>
        private string SendPrescriptionSAASPE(QueueRow demat_prescription, ref GateParameters glb_params, bool printOnly)
        {
            var result = string.Empty;
            var prescriptionParameters = demat_prescription.DataExt.DecodeParameters();

            if (demat_prescription.SecondaryProjects.Count > 0
                && demat_prescription.Status == PrescriptionStatus.Accodata)
            {
                string dataExt = demat_prescription.DataExt;
                string rowData = prescriptionParameters.GetParameter("rowData");

                foreach (string secondaryProject in demat_prescription.SecondaryProjects)
                {
                    if(!string.IsNullOrEmpty(rowData) || !secondaryProject.Equals("MEDIR"))
                        GenericProject.InsertInQueue(secondaryProject, demat_prescription, rowData, dataExt);
                }
            }

            return result;
        }

        /// <summary>
        /// Any exception from the client goes to AbortDoDemat with this method's name, and the row
        /// passed in is returned, so SendPrescription still saves and dispatches it.
        /// </summary>
        private QueueRow DoDemat(QueueRow prescription)
        {
            try
            {
                prescription = DEMAT_client.DoDematNoLegacy(prescription, glb_params, ref dematInstance);
            }
            catch (Exception ex)
            {
                DEMAT_client.AbortDoDemat(prescription, MethodBase.GetCurrentMethod().Name, "problemi nella elaborazione dei dati", string.Concat("errore nella creazione istanza: ", ex.Message));
            }
            return prescription;
        }
        /// <summary>
        /// Closes the DEMAT client first; an exception from closing or from base.Stop makes Stop
        /// return false.
        /// </summary>
        public override bool Stop()
        {
            try
            {
                if (this.dematInstance != null)
                    this.dematInstance.Close();

                return base.Stop();
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
