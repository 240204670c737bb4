// Stand-in for the SIST therapy-plan and registry services (AAGC) that the host bus hands the SIST_* events of
// PridaLix.Servizi (144) on to: it keeps in memory the plans it is sent (JSON of the event data)
// and answers from them, in the JSON form Servizi reads (send and cancel wrapped in "return").
// The registry queries answer from the host database's patients (pazienti, nos_002 choices, cart_paz_ese
// exemptions) of the doctor signed in to SIST (SIST_LOGIN "cf|code|asl"): the doctor's patients at a date
// (SIST_GetListaAssistitiMedico), those with exemptions (SIST_GetListaEsenti), the patients matching
// "cf|nome|cognome|dataNascita" (SIST_GetAssistibili). SIST_SetVaccinazione keeps the vaccinations of the
// database's patients, refusing a repeat (L00010, with the held id) and missing data; SIST_UpdateVaccinazione
// and SIST_DeleteVaccinazione change or cancel a kept one by its id (an unknown id is refused, L00011).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;
using Npgsql;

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

        private readonly List<JObject> vaccinazioni = new List<JObject>();

        private string SistRegistro(string evento, string data)
        {
            string medico = (values.TryGetValue("SIST_LOGIN", out string login) ? login : string.Empty).Split('|')[0];
            switch (evento)
            {
                case "SIST_LOGIN":
                    values["SIST_LOGIN"] = data;
                    return data;
                case "SIST_GetListaAssistitiMedico":
                    DateTime alla = DateTime.ParseExact(data, "dd/MM/yyyy", CultureInfo.InvariantCulture);
                    return new JObject { ["elencoAssistiti"] = Assistiti("JOIN users u ON u.userid = n.pa_medi WHERE u.ut_cf = @p0 AND (n.pa_dscelta IS NULL OR n.pa_dscelta <= @p1) " +
                        "AND (n.pa_drevoca IS NULL OR n.pa_drevoca > @p1) AND (p.decesso IS NULL OR p.decesso > @p1)", medico, alla) }.ToString();
                case "SIST_GetListaEsenti":
                    var esenti = new JArray();
                    foreach (JObject assistito in Assistiti("JOIN users u ON u.userid = n.pa_medi WHERE u.ut_cf = @p0 AND n.pa_drevoca IS NULL", medico))
                    {
                        JArray codici = Elenco("SELECT e.cod_ese AS codice FROM cart_paz_ese e JOIN pazienti p ON p.codice = e.codice WHERE p.codice_fiscale = @p0 " +
                            "AND (e.dscdese IS NULL OR e.dscdese >= now()) ORDER BY e.rowid", (string)assistito["codiceFiscale"]);
                        if (codici.Count > 0)
                            esenti.Add(new JObject { ["codiceFiscale"] = assistito["codiceFiscale"], ["elencoGruppi"] = new JArray(new JObject { ["elencoEsenzioni"] = codici }) });
                    }
                    return new JObject { ["elencoAssistiti"] = esenti }.ToString();
                case "SIST_GetAssistibili":
                    string[] f = (data + "|||").Split('|');
                    return new JObject { ["elenco"] = Assistiti("WHERE (@p0 = '' OR upper(p.codice_fiscale) = @p0) AND (@p1 = '' OR upper(p.nome) = upper(@p1)) " +
                        "AND (@p2 = '' OR upper(p.cognome) = upper(@p2)) AND (@p3 = '' OR to_char(p.nascita, 'YYYY-MM-DD') = @p3 OR to_char(p.nascita, 'DD/MM/YYYY') = @p3)", f[0], f[1], f[2], f[3]) }.ToString();
                case "SIST_SetVaccinazione":
                    JObject v = JObject.Parse(data);
                    string[] mancanti = new[] { "codiceFiscaleAssistito", "codiceFiscaleVaccinatore", "codiceAIC", "dataVaccinazione" }.Where(c => string.IsNullOrEmpty((string)v[c])).ToArray();
                    if (mancanti.Length > 0)
                        return Errore("L00001", "Dati obbligatori mancanti: " + string.Join(", ", mancanti), null);
                    if (Assistiti("WHERE p.codice_fiscale = @p0", (string)v["codiceFiscaleAssistito"]).Count == 0)
                        return Errore("L00002", "Assistito " + v["codiceFiscaleAssistito"] + " non presente in anagrafe", null);
                    lock (vaccinazioni)
                    {
                        JObject presente = vaccinazioni.FirstOrDefault(x => x["annullata"] == null && new[] { "codiceFiscaleAssistito", "codiceAIC", "dataVaccinazione" }.All(c => (string)x[c] == (string)v[c]));
                        if (presente != null)
                            return Errore("L00010", "Vaccinazione gia' presente", (string)presente["idVaccinazione"]);
                        v["idVaccinazione"] = "VAC" + (vaccinazioni.Count + 1).ToString("D8");
                        vaccinazioni.Add(v);
                        return new JObject { ["successo"] = new JObject { ["esito"] = "OK", ["idVaccinazione"] = v["idVaccinazione"] } }.ToString();
                    }
                case "SIST_UpdateVaccinazione":
                case "SIST_DeleteVaccinazione":
                    JObject richiesta = JObject.Parse(data);
                    string id = (string)(richiesta["idProgrVaccinazione"] ?? richiesta["idVaccinazione"]);
                    lock (vaccinazioni)
                    {
                        JObject tenuta = vaccinazioni.FirstOrDefault(x => x["annullata"] == null && (string)x["idVaccinazione"] == id);
                        if (tenuta == null)
                            return Errore("L00011", "Vaccinazione " + id + " non presente", null);
                        if (evento == "SIST_DeleteVaccinazione")
                            tenuta["annullata"] = true;
                        else
                            foreach (JProperty campo in richiesta.Properties().Where(c => c.Name != "idProgrVaccinazione"))
                                tenuta[campo.Name == "codiceAic" ? "codiceAIC" : campo.Name] = campo.Value;
                        return new JObject { ["successo"] = new JObject { ["esito"] = "OK", ["idVaccinazione"] = id } }.ToString();
                    }
                default:
                    return null;
            }
        }

        // The patients a condition on pazienti p (and their choice n) selects, as the registry answers them.
        private JArray Assistiti(string condizione, params object[] valori) =>
            Elenco("SELECT p.codice_fiscale AS \"codiceFiscale\", p.cognome, p.nome, to_char(p.nascita, 'YYYY-MM-DD') AS \"dataNascita\" " +
                "FROM pazienti p LEFT JOIN nos_002 n ON n.codice = p.codice " + condizione + " ORDER BY p.cognome, p.nome", valori);

        private JArray Elenco(string sql, params object[] valori)
        {
            var righe = new JArray();
            using (var cnn = new NpgsqlConnection(connectionString))
            using (var cmd = new NpgsqlCommand(sql, cnn))
            {
                for (int i = 0; i < valori.Length; i++)
                    cmd.Parameters.AddWithValue("p" + i, valori[i] ?? string.Empty);
                cnn.Open();
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read())
                    {
                        var riga = new JObject();
                        for (int i = 0; i < reader.FieldCount; i++)
                            riga[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetString(i);
                        righe.Add(riga);
                    }
            }
            return righe;
        }

        private static string Errore(string codice, string descrizione, string idVaccinazione) =>
            new JObject { ["errore"] = new JArray(new JObject { ["codice"] = codice, ["descrizione"] = descrizione, ["idVaccinazione"] = idVaccinazione }) }.ToString();

        private static JObject Esito(string codice, string messaggio) =>
            new JObject { ["codEsito"] = codice, ["elencoErrori"] = new JArray(new JObject { ["codEsito"] = codice, ["esito"] = messaggio, ["tipoErrore"] = "B" }) };

        private static string Wrap(JObject risposta) => new JObject { ["return"] = risposta }.ToString();
    }
}
