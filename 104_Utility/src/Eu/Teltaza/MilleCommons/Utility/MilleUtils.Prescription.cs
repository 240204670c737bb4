using System;
using System.Collections.Generic;
using System.Xml;
using Beans.Commons;
using Eu.Teltaza.MilleCommons.Beans;

namespace Eu.Teltaza.MilleCommons.Utility
{
    // The prescription-XML steps DAO's DaoTools calls, written from its
    // callers and the paths the DAO already fills (Intestazione/MEDICO_*/MMG, SOFTWARE_INVIANTE).
    public static partial class MilleUtils
    {
        /// <summary>
        /// Writes the regional parameters (nome_prodotto, versione_prodotto, ...) under
        /// Intestazione/SOFTWARE_INVIANTE. "_SAFE": on any failure the document is returned as it
        /// was given.
        /// </summary>
        public static XmlDocument AddSoftwareInvianteToMwPrescriptionXd_SAFE(XmlDocument xmlDocument, Dictionary<string, string> regParams)
        {
            try
            {
                string root = DocumentElement(xmlDocument);
                foreach (KeyValuePair<string, string> param in regParams ?? new Dictionary<string, string>())
                {
                    SetValue(xmlDocument, root + "/Intestazione/SOFTWARE_INVIANTE/" + param.Key, param.Value);
                }
            }
            catch (Exception)
            {
            }
            return xmlDocument;
        }

        /// <summary>
        /// The prescription XML as sent ("post"): the one given, with the project of the queue
        /// parameters in SOFTWARE_INVIANTE/id_progetto and the titolare, sending (firmatario) and
        /// owning (intestatario) doctors in MEDICO_TITOLARE, MEDICO_INVIANTE and
        /// MEDICO_INTESTATARIO. A missing doctor leaves its block as it is.
        /// </summary>
        public static XmlDocument GetMwPrescriptionPost(string servizio, string xmlMwPrescriptionPre, Dictionary<string, QueueParameter> parameters, Practitioner titolare, Practitioner firmatario, Practitioner intestatario)
        {
            XmlDocument xmlDocument = LoadXml(xmlMwPrescriptionPre);
            string root = DocumentElement(xmlDocument);

            string progetto = parameters != null && parameters.ContainsKey("Progetto") ? parameters.GetParameter("Progetto") : null;
            if (!string.IsNullOrEmpty(progetto))
            {
                SetValue(xmlDocument, root + "/Intestazione/SOFTWARE_INVIANTE/id_progetto", progetto);
            }

            SetMedico(xmlDocument, root + "/Intestazione/MEDICO_TITOLARE", titolare);
            SetMedico(xmlDocument, root + "/Intestazione/MEDICO_INVIANTE", firmatario);
            SetMedico(xmlDocument, root + "/Intestazione/MEDICO_INTESTATARIO", intestatario);
            return xmlDocument;
        }

        private static void SetMedico(XmlDocument xmlDocument, string path, Practitioner medico)
        {
            if (medico == null)
            {
                return;
            }
            SetValue(xmlDocument, path + "/MMG/codice_regionale_mmg", medico.CodiceRegionale);
            SetValue(xmlDocument, path + "/MMG/PERSONA/codice_fiscale", medico.CodiceFiscale);
            SetValue(xmlDocument, path + "/MMG/PERSONA/cognome", medico.Cognome);
            SetValue(xmlDocument, path + "/MMG/PERSONA/nome_persona", medico.Nome);
            SetValue(xmlDocument, path + "/MMG/ASL_DI_CONVENZIONE/ASL/codice_asl", medico.CodiceAsl);
            SetValue(xmlDocument, path + "/MMG/ASL_DI_CONVENZIONE/ASL/codice_regione", medico.CodiceRegione);
        }
    }
}
