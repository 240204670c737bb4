using System;
using System.Collections.Generic;
using System.Xml;
using Beans;
using Elvetia.Millewin.Contract;
using Eu.Teltaza.MilleCommons.Utility;
using Utility;

namespace DAO.Millewin
{
    public static partial class DaoTools
    {
        /// <summary>The professional with the host id (null for no id), as the host program knows him.</summary>
        public static User GetProfessionistaFromParamsByIdMw(GateParameters glb_params, IMillewin millewin, IdMwUser idMw)
        {
            return idMw == null ? null : millewin.GetProfessionista(idMw);
        }

        /// <summary>The professional with the fiscal code (null for no code), as the host program knows him.</summary>
        public static User GetProfessionistaFromParamsByCf(GateParameters glb_params, IMillewin millewin, string codiceFiscale)
        {
            return string.IsNullOrEmpty(codiceFiscale) ? null : millewin.GetProfessionistaByCf(codiceFiscale);
        }

        /// <summary>The prescription XML as sent (MilleUtils.GetMwPrescriptionPost), from the host program's users.</summary>
        public static XmlDocument GetMwPrescriptionPost(string xmlMwPrescriptionPre, Dictionary<string, Beans.Commons.QueueParameter> parameters, User titolare, User firmatario, User intestatario)
        {
            return MilleUtils.GetMwPrescriptionPost(string.Empty, xmlMwPrescriptionPre, parameters, titolare?.GetUserDemat(), firmatario?.GetUserDemat(), intestatario?.GetUserDemat());
        }

        /// <summary>SOFTWARE_INVIANTE with the host program's versions, where the registry has them.</summary>
        public static XmlDocument AddSoftwareInvianteToXdMwPrescription(XmlDocument xmlDocument)
        {
            var versions = new Dictionary<string, string>();
            try
            {
                versions["versione_prodotto"] = MilleUtils.GetVersionMw_NOT_SAFE();
                versions["versione_rc"] = MilleUtils.GetVersionRC_NOT_SAFE();
            }
            catch (Exception) { }
            return MilleUtils.AddSoftwareInvianteToMwPrescriptionXd_SAFE(xmlDocument, versions);
        }

        /// <summary>A professional of the prescription under Intestazione/&lt;funzione&gt;.</summary>
        public static void AddProfessionistaToXdMwPrescription(XmlDocument xmlDocument, User medico, string funzione, string descrizione)
        {
            MilleUtils.AddProfessionistaToMwPrescriptionXd(xmlDocument, medico?.GetUserDemat(), funzione, descrizione);
        }
    }
}
