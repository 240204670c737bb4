using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Eu.Teltaza.MilleCommons.Beans
{
    // Members of the demat data classes, as the demat client (137 PrescriptionDematExtensionMethods,
    // DoDematManager) fills and reads them and the gates (Eu.Teltaza.MilleDemat.*) use them.
    // Item classes are filled from the host's prescription XML by element name (lower-cased
    // property name; "Attribute_" properties from attributes), so their properties keep those names.

    public partial class PrescriptionDemat
    {
        public Actors Actors { get; set; }
        public PrescriptionMetadata PrescriptionMetadata { get; set; }
        public PrescriptionData PrescriptionData { get; set; }
    }

    public partial class PrescriptionResponse
    {
        public ResponseMetadata ResponseMetadata { get; set; } = new ResponseMetadata();
        public Dictionary<string, object> SessionParameters { get; set; } = new Dictionary<string, object>();
    }

    public class Actors
    {
        public Patient Paziente { get; set; }
        public Practitioner UtenteCorrente { get; set; }
        public Practitioner TitolareAssistito { get; set; }
        public Practitioner FirmatarioRicetta { get; set; }
        public Practitioner IntestatarioRicetta { get; set; }
        public Credentials CredenzialiPerDemat { get; set; }
        public X509Certificate2 CertificatoAutenticazionePerDemat { get; set; }
        public string Auth2F { get; set; }
    }

    public class PrescriptionMetadata
    {
        public bool IsCancellation { get; set; }
        public string NreForDemat { get; set; }
        public string NreForCancellation { get; set; }
        public string NrbeForCancellation { get; set; }
        public string PinNrbeForCancellation { get; set; }
        public string PrescriptionRowId { get; set; }
        public string ConcessoSSN { get; set; }
        public string StampaFacsimile { get; set; }
        public string DataSetVersion { get; set; }
        public PrescriptionStatus Status { get; set; }
        public Dictionary<string, string> RegionalParameters { get; set; } = new Dictionary<string, string>();
        public string OPZIONE_MELSARIX_urltest_invio_demat { get; set; }
        public string OPZIONE_MELSARIX_urltest_invio_demat_non_ssn { get; set; }
        public string OPZIONE_MELSARIX_urltest_annulla_demat { get; set; }
        public string OPZIONE_MELSARIX_urltest_annulla_demat_non_ssn { get; set; }
        public string OPZIONE_GALVEVIA_urltest_invio_demat_nssn { get; set; }
        public string OPZIONE_GALVEVIA_urltest_annulla_demat_non_ssn { get; set; }
        public string OPZIONE_demat_versione_promemoria { get; set; }
        public string OPZIONE_demat_nonssn_timeout { get; set; }
        public string OPZIONE_firmatario_ha_suoi_nre { get; set; }
        public string OPZIONE_codice_asl_pre_accorpamento { get; set; }
        public string LAZIO_protocolloImpegnativa { get; set; }
        public string SOLE_prepopolamentoVersione { get; set; }
        public string LANVEDOR_intestatarioRicetta_OpzioneLanvedorCur { get; set; }
        public string EndpointPrescriptionAvailibility { get; set; }
    }

    public class PrescriptionData
    {
        public string CatalogoNome { get; set; }
        public string CatalogoVersione { get; set; }
        public ImpegnativaDemat Impegnativa { get; set; }
        public List<ProblemaDemat> Problemi { get; set; }
        public List<ConsensoDemat> Consensi { get; set; }
        public List<Exemption> Esenzioni { get; set; }

        /// <summary>
        /// The prescription again as the host's publication XML (the elements it was read from),
        /// with the patient's identity; written to the demat log as DEMAT_xml_NEW.xml.
        /// </summary>
        public string GetPublImpegnativaXml(Patient paziente)
        {
            var impegnativa = ToElement("IMPEGNATIVA", Impegnativa);
            if (Impegnativa?.Esenzione != null) impegnativa.Add(ToElement("ESENZIONE", Impegnativa.Esenzione));
            foreach (var a in Impegnativa?.Accertamenti ?? new List<AccertamentoDemat>())
                impegnativa.Add(ToElement(a.IsVaria ? "PRESCRIZIONE_VARIA" : "PRESCRIZIONE_ACCERTAMENTO", a));
            foreach (var f in Impegnativa?.Farmaci ?? new List<FarmacoDemat>())
                impegnativa.Add(ToElement("PRESCRIZIONE_FARMACO", f));
            var root = new XElement("PUBLICATION",
                new XElement("descrizione_catalogo", CatalogoNome),
                new XElement("versione_catalogo", CatalogoVersione),
                ToElement("PAZIENTE", paziente),
                new XElement("Elenco_problemi", (Problemi ?? new List<ProblemaDemat>()).Select(p => ToElement("PROBLEMA", p))),
                new XElement("Elenco_consensi", (Consensi ?? new List<ConsensoDemat>()).Select(c => ToElement("AUTORIZZAZIONE_PRIVACY", c))),
                new XElement("Elenco_esenzioni", (Esenzioni ?? new List<Exemption>()).Select(e => ToElement("ESENZIONE", e))),
                new XElement("Elenco_impegnative", impegnativa));
            return root.ToString();
        }

        private static XElement ToElement(string name, object item)
        {
            var element = new XElement(name);
            if (item == null) return element;
            foreach (PropertyInfo prop in item.GetType().GetProperties())
            {
                var value = prop.GetValue(item);
                if (value == null) continue;
                var tag = prop.Name.ToLower();
                if (tag.StartsWith("attribute_"))
                    element.SetAttributeValue(tag.Substring("attribute_".Length), value);
                else if (value is string || value is DateTime? || value.GetType().IsValueType)
                    element.Add(new XElement(tag, value is DateTime d ? d.ToString("yyyy-MM-dd") : value.ToString()));
            }
            return element;
        }
    }

    public class ImpegnativaDemat
    {
        public string Concesso_ssn { get; set; }
        public string Tipo_impegnativa { get; set; }
        public string Priorita { get; set; }
        public string Tipo_ricetta { get; set; }
        public string Note { get; set; }
        public Exemption Esenzione { get; set; }
        public List<AccertamentoDemat> Accertamenti { get; set; }
        public List<FarmacoDemat> Farmaci { get; set; }
    }

    public class CodicePrescrizioneDemat
    {
        public CodicePrescrizioneDemat(string codice, string tipo_codice)
        {
            Codice = codice;
            Tipo_codice = tipo_codice;
        }
        public string Codice { get; set; }
        public string Tipo_codice { get; set; }
    }

    public class AllergeneDemat
    {
        public AllergeneDemat(string oid, string codice, string valore)
        {
            Oid = oid;
            Codice = codice;
            Valore = valore;
        }
        public string Oid { get; set; }
        public string Codice { get; set; }
        public string Valore { get; set; }
    }

    public class AccertamentoDemat
    {
        public string Attribute_io_id_prescrizione { get; set; }
        public string Attribute_io_id_problema { get; set; }
        public string Nome_prescrizione { get; set; }
        public string Nota { get; set; }
        public string Quesito_diagnostico { get; set; }
        [XmlIgnore] public int Quantita_da_riga_impegnativa { get; set; }
        [XmlIgnore] public int Sedute_da_riga_impegnativa { get; set; }
        [XmlIgnore] public bool IsVaria { get; set; }
        [XmlIgnore] public bool IsPrelievo { get; set; }
        [XmlIgnore] public bool IsTracciante { get; set; }
        [XmlIgnore] public bool IsTelevisita { get; set; }
        [XmlIgnore] public bool IsTrasporto { get; set; }
        [XmlIgnore] public Trasporto Trasporto { get; set; }
        [XmlIgnore] public CodicePrescrizioneDemat Codice_prescrizione { get; set; }
        [XmlIgnore] public List<AllergeneDemat> Allergeni { get; set; }
        [XmlIgnore] public List<KeyValuePair<string, string>> AdditionalFields { get; set; }
    }

    /// <summary>Transport request of a test, read with XmlSerializer from its "Trasporto" element.</summary>
    [XmlRoot("Trasporto")]
    public class Trasporto
    {
        [XmlElement("andata_ritorno")] public string Andata_ritorno { get; set; }
        [XmlElement("tipo_trasporto")] public string Tipo_trasporto { get; set; }
        [XmlElement("motivazione")] public string Motivazione { get; set; }
    }

    public class FarmacoDemat
    {
        public string Attribute_io_id_prescrizione { get; set; }
        public string Attribute_io_id_problema { get; set; }
        public string Nome_prescrizione { get; set; }
        public string Codice_aic { get; set; }
        public string Posologia { get; set; }
        public string Nota { get; set; }
        [XmlIgnore] public int Quantita_da_riga_impegnativa { get; set; }
        [XmlIgnore] public int? Numero_ripetibilita_da_riga_impegnativa { get; set; }
        [XmlIgnore] public string Tdl { get; set; }
    }

    public class ProblemaDemat
    {
        public string Attribute_io_id_problema { get; set; }
        public string Codice_icd9 { get; set; }
        public string Descrizione { get; set; }
    }

    public class ConsensoDemat
    {
        public string Tipo_consenso { get; set; }
        public string Valore { get; set; }
        public DateTime? Data_consenso { get; set; }
    }

    /// <summary>What a demat plug-in reports back about one prescription (read by DoDematManager).</summary>
    public class ResponseMetadata
    {
        public ServerResponseStatusType ServerResponseStatusType { get; set; } = ServerResponseStatusType.Error;
        public string DataSetVersion { get; set; }
        public PrescriptionStatus Status { get; set; }
        public DateTime TimeLast { get; set; } = DateTime.Now;
        public string AssignedIup { get; set; }
        public string DispReg { get; set; }
        public string ReturnedAuthenticationCode { get; set; }
        public string ReturnedIdentificativoUnivoco { get; set; }
        public string ReturnedNre { get; set; }
        public string ReturnedNrbe { get; set; }
        public string ReturnedPinNrbe { get; set; }
        public string NotUsedNreForDemat { get; set; }
        public string Note { get; set; }
        public string Info { get; set; }
        public string SentRequestMessage { get; set; }
        public string ReceivedResponseMessage { get; set; }
        public string XmlPrintStream { get; set; }
        public Dictionary<string, string> RegionalParameters { get; set; } = new Dictionary<string, string>();
        public AsyncQueueManagementChoiceType SuspensionChoiceType { get; set; } = AsyncQueueManagementChoiceType.AsyncError;
        public string SuspensionType { get; set; }
        public string SuspensionMessage { get; set; }
        public string SuspensionReasonsToForcePrescription { get; set; }
        public bool RequestedActionLockCredentials { get; set; }
        public bool RequestedActionEmptyCredentials { get; set; }
        public bool RequestedActionEmptyPin { get; set; }
        public bool RequestedActionAbortImpegnativa { get; set; }
        public bool RequestedActionRelogin { get; set; }
    }
}
