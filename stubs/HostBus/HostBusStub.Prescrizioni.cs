// Stand-in for the SIST e-prescription service (CVP) that the host bus hands the prescription
// events of PridaLix.Servizi (144) on to: SIST_SetRegistraPrescrizione accepts a signed
// prescription (base64 of its CDA, as the bus's SIST_FIRMA hands it back) and keeps it under its IUP,
// the CDA's id extension, with the patient's fiscal code (recordTarget/patientRole/id);
// SIST_GetPrescrizioneIdentificata gives back the CDA and state of a kept prescription of that patient;
// SIST_SetAnnullaPrescrizione cancels a kept IUP once and refuses any other. Answers in the JSON form
// Servizi reads (esito, elencoAnomalie, cdaInstance, statoRicetta).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace HostBus
{
    public partial class HostBusStub
    {
        private static readonly XNamespace Hl7 = "urn:hl7-org:v3";
        private readonly Dictionary<string, XElement> registrate = new Dictionary<string, XElement>();
        private readonly HashSet<string> annullate = new HashSet<string>();

        private string SistPrescrizione(string evento, string data)
        {
            lock (annullate)
            {
                switch (evento)
                {
                    case "SIST_SetRegistraPrescrizione":
                        XElement cda;
                        try { cda = XDocument.Parse(Encoding.UTF8.GetString(Convert.FromBase64String((string)JObject.Parse(data)["prescrizioneFirmata"] ?? string.Empty))).Root; }
                        catch (FormatException) { cda = null; }
                        catch (System.Xml.XmlException) { cda = null; }
                        string iup = (string)cda?.Element(Hl7 + "id")?.Attribute("extension");
                        if (string.IsNullOrEmpty(iup))
                            return Anomalia("KO", "5001", "Prescrizione firmata assente o non leggibile");
                        if (registrate.ContainsKey(iup))
                            return Anomalia("KO", "5002", "Prescrizione " + iup + " gia' registrata");
                        registrate[iup] = cda;
                        return new JObject { ["esito"] = "OK" }.ToString();
                    case "SIST_GetPrescrizioneIdentificata":
                        JObject richiesta = JObject.Parse(data);
                        string cercato = (string)richiesta["IUP"];
                        if (!registrate.TryGetValue(cercato ?? string.Empty, out XElement tenuta)
                            || (string)tenuta.Descendants(Hl7 + "patientRole").Elements(Hl7 + "id").Attributes("extension").FirstOrDefault() != (string)richiesta["CodiceFiscale"])
                            return new JObject { ["elencoAnomalie"] = new JArray(new JObject { ["codCriticita"] = "C", ["codice"] = "5003", ["descrizione"] = "Prescrizione " + cercato + " non trovata per l'assistito" }) }.ToString();
                        return new JObject { ["cdaInstance"] = tenuta.ToString(SaveOptions.DisableFormatting), ["statoRicetta"] = annullate.Contains(cercato) ? "ANNULLATA" : "PRESCRITTA" }.ToString();
                    case "SIST_SetAnnullaPrescrizione":
                        string annullata = (string)JObject.Parse(data)["IUP"] ?? string.Empty;
                        if (registrate.ContainsKey(annullata) && annullate.Add(annullata))
                            return new JObject { ["esito"] = "true" }.ToString();
                        return Anomalia("false", "5004", "Prescrizione " + annullata + " gia' annullata o inesistente");
                    default:
                        return null;
                }
            }
        }

        private static string Anomalia(string esito, string codice, string descrizione) =>
            new JObject { ["esito"] = esito, ["elencoAnomalie"] = new JArray(new JObject { ["codCriticita"] = "E", ["codice"] = codice, ["descrizione"] = descrizione }) }.ToString();
    }
}
