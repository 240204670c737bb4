/*
 * Handles one queued prescription row, deciding from its encoded parameters, the Millewin user
 * type and the dataset version whether to skip it, hand it to the base gate, dematerialize and
 * save it, or request a memo preview. A row that is dematerialized is saved through AdoQueueDao
 * and then dispatched on its balance parameter. A download goes to ProcessDownload, which writes
 * notes, status and extended prescription data; a preview goes to MoveSecondaryProjects.
 * SendPrescription stores the gate parameters and Millewin object in fields that Dematerialize and
 * ProcessDownload later read, so those helpers only work after it has run. Stop closes the demat
 * client, if one was assigned, before stopping the base.
 */
namespace PrescriptionGateways
{
    using Beans;
    using Beans.Commons;
    using Eu.Teltaza.MilleCommons.Beans;
    using Eu.Teltaza.MilleCommons.Contract;
    using Eu.Teltaza.MilleCommons.Utility;
    using MilleBridge.Queue;
    using Elvetia.Millewin.Contract;
    using Elvetia.NORVATEC.Contract;
    using Elvetia.NORVATEC.DematClient;
    using Elvetia.NORVATEC.Gate;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using GateCore;
    using Utility;

    [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1101:PrefixLocalCallsWithThis", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1300:ElementMustBeginWithUpperCaseLetter", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1645:DocumentationSummaryMustBeginWithStandardText", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1400:AccessModifierMustBeDeclared", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("StyleCop.CSharp.SpacingRules", "SA1027:TabsMustNotBeUsed", Justification = "Reviewed. Suppression is OK here.")]
    [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1121:UseBuiltInTypeAlias", Justification = "Reviewed. Suppression is OK here.")]
    internal class PrescriptionSender : GateCore.PrescriptionGateBase
    {
        /// <summary>
        /// Passed by reference into DoDematNoLegacy, so it may be assigned there. It stays null
        /// until then, and Stop closes it only when it is set.
        /// </summary>
        private IDemat demat;

        /// <summary>
        /// Captured at the start of each SendPrescription call so that Dematerialize can pass it
        /// on.
        /// </summary>
        private GateParameters gateParameters;

        /// <summary>
        /// Refreshed on every SendPrescription call; the user type read from it steers the branches
        /// here and in ProcessDownload.
        /// </summary>
        private Elvetia.Millewin.Contract.IMillewin millewin;

        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1101:PrefixLocalCallsWithThis", Justification = "Reviewed. Suppression is OK here.")]
        public override bool Start()
        {
            return base.Start();
        }

        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1101:PrefixLocalCallsWithThis", Justification = "Reviewed. Suppression is OK here.")]
        public override string SendPrescription(QueueRow e, ref GateParameters o, System.Boolean u = false, params string[] parameters)
        {
            var returnValue = string.Empty;
            var skipSendPrescription = false;

            this.gateParameters = o;

            var queueParameter = e.DataExt.DecodeParameters();
            string parameter;
            string balanceYearSelected;

            const string key = GenericConst.QUEUE_PARAMETER_BALANCE_YEAR_SELECTED;
            // The selected year is copied into o only when the balance key is present too, so a
            // row that carries the year alone leaves o unchanged.
            if (queueParameter.ContainsKey(key) && queueParameter.ContainsKey(GenericConst.QUEUE_PARAMETER_BALANCE))
            {
                var value = queueParameter[key].Value;
                o.AddParameter(key, value);
            }

            parameter = queueParameter.GetParameter(GenericConst.QUEUE_PARAMETER_BALANCE);
            balanceYearSelected = queueParameter.GetParameter(GenericConst.QUEUE_PARAMETER_BALANCE_YEAR_SELECTED);

            // The direct cast assumes the entry holds an IMillewin; any other type throws
            // InvalidCastException.
            this.millewin = (Elvetia.Millewin.Contract.IMillewin)o.Parameter[GenericConst.SHORTCUT_OBJECT_MILLEWIN];
            // When a source entry exists, the row is handled only by the base gate, with an empty
            // string and the raw DataExt as arguments, and only if u is true. Otherwise an empty
            // string is returned and nothing else happens.
            if (o.Parameter.ContainsKey(GenericConst.ASCW_PARAMETER_SOURCE))
            {
                if (u)
                {
                    returnValue = base.SendPrescription(e, ref o, u, new string[] { string.Empty, e.DataExt });
                }

                return returnValue;
            }

            // Skipping applies only to a preview requested by a junior administrator. The row is
            // skipped unless a real year was selected and
            // GestioneStudio_CollaboratoreStampaNonConcessi returns true. For example, a year
            // equal to the null-value marker means the row is skipped and an empty string is
            // returned.
            if (parameter == GenericConst.BALANCE_BILL_PREVIEW_SHORT && this.millewin.User.Tipo == TipoUtente.JuniorAdministrator)
            {
                if (balanceYearSelected != GenericConst.QUEUE_PARAMETER_NULL_VALUE && Elvetia.NORVATEC.Gate.Utils.GestioneStudio_CollaboratoreStampaNonConcessi())
                {
                    skipSendPrescription = false;
                }
                else
                {
                    skipSendPrescription = true;
                }
            }

            if (skipSendPrescription)
            {
                return returnValue;
            }
            else if (this.millewin.User.Tipo != TipoUtente.JuniorAdministrator || e.DataSetVersion == GenericConst.DATASET_VERSION_SHORT)
            {
                QueueRow baseQueueRow;
                // Rows whose version has the skip-update prefix are used as they are. Others go
                // through Dematerialize, which hands back the input row if dematerialization
                // throws.
                if (e.DataSetVersion.StartsWith(GenericConst.DATA_SET_VERSION_SKIP_UPDATE_EXT_DAO))
                {
                    baseQueueRow = e;
                }
                else
                {
                    baseQueueRow = this.Dematerialize(e);
                }

                // The balance is read again from the row after dematerialization, not from the
                // earlier parameter. A value other than download or preview only saves the row and
                // returns an empty string.
                var balance = baseQueueRow.DataExt.DecodeParameters().GetParameter(GenericConst.QUEUE_PARAMETER_BALANCE);
                // The row is saved before it is dispatched, so the helpers start from the stored
                // state.
                using (var queueDao = new AdoQueueDao(((BackEndConnectionsParams)o.Parameter[GenericConst.SHORTCUT_CONN_BACKEND]).CloneToDbConnectionParams()))
                {
                    queueDao.Update(baseQueueRow);
                }

                if (balance == GenericConst.BALANCE_BILL_DOWNLOAD)
                {
                    returnValue = this.ProcessDownload(baseQueueRow, ref o, u);
                }
                else if (balance == GenericConst.BALANCE_BILL_PREVIEW_SHORT)
                {
                    returnValue = this.MoveSecondaryProjects(baseQueueRow, ref o, u);
                }
            }
            else if (this.millewin.User.Tipo == TipoUtente.JuniorAdministrator)
            {
                // Only memo v2 and v3 version prefixes get a preview; other junior rows return an
                // empty string with nothing done.
                if ((e.DataSetVersion.StartsWith(GenericConst.DATASET_VERSION_MEMO_V2) || e.DataSetVersion.StartsWith(GenericConst.DATASET_VERSION_MEMO_V3)))
                {
                    Elvetia.NORVATEC.Gate.Utils.GetMemoPreview(e, parameter, this.millewin);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Always returns an empty string; its effect is the row updates and the extended
        /// prescription data it writes.
        /// </summary>
        private string ProcessDownload(QueueRow e, ref GateParameters o, System.Boolean u)
        {
            var returnValue = string.Empty;
            var queueParameter = e.DataExt.DecodeParameters();
            var backEnd = (BackEndConnectionsParams)o.Parameter[GenericConst.SHORTCUT_CONN_BACKEND];

            // Ready-to-download rows and JPG or PDF versions only get a note and a timestamp
            // before being saved; their status is left unchanged.
            if (e.Status.Equals(PrescriptionStatus.ReadyToDownload) || e.DataSetVersion.Equals(GenericConst.JPG_DATASET_VERSION) || e.DataSetVersion.Equals(GenericConst.PDF_DATASET_VERSION))
            {
                if (e.Status.Equals(PrescriptionStatus.ReadyToDownload))
                {
                    e.Note = GenericConst.NOTES_MERGE_MEMO_V2;
                }
                else
                {
                    var projectName = e.ProjectName;
                    // This one project label is replaced in the note by "Fascicolo_" followed by
                    // the row's bill-year parameter.
                    if (projectName == costant.Select.LblBS199)
                    {
                        projectName = "Fascicolo_" + queueParameter.GetParameter(GenericConst.QUEUE_PARAMETER_BILL_YEAR);
                    }

                    e.Note = GenericConst.NOTES_DOWNLOAD + projectName;
                }

                e.TimeLast = DateTime.Now;
                using (AdoQueueDao queueDao = new AdoQueueDao(backEnd.CloneToDbConnectionParams()))
                {
                    queueDao.Update(e);
                }
            }
            else
            {
                // For skip-update versions the version text, minus its marker, is stored as
                // extended prescription data on the patient and prescription.
                if (e.DataSetVersion.StartsWith(GenericConst.DATA_SET_VERSION_SKIP_UPDATE_EXT_DAO))
                {
                    if (e.DataSetVersion.Equals(GenericConst.DATASET_VERSION_MOVE_MASSIVE_EX_DOWNLOAD))
                    {
                        using (AdoQueueDao queueDao = new AdoQueueDao(backEnd.CloneToDbConnectionParams()))
                        {
                            // The version is overwritten before Push, so the pushed row carries
                            // the massive queue type and every later check on e sees that new
                            // value.
                            e.DataSetVersion = GenericConst.NORVATEC_QUEUE_TYPE_MASSIVE;
                            queueDao.Push(e);
                        }

                        // The value written is a constant with the massive-move marker removed,
                        // not the row's own version.
                        this.millewin.SetExtendedImpegnativa(Tools.ConvertToHexIfNeeded(e.PatientId), Tools.ConvertToHexIfNeeded(e.PrescriptionId), GenericConst.EXTENDED_PARAMETER_FASCICOLO_AS_TXT, GenericConst.DATASET_VERSION_ROW_TXT_RESPONSE.Replace(GenericConst.DATASET_VERSION_MOVE_MASSIVE_EX_DOWNLOAD, string.Empty));
                    }
                    else
                    {
                        // Replace removes every occurrence of the prefix, not only the leading
                        // one: a version made of the prefix followed by X stores X.
                        this.millewin.SetExtendedImpegnativa(Tools.ConvertToHexIfNeeded(e.PatientId), Tools.ConvertToHexIfNeeded(e.PrescriptionId), GenericConst.EXTENDED_PARAMETER_FASCICOLO_AS_TXT, e.DataSetVersion.Replace(GenericConst.DATA_SET_VERSION_SKIP_UPDATE_EXT_DAO, string.Empty));
                    }
                }

                // Obsolete rows keep their status. Others become Sent only for non-junior users or
                // for skip-update versions.
                if (e.Status != PrescriptionStatus.Obsolete)
                {
                    if (this.millewin.User.Tipo != TipoUtente.JuniorAdministrator || e.DataSetVersion.StartsWith(GenericConst.DATA_SET_VERSION_SKIP_UPDATE_EXT_DAO))
                    {
                        using (AdoQueueDao queueDao = new AdoQueueDao(backEnd.CloneToDbConnectionParams()))
                        {
                            e.Status = PrescriptionStatus.Sent;

                            // l'update è qua solo per non ri-fare il dematerializzazione, per momento non faccio altri operazioni.
                            queueDao.Update(e);
                        }
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Acts only on Sent rows with at least one secondary project, and always returns an empty
        /// string.
        /// </summary>
        private string MoveSecondaryProjects(QueueRow e, ref GateParameters o, System.Boolean u)
        {
            var returnValue = string.Empty;
            var queueParameter = e.DataExt.DecodeParameters();

            if (e.SecondaryProjects.Count > 0 && e.Status == PrescriptionStatus.Sent)
            {
                // The DataExt as it was before the loop is passed to every move call.
                var originalDataExt = e.DataExt;
                var balanceYearSelected = queueParameter.GetParameter(GenericConst.QUEUE_PARAMETER_BALANCE_YEAR_SELECTED);

                foreach (var secondaryMemoProjectName in e.SecondaryProjects)
                {
                    // The outpatient-services project is skipped only when no balance year was
                    // selected; every other project is always moved.
                    if (!string.IsNullOrEmpty(balanceYearSelected) || !secondaryMemoProjectName.Equals(costant.Select.LblPrestAmbulatoriali))
                    {
                        GateCore.PrescriptionGateBase.MoveMemoSecondaryProject(secondaryMemoProjectName, e, balanceYearSelected, originalDataExt);
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Returns the dematerialized row, or, after any exception, records the abort and returns
        /// the row it was given.
        /// </summary>
        private QueueRow Dematerialize(QueueRow e)
        {
            try
            {
                e = DEMAT_client.DoDematNoLegacy(e, this.gateParameters, ref this.demat);
            }
            catch (Exception ex)
            {
                DEMAT_client.AbortDoDemat(e, MethodBase.GetCurrentMethod().Name, GenericConst.PDSGATE_WARNING, "An exception was caught during dematerialization. " + ex.Message);
            }

            return e;
        }

        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1101:PrefixLocalCallsWithThis", Justification = "Reviewed. Suppression is OK here.")]
        public override bool Stop()
        {
            try
            {
                if (this.demat != null)
                {
                    this.demat.Close();
                }

                return base.Stop();
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
