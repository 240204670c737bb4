// Stand-in for the SIST e-prescription service (CVP) that the host bus hands the prescription
// events of PridaLix.Servizi (144) on to: SIST_SetRegistraPrescrizione accepts a signed
// prescription (base64, not empty) and keeps it; SIST_SetAnnullaPrescrizione cancels an IUP once
// (it keeps the cancelled IUPs). Answers in the JSON form Servizi reads (esito, elencoAnomalie).
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace HostBus
{
    public partial class HostBusStub
    {
        private readonly List<byte[]> registrate = new List<byte[]>();
        private readonly HashSet<string> annullate = new HashSet<string>();

        private string SistPrescrizione(string evento, string data)
        {
            lock (annullate)
            {
                switch (evento)
                {
                    case "SIST_SetRegistraPrescrizione":
                        byte[] firmata;
                        try { firmata = Convert.FromBase64String((string)JObject.Parse(data)["prescrizioneFirmata"] ?? string.Empty); }
                        catch (FormatException) { firmata = new byte[0]; }
                        if (firmata.Length == 0)
                            return Anomalia("KO", "5001", "Prescrizione firmata assente o non leggibile");
                        registrate.Add(firmata);
                        return new JObject { ["esito"] = "OK" }.ToString();
                    case "SIST_SetAnnullaPrescrizione":
                        string iup = (string)JObject.Parse(data)["IUP"];
                        if (!string.IsNullOrWhiteSpace(iup) && annullate.Add(iup))
                            return new JObject { ["esito"] = "true" }.ToString();
                        return Anomalia("false", "5004", "Prescrizione " + iup + " gia' annullata o inesistente");
                    default:
                        return null;
                }
            }
        }

        private static string Anomalia(string esito, string codice, string descrizione) =>
            new JObject { ["esito"] = esito, ["elencoAnomalie"] = new JArray(new JObject { ["codCriticita"] = "E", ["codice"] = codice, ["descrizione"] = descrizione }) }.ToString();
    }
}
