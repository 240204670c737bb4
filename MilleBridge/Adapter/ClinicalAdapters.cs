using System;
using System.Collections.Generic;
using Beans;
using MilleBridge.Adapter.Abstract;
using MilleBridge.Adapter.Interface;
using MilleBridge.DBModel;
using Utility;

namespace MilleBridge.Adapter
{
    /// <summary>Requested examinations: cart_accert rows as Beans.Accertamento.</summary>
    public partial class AccertamentoPrescrAdapter : CartAdapter<cart_accert, Accertamento>, IAccertamentoPrescrAdapter<Accertamento>
    {
        public AccertamentoPrescrAdapter(DBConnectionParams connectionParams) : base(connectionParams) { }

        public Accertamento GetAccertamentoByID(string id, string idPaziente) => GetById(id, idPaziente);

        protected override Tuple<string, string> Key(Accertamento a) => Tuple.Create(a.Id, a.IdPaziente);

        protected override Accertamento ToBean(cart_accert r) => new Accertamento
        {
            Id = r.rowid, IdPaziente = r.codice, IdPazienteMw = PatientId(r.codice), IdMedico = UserId(r.userid),
            CodiceAccertamento = r.ac_code, Nome = r.ac_des, Risultato = r.ac_mem, ValoreBreve = r.ac_val, CodiceEsenzione = r.cod_ese,
            DataRichiesta = r.data_richiesta, DataEsecuzione = r.data_open, DataAggiornamento = r.data_upd, Stampato = r.stampato == "S",
        };
    }

    /// <summary>Therapies: cart_terap rows as Beans.Terapia.</summary>
    public partial class TerapiaAdapter : CartAdapter<cart_terap, Terapia>, ITerapiaAdapter<Terapia>
    {
        public TerapiaAdapter(DBConnectionParams connectionParams) : base(connectionParams) { }

        public Terapia GetTerapiaByID(string id, string idPaziente) => GetById(id, idPaziente);

        protected override Tuple<string, string> Key(Terapia t) => Tuple.Create(t.Id, t.IdPaziente);

        protected override Terapia ToBean(cart_terap r) => new Terapia
        {
            Id = r.rowid, IdPaziente = r.codice, IdPazienteMw = PatientId(r.codice), IdMedico = UserId(r.userid),
            CodicePa = r.co_codifa, DesPa = r.co_des, CodiceEsenzione = r.cod_ese, Fascia = r.te_fascia,
            Quantita = int.TryParse(r.te_npezzi, out var n) ? n : 0, DataPrecrizione = r.data_open, DataAggiornamento = r.data_upd, Stampato = r.stampato == "S",
        };
    }

    /// <summary>Prescription forms: cart_impegnative rows as Beans.Impegnativa.</summary>
    public partial class ImpegnativaAdapter : CartAdapter<cart_impegnative, Impegnativa>, IImpegnativaAdapter<Impegnativa>
    {
        public ImpegnativaAdapter(DBConnectionParams connectionParams) : base(connectionParams) { }

        public Impegnativa GetImpegnativaByID(string id, string idPaziente) => GetById(id, idPaziente);

        protected override Tuple<string, string> Key(Impegnativa i) => Tuple.Create(i.Id, i.IdPaziente);

        protected override Impegnativa ToBean(cart_impegnative r) => new Impegnativa
        {
            Id = r.rowid, IdPaziente = r.codice, IdPazienteMw = PatientId(r.codice), Data = r.data_open ?? DateTime.MinValue,
            Confezioni = int.TryParse(r.totale_conf, out var n) ? n : 0,
        };
    }

    /// <summary>Rehabilitation requests: cart_riabil rows as Beans.Richiesta.</summary>
    public class RiabilitazioneAdapter : CartAdapter<cart_riabil, Richiesta>
    {
        public RiabilitazioneAdapter(DBConnectionParams connectionParams) : base(connectionParams) { }

        public Richiesta GetRiabilitazioneByID(string id, string idPaziente) => GetById(id, idPaziente);

        protected override Tuple<string, string> Key(Richiesta r) => Tuple.Create(r.Id, r.IdPaziente);

        protected override Richiesta ToBean(cart_riabil r) => new Richiesta
        {
            Id = r.rowid, IdPaziente = r.codice, DataRichiesta = r.data_open, DataAggiornamento = r.data_upd,
        };
    }

    /// <summary>Vaccinations: cart_vaccini rows as Beans.Vaccino.</summary>
    public partial class VaccinoAdapter : CartAdapter<cart_vaccini, Vaccino>, IVaccinoAdapter<Vaccino>
    {
        public VaccinoAdapter(DBConnectionParams connectionParams) : base(connectionParams) { }

        /// <summary>With the registry's id of a sent vaccination, which the host keeps as the element's
        /// value id_vaccino_esterno (as 024 and 117 read it).</summary>
        public Vaccino GetVaccinoByID(string id, string idPaziente)
        {
            Vaccino v = GetById(id, idPaziente);
            if (v != null)
                v.IdEsterno = Storage.Scalar("SELECT valore FROM cart_virtual WHERE codice = @c AND virtual_id = 'vaccino' AND virtual_sub_id = @r AND item_id = 'id_vaccino_esterno' ORDER BY data_open DESC LIMIT 1",
                    MilleDbStorage.P("c", idPaziente), MilleDbStorage.P("r", id)) as string;
            // The extra data (cart_vaccini_info, as SetInformazioniAggiuntiveVaccino writes it), which its callers write back.
            if (v != null)
                Storage.Read("SELECT * FROM cart_vaccini_info WHERE codice = @c AND rowid_vaccino = @r", r =>
                {
                    v.SitoInoculo = r.S("sito_inoculo"); v.ViaDiSomministrazione = r.S("via_somministrazione");
                    v.CampagnaVaccinale = r.S("campagna_vaccinale") == "1"; v.PercorsoVaccinale = r.S("percorso_vaccinale") == "1";
                    v.CodicePip = r.S("codice_pip"); v.CodiceIstatLuogoVaccinazione = r.S("codice_istat_luogo");
                    v.CodiceDistrettoLuogoVaccinazione = r.S("codice_distretto_luogo"); v.Oscurato = r.S("oscurato") == "S";
                    if (!string.IsNullOrEmpty(r.S("motivo_vaccinazione")))
                        v.MotivoVaccinazione.Add(r.S("motivo_vaccinazione"));
                    return v;
                }, MilleDbStorage.P("c", idPaziente), MilleDbStorage.P("r", id));
            return v;
        }

        protected override Tuple<string, string> Key(Vaccino v) => Tuple.Create(v.Id, v.IdPaziente);

        protected override Vaccino ToBean(cart_vaccini r) => new Vaccino
        {
            Id = r.rowid, IdPaziente = r.codice, IdPazienteMw = PatientId(r.codice), IdMedico = UserId(r.userid), IdMedicoResponsabile = UserId(r.userid),
            CodiceVaccino = r.va_code, Nome = r.va_tipo, CodiceCodifa = r.co_codifa, Descrizione = r.co_des, Lotto = r.lotto, Dose = r.dose, Note = r.va_note,
            FlagReazioniAvverse = r.flag_reazioni_avverse, DataEsecuzione = r.va_data, DataScadenza = r.va_scad, DataAggiornamento = r.data_upd,
            Luogo = Utils.StringToLuogoEsecuzioneVaccino(r.fatto_io).Key, FornitoDaAsl = Utils.StringToLuogoEsecuzioneVaccino(r.fatto_io).Value, MotivoVaccinazione = new List<string>(),
        };
    }

    /// <summary>Problems: cart_pazpbl rows as Beans.Problema.</summary>
    public partial class ProblemaPrescrAdapter : CartAdapter<cart_pazpbl, Problema>, IProblemaPrescrAdapter<Problema>
    {
        public ProblemaPrescrAdapter(DBConnectionParams connectionParams) : base(connectionParams) { }

        public Problema GetProblemaByID(string id, string idPaziente) => GetById(id, idPaziente);

        protected override Tuple<string, string> Key(Problema p) => Tuple.Create(p.Id, p.IdPaziente);

        protected override Problema ToBean(cart_pazpbl r) => new Problema
        {
            Id = r.rowid, IdPaziente = r.codice, Descrizione = r.nome_pbl, Stato = r.pb_status, Certezza = r.certezza,
            DataInizio = r.data_open, DataFine = r.data_close, DataRegistrazione = r.data_registr, DataAggiornamento = r.data_upd,
        };
    }
}
