using System;
using System.Collections.Generic;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;

namespace Eu.Teltaza.MilleDemat
{
    /// <summary>The members the QUAVETIA gate (085, DEMAT_QUAVETIA.dll) takes from the base.</summary>
    public abstract partial class DEMAT_BASE
    {
        /// <summary>The host's prescription as it goes to the server (no IUP is written into it here).</summary>
        protected string xmlMwPrescriptionPost => xmlMwPrescription;

        /// <summary>
        /// The SOLE XML of the host's prescription, through the project's compiled stylesheet.
        /// Null when it cannot be built.
        /// </summary>
        public static string QUAVETIA_GetXmlExternalPrescription(string xmlMwPrescription, Type xsl, Dictionary<string, string> parametri, LogExFunction logFunction)
        {
            try
            {
                return MilleUtils.TransformXml(xmlMwPrescription, xsl);
            }
            catch (Exception ex)
            {
                logFunction?.Invoke("Fallita trasformazione da xml_mw a xml SOLE: " + ex.Message, LogLevel.Error, nameof(QUAVETIA_GetXmlExternalPrescription), ex);
                return null;
            }
        }

        /// <summary>
        /// A prescription the server resolved that waits for a further step (the confirmation):
        /// the choice goes to the client, which suspends the row with it; in asynchronous mode it
        /// prints on white paper (dataset 2.2).
        /// </summary>
        protected void ProcessPrescriptionReponseDialogManagerOnSuccess(AsyncQueueManagementChoiceType asyncQueueManagementChoiceType, string xmlMwPrescription)
        {
            responseMetadata.SuspensionChoiceType = asyncQueueManagementChoiceType;
            if (asyncNorvatecQueueManagment)
                responseMetadata.DataSetVersion = "2.2";
        }
    }
}
