/*
 * Variant of the citizen-identification call that asks for prescriber exemption data. It reuses
 * the parent's reply parsing, dataset version and success node name, and replaces only the method
 * name, namespace and request content. The profile it sends carries fiscal codes, an optional
 * codiceTS taken from LastDigits and a fixed tipoAnagrafica.
 */
using PatientServer.Entities;
using PatientServer.Utils;
using RemoteServicesCommons.Models;
using RemoteServicesCommons.Models.Anag;
using System.Collections.Generic;
using System.Web;
using System.Xml;
using RemoteServicesCommons.Models.Core;

namespace PatientServer.Core.Utils.SOAP
{ 
    public class ICCEIdentificaCittadinoSostitutoSISSXmlSOAPHelper : ICCEIdentificaCittadinoSISSXmlSOAPHelper
    {
        /// <summary>
        /// Sent as the codiceTS element; when null the element is left out.
        /// </summary>
        private string LastDigits;

        public ICCEIdentificaCittadinoSostitutoSISSXmlSOAPHelper(
                List<string> ids,
                string lastDigits,
                Patient patient,
                bool getNew, 
                bool getCurrent, 
                bool getRevoked): base (ids, patient, getNew, getCurrent, getRevoked)
        {
            LastDigits = lastDigits;
            this.Patient = patient;
        }

        /// <summary>
        /// Overridden so the base BuildSOAPEnvelope reaches this class's private profile builder;
        /// the parent's builder is private and cannot be reached from here.
        /// </summary>
        public override void AppendSOAPEnvelopeElement(XmlDocument doc, XmlNode node)
        {
            XmlNode paramBody = node.AppendChild(doc.CreateElement("profiloCittadino"));
            AppendCitizenProfileData(doc, paramBody);
        }

        /// <summary>
        /// Elements are appended in this order: fiscal code from Ids, then Patient.FiscalCode, then
        /// codiceTS, then tipoAnagrafica. When both Ids[0] and Patient are given, codiceFiscale
        /// appears twice. codiceTS appears once, only when LastDigits is not null.
        /// </summary>
        private void AppendCitizenProfileData(XmlDocument doc, XmlNode node)
        {
            if (Ids != null && Ids.Count > 0 && Ids[0] != null)
            {
                node.AppendChild(doc.CreateElement("codiceFiscale")).InnerText = Ids[0];
            }
            if (Patient != null)
            {
                // Only null is checked here, so an empty FiscalCode still produces an empty
                // codiceFiscale element, unlike the parent, which skips empty values.
                if (Patient.FiscalCode != null)
                {
                    node.AppendChild(doc.CreateElement("codiceFiscale")).InnerText = Patient.FiscalCode;
                }
            }
            if (LastDigits != null)
            {
                node.AppendChild(doc.CreateElement("codiceTS")).InnerText = LastDigits;
            }

            node.AppendChild(doc.CreateElement("tipoAnagrafica")).InnerText = "EA";
        }

        public override string GetMethodName()
        {
            return "ICCE.consultaEsenzioniPrescrittore";
        }

        public override string GetNamespaceUri()
        {
            return "http://www.crs.norneza.it/schemas/DCSanita/ICCE/2022-01/consultaEsenzioniPrescrittore/";
        }
    }
}
