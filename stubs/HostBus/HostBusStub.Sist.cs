// Stand-in for the SIST therapy-plan services (AAGC) that the host bus hands the SIST_* events of
// PridaLix.Servizi (144) on to: it keeps in memory the plans it is sent (JSON of the event data)
// and answers from them, in the JSON form Servizi reads (send and cancel wrapped in "return").
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace HostBus
{
    public partial class HostBusStub
    {
        private readonly List<JObject> piani = new List<JObject>();

        private string SistPiano(string evento, string data)
        {
            lock (piani)
            {
                switch (evento)
                {
                    case "SIST_SetPianoTerapeutico":
                        JObject vo = (JObject)JObject.Parse(data)["pianoTerapeuticoVo"];
                        if (string.IsNullOrEmpty((string)vo["documento"]))
                            return Wrap(Esito("0001", "Allegato del piano assente"));
                        string numero = string.IsNullOrEmpty((string)vo["numProtocollo"]) ? "SIST" + (piani.Count + 1).ToString("D6") : (string)vo["numProtocollo"];
                        piani.RemoveAll(p => (string)p["numProtocollo"] == numero);
                        piani.Add(new JObject { ["numProtocollo"] = numero, ["argomento"] = vo["argomento"], ["cfMedico"] = vo["cfMedico"], ["documento"] = vo["documento"], ["attivo"] = true });
                        return Wrap(new JObject { ["codEsito"] = "0000", ["numProtocollo"] = numero, ["protocolloTransazione"] = Guid.NewGuid().ToString("N"), ["dataInserimento"] = DateTime.Today.ToString("yyyy-MM-dd"), ["timestamp"] = DateTime.Now.ToString("s") });
                    case "SIST_GetElencoPianoTerapeutico":
                        JObject filtro = JObject.Parse(data);
                        return new JObject
                        {
                            ["codEsito"] = "0000",
                            ["protocolloTransazione"] = Guid.NewGuid().ToString("N"),
                            ["listaProtocolliPT"] = new JArray(piani.Where(p => (bool)p["attivo"] && (string)p["argomento"] == (string)filtro["argomento"])
                                .Select(p => new JObject { ["numProtocollo"] = p["numProtocollo"], ["argomento"] = p["argomento"] }))
                        }.ToString();
                    case "SIST_GetPianoTerapeutico":
                    case "SIST_SetAnnullaPianoTerapeutico":
                        string cercato = (string)JObject.Parse(data)["pianoTerapeuticoVo"]?["numProtocollo"];
                        JObject piano = piani.FirstOrDefault(p => (string)p["numProtocollo"] == cercato && (bool)p["attivo"]);
                        if (piano == null)
                            return evento == "SIST_GetPianoTerapeutico" ? Esito("0003", "Piano " + cercato + " non trovato o non attivo").ToString() : Wrap(Esito("0003", "Piano " + cercato + " non trovato o non attivo"));
                        if (evento == "SIST_GetPianoTerapeutico")
                            return new JObject { ["codEsito"] = "0000", ["protocolloTransazione"] = Guid.NewGuid().ToString("N"), ["documento"] = piano["documento"] }.ToString();
                        piano["attivo"] = false;
                        return Wrap(new JObject { ["codEsito"] = "0000", ["protocolloTransazione"] = Guid.NewGuid().ToString("N") });
                    default:
                        return null;
                }
            }
        }

        private static JObject Esito(string codice, string messaggio) =>
            new JObject { ["codEsito"] = codice, ["elencoErrori"] = new JArray(new JObject { ["codEsito"] = codice, ["esito"] = messaggio, ["tipoErrore"] = "B" }) };

        private static string Wrap(JObject risposta) => new JObject { ["return"] = risposta }.ToString();
    }
}
