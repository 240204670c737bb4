using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Beans;
using MilleBridge.Adapter.Abstract;
using MilleBridge.Adapter.Interface;
using MilleBridge.DBModel;
using Npgsql;
using Utility;
using ICity = Eu.Teltaza.MilleCommons.Beans.ICity;
using Comune = Eu.Teltaza.MilleCommons.Beans.Comune;

// Adapters and adapter members that DAO.MillepatPorting (078) reads the host database through.
namespace MilleBridge.Adapter
{
    /// <summary>Reading helpers of the adapters below.</summary>
    internal static class Rec
    {
        internal static string S(this IDataRecord r, string c) => r[c] == DBNull.Value ? null : Convert.ToString(r[c]);
        internal static DateTime? D(this IDataRecord r, string c) => r[c] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(r[c]);
        internal static IdMwPatient Paz(this IDataRecord r) => string.IsNullOrEmpty(r.S("codice")) ? null : new IdMwPatient(r.S("codice"));
        internal static IdMwUser Med(this IDataRecord r) => string.IsNullOrEmpty(r.S("userid")) ? null : new IdMwUser(r.S("userid"));

        /// <summary>WHERE of a patient's rows (codice) opened from <paramref name="dataDa"/> on, with its parameters.</summary>
        internal static string Where(string idPaziente, DateTime? dataDa, List<NpgsqlParameter> pars)
        {
            pars.Add(MilleDbStorage.P("c", idPaziente));
            if (dataDa == null)
                return "codice = @c";
            pars.Add(MilleDbStorage.P("da", dataDa.Value));
            return "codice = @c AND data_open >= @da";
        }

        internal static string Order(bool recentiPrima) => " ORDER BY data_open " + (recentiPrima ? "DESC" : "ASC") + ", rowid";
    }

    /// <summary>Municipalities (table comuni).</summary>
    public partial class ComuniAdapter : AbstractAdapter, IComuniAdapter<ICity>
    {
        public ComuniAdapter(DBConnectionParams connectionParams) : base(connectionParams) { }

        /// <summary>By name: exactly (case-insensitive) when <paramref name="esatto"/>, else those starting with it.</summary>
        public List<ICity> GetComuniFromDescrizione(string descrizione, bool esatto) =>
            Load("nome ILIKE @v", esatto ? descrizione : descrizione + "%");

        public ICity GetComuneFromCodiceIstat(string codiceIstat) => Load("codice_istat = @v", codiceIstat).FirstOrDefault();

        public ICity GetComuneFromCodiceCatastale(string codiceCatastale) => Load("codice_catastale = @v", codiceCatastale).FirstOrDefault();

        public List<ICity> GetComuniFromProvincia(string provincia) => Load("provincia = @v", provincia);

        private List<ICity> Load(string where, string value) =>
            Storage.Read<ICity>("SELECT * FROM comuni WHERE " + where + " ORDER BY nome", r => new Comune
            {
                Nome = r.S("nome"), CodiceIstat = r.S("codice_istat"), CodiceCatastale = r.S("codice_catastale"),
                Provincia = r.S("provincia"), Cap = r.S("cap"), CodiceRegione = r.S("codice_regione"),
            }, MilleDbStorage.P("v", value ?? string.Empty));
    }

    /// <summary>Measurements (table misure, by tipo: altezza, bmi, glicemia, peso).</summary>
    public partial class MisureAdapter : AbstractAdapter
    {
        public MisureAdapter(DBConnectionParams connectionParams) : base(connectionParams) { }

        public List<Altezza> GetAltezzeByPatient(string idPaziente, DateTime? dataDa, bool recentiPrima) =>
            Load("altezza", idPaziente, dataDa, recentiPrima, r => new Altezza
            {
                Id = r.S("rowid"), IdPazienteMw = r.Paz(), IdMedico = r.Med(), Valore = r.S("valore"), UnitaMisura = r.S("unita") ?? string.Empty,
                Nota = r.S("nota") ?? string.Empty, IdProblema = r.S("id_problema") ?? string.Empty, DataEsecuzione = r.D("data_open"), DataAggiornamento = r.D("data_upd"),
            });

        public List<BMI> GetBmiByPatient(string idPaziente, DateTime? dataDa, bool recentiPrima) =>
            Load("bmi", idPaziente, dataDa, recentiPrima, r => new BMI
            {
                Id = r.S("rowid"), IdPazienteMw = r.Paz(), IdMedico = r.Med(), Valore = r.S("valore"), UnitaMisura = r.S("unita") ?? string.Empty,
                Nota = r.S("nota") ?? string.Empty, IdProblema = r.S("id_problema") ?? string.Empty, DataEsecuzione = r.D("data_open"), DataAggiornamento = r.D("data_upd"),
            });

        public List<Glicemia> GetGlicemieByPatient(string idPaziente, DateTime? dataDa, bool recentiPrima) =>
            Load("glicemia", idPaziente, dataDa, recentiPrima, r => new Glicemia
            {
                Id = r.S("rowid"), IdPazienteMw = r.Paz(), IdMedico = r.Med(), Valore = r.S("valore"), AcUm = r.S("unita"),
                Nota = r.S("nota"), IdProblema = r.S("id_problema"), DataEsecuzione = r.D("data_open"), DataAggiornamento = r.D("data_upd"),
            });

        public List<Peso> GetMisurePesoByPatient(string idPaziente, DateTime? dataDa, bool recentiPrima) =>
            Load("peso", idPaziente, dataDa, recentiPrima, r => new Peso
            {
                Id = r.S("rowid"), IdPazienteMw = r.Paz(), IdMedico = r.Med(), Valore = r.S("valore"), UnitaMisura = r.S("unita") ?? string.Empty,
                Nota = r.S("nota") ?? string.Empty, IdProblema = r.S("id_problema") ?? string.Empty, DataEsecuzione = r.D("data_open"), DataAggiornamento = r.D("data_upd"),
            });

        private List<T> Load<T>(string tipo, string idPaziente, DateTime? dataDa, bool recentiPrima, Func<IDataRecord, T> map)
        {
            var pars = new List<NpgsqlParameter> { MilleDbStorage.P("t", tipo) };
            return Storage.Read("SELECT * FROM misure WHERE tipo = @t AND " + Rec.Where(idPaziente, dataDa, pars) + Rec.Order(recentiPrima), map, pars.ToArray());
        }
    }

    /// <summary>Blood pressure readings (cart_press).</summary>
    public partial class PressioneAdapter : AbstractAdapter, IPressioneAdapter<MisurePressione>
    {
        public PressioneAdapter(DBConnectionParams connectionParams) : base(connectionParams) { }

        public List<MisurePressione> GetPressioneByPatient(string idPaziente, DateTime? dataDa, bool recentiPrima)
        {
            var pars = new List<NpgsqlParameter>();
            return Storage.Read("SELECT * FROM cart_press WHERE " + Rec.Where(idPaziente, dataDa, pars) + Rec.Order(recentiPrima), r => new MisurePressione
            {
                Id = r.S("rowid"), IdPazienteMw = r.Paz(), IdMedico = r.Med(), Massima = r.S("p_max"), Minima = r.S("p_min"), FrequenzaCardiaca = r.S("frequenza"),
                Nota = r.S("p_terap"), DataEsecuzione = r.D("data_open"), DataAggiornamento = r.D("data_upd"),
            }, pars.ToArray());
        }
    }

    /// <summary>Allergies (cart_allergie).</summary>
    public class AllergiaAdapter : AbstractAdapter, IAllergiaAdapter<Allergia>
    {
        public AllergiaAdapter(DBConnectionParams connectionParams) : base(connectionParams) { }

        /// <summary>The patient's allergies; with <paramref name="soloEvidenze"/> only those marked relevant (evidenza S).</summary>
        public List<Allergia> GetAllergieByPatient(string idPaziente, DateTime? dataDa, bool soloEvidenze, bool recentiPrima)
        {
            var pars = new List<NpgsqlParameter>();
            var sql = "SELECT * FROM cart_allergie WHERE " + Rec.Where(idPaziente, dataDa, pars) + (soloEvidenze ? " AND evidenza = 'S'" : "") + Rec.Order(recentiPrima);
            return Storage.Read(sql, r => new Allergia(r.S("al_tipo_codice") == "M" ? TipoCodice.MINISTERIALE : TipoCodice.AIC)
            {
                Id = r.S("rowid"), IdPazienteMw = r.Paz(), IdMedico = r.Med(), Codice = r.S("al_code"), Descrizione = r.S("al_des"), Reazione = r.S("al_reazione") ?? string.Empty,
                Rilevante = r.S("evidenza") == "S", Evidenza = r.S("evidenza") == "S", DataInizio = r.D("data_open"), DataAggiornamento = r.D("data_upd"),
            }, pars.ToArray());
        }
    }

    /// <summary>Drug intolerances (cart_intoll).</summary>
    public class IntolleranzeAdapter : AbstractAdapter, IIntolleranzaAdapter<Intolleranza>
    {
        public IntolleranzeAdapter(DBConnectionParams connectionParams) : base(connectionParams) { }

        /// <summary>The patient's intolerances; with <paramref name="soloEvidenze"/> only the active ones (in_attivo S).</summary>
        public List<Intolleranza> GetIntolleranzeByPatient(string idPaziente, DateTime? dataDa, bool soloEvidenze, bool recentiPrima)
        {
            var pars = new List<NpgsqlParameter>();
            var sql = "SELECT * FROM cart_intoll WHERE " + Rec.Where(idPaziente, dataDa, pars) + (soloEvidenze ? " AND in_attivo = 'S'" : "") + Rec.Order(recentiPrima);
            return Storage.Read(sql, r => new Intolleranza(TipoCodice.AIC)
            {
                Id = r.S("rowid"), IdPazienteMw = r.Paz(), IdMedico = r.Med(), Codice = r.S("in_codifa"), Descrizione = r.S("in_codes"), CodiceAtc = r.S("co_atc") ?? string.Empty,
                Reazione = r.S("in_nota") ?? string.Empty, Rilevante = r.S("in_attivo") == "S", DataInizio = r.D("data_open"), DataAggiornamento = r.D("data_upd"),
            }, pars.ToArray());
        }
    }

    /// <summary>The patient's exemptions (cart_paz_ese).</summary>
    public class EsenzioniPrescrAdapter : AbstractAdapter, IEsenzioniPrescrAdapter<Esenzione>
    {
        public EsenzioniPrescrAdapter(DBConnectionParams connectionParams) : base(connectionParams) { }

        /// <summary>With <paramref name="soloValide"/> only those not expired (dscdese empty or from today).</summary>
        public List<Esenzione> GetEsenzioniByPatient(string idPaziente, DateTime? dataDa, bool soloValide, bool recentiPrima)
        {
            var pars = new List<NpgsqlParameter>();
            var sql = "SELECT * FROM cart_paz_ese WHERE " + Rec.Where(idPaziente, dataDa, pars) + (soloValide ? " AND (dscdese IS NULL OR dscdese >= current_date)" : "") + Rec.Order(recentiPrima);
            return Storage.Read(sql, r => new Esenzione
            {
                Id = r.S("rowid"), IdPazienteMw = r.Paz(), IdMedico = r.Med(), Codice = r.S("cod_ese"), IdProblema = r.S("cp_code"),
                DataRilascio = r.D("dese"), DataScadenza = r.D("dscdese"), DataApertura = r.D("data_open"),
            }, pars.ToArray());
        }
    }

    /// <summary>Drugs (table farmaci, by MINSAN code).</summary>
    public class FarmacoAdapter : AbstractAdapter, IFarmacoAdapter<Farmaco>
    {
        public FarmacoAdapter(DBConnectionParams connectionParams) : base(connectionParams) { }

        public Farmaco GetFarmacoByMinsan(string minsan) =>
            Storage.Read("SELECT * FROM farmaci WHERE minsan = @m", r => new Farmaco
            {
                CodiceMinsan = r.S("minsan"), Nome = r.S("nome"), Prezzo = r.S("prezzo"), Ditta = r.S("ditta"), FormaFarmaceutica = r.S("forma"),
                Contenitore = r.S("contenitore"), TipoProdotto = r.S("tipo_prodotto"),
                ATC = new ATCcode { CodiceAtc = r.S("atc"), Descrizione = r.S("atc_des") },
            }, MilleDbStorage.P("m", minsan ?? string.Empty)).FirstOrDefault();
    }

    /// <summary>Services of particular professional commitment (PPIP, cart_incent rows).</summary>
    public class PpipPrescrAdapter : AbstractAdapter, IPpipPrescrAdapter<PPIP>
    {
        public PpipPrescrAdapter(DBConnectionParams connectionParams) : base(connectionParams) { }

        public PPIP GetPpipByID(Beans.Interface.IIdMw idPaziente, string id) =>
            Storage.Query<cart_incent>("SELECT * FROM cart_incent WHERE rowid = @r AND codice = @c", MilleDbStorage.P("r", id), MilleDbStorage.P("c", idPaziente?.IdStr))
                .Select(ToBean).FirstOrDefault();

        /// <summary>The services matching every filter given (null filters are not applied), between the two dates.</summary>
        public List<PPIP> GetPpip(string idPaziente, string idTitolare, string idEsecutore, DateTime? dataDa, DateTime? dataA, List<string> codici, string tipo)
        {
            var where = new List<string> { "true" };
            var pars = new List<NpgsqlParameter>();
            void Eq(string column, string name, object value)
            {
                if (value == null) return;
                where.Add(column + " " + (value is string[] ? "= ANY(@" + name + ")" : "= @" + name));
                pars.Add(new NpgsqlParameter(name, value));
            }
            Eq("codice", "c", idPaziente);
            Eq("userid", "u", idTitolare);
            Eq("esecutore", "e", idEsecutore);
            Eq("tipo", "t", tipo);
            Eq("incent_code", "k", codici?.ToArray());
            if (dataDa != null) { where.Add("data_open >= @da"); pars.Add(MilleDbStorage.P("da", dataDa.Value)); }
            if (dataA != null) { where.Add("data_open <= @a"); pars.Add(MilleDbStorage.P("a", dataA.Value)); }
            return Storage.Query<cart_incent>("SELECT * FROM cart_incent WHERE " + string.Join(" AND ", where) + " ORDER BY data_open, rowid", pars.ToArray())
                .Select(ToBean).ToList();
        }

        /// <summary>Writes the services (insert, or update of the row with that id unless <paramref name="insertOnly"/>).</summary>
        public bool Insert(List<PPIP> ppip, bool insertOnly)
        {
            var rows = ppip.Select(p => new cart_incent
            {
                rowid = string.IsNullOrEmpty(p.Id) ? MilleBridgeUtility.getGUid() : p.Id, codice = p.IdPaziente?.IdStr, userid = p.IdMedico?.IdStr,
                incent_code = p.Codice, descriz = p.Descrizione, tipo = p.TipoContatto, diagnosi = p.Nota, stato = p.Stato, esecutore = p.Esecutore,
                prezzo = p.Prezzo, id_concessione = p.IdConcessione, data_open = p.DataEffettuazione, data_upd = DateTime.Now, time_last = DateTime.Now,
            }).ToList();
            if (insertOnly && rows.Any(r => Storage.Scalar("SELECT 1 FROM cart_incent WHERE rowid = @r", MilleDbStorage.P("r", r.rowid)) != null))
                return false;
            return rows.All(Storage.SaveBeans);
        }

        private static PPIP ToBean(cart_incent r) => new PPIP
        {
            Id = r.rowid, IdPaziente = string.IsNullOrEmpty(r.codice) ? null : new IdMwPatient(r.codice), IdMedico = string.IsNullOrEmpty(r.userid) ? null : new IdMwUser(r.userid),
            Codice = r.incent_code, IdPrestazioneOvisita = r.incent_code, Descrizione = r.descriz, NomePrestazione = r.descriz, TipoContatto = r.tipo, Nota = r.diagnosi,
            Stato = r.stato ?? string.Empty, Esecutore = r.esecutore ?? string.Empty, Prezzo = r.prezzo ?? string.Empty, IdConcessione = r.id_concessione ?? string.Empty,
            DataEffettuazione = r.data_open ?? DateTime.MinValue, DataAggiornamento = r.data_upd ?? DateTime.MinValue, Quantita = 1,
        };
    }

    /// <summary>The nosology (table nosologico: ICD9 codes and names).</summary>
    public class ProblemaBaseAdapter : AbstractAdapter, IProblemaAdapter<ProblemaBase>
    {
        public ProblemaBaseAdapter(DBConnectionParams connectionParams) : base(connectionParams) { }

        /// <summary>Problems whose name starts with (or, with <paramref name="contiene"/>, contains) the text; with <paramref name="ordinaPerNome"/> sorted by name, else by code.</summary>
        public List<ProblemaBase> GetProblemByName(string nome, bool contiene, bool ordinaPerNome) =>
            Storage.Read("SELECT * FROM nosologico WHERE descrizione ILIKE @n ORDER BY " + (ordinaPerNome ? "descrizione" : "codice"),
                r => new ProblemaBase { Id = r.S("codice"), Icd9 = r.S("codice"), Descrizione = r.S("descrizione"), Livello = r.S("livello") },
                MilleDbStorage.P("n", (contiene ? "%" : "") + (nome ?? string.Empty) + "%"));

        /// <summary>The entries under an ICD9 code (199's search by code): the code itself and its sub-codes, by code.</summary>
        public List<ProblemaBase> GetProblemByICD9generico(string codice) =>
            Storage.Read("SELECT * FROM nosologico WHERE codice LIKE @c ORDER BY codice",
                r => new ProblemaBase { Id = r.S("codice"), Icd9 = r.S("codice"), Descrizione = r.S("descrizione"), Livello = r.S("livello") },
                MilleDbStorage.P("c", (codice ?? string.Empty) + "%"));
    }

    /// <summary>Subjective/objective/assessment/plan notes of the patient's problems (cart_descriz).</summary>
    public partial class DescrizioniAdpater : AbstractAdapter, IDescrizioniAdapter<SOVP>
    {
        public DescrizioniAdpater(DBConnectionParams connectionParams) : base(connectionParams) { }

        /// <summary>de_flag S/O/V/P gives the note's type; with a problem code only that problem's notes.</summary>
        public List<SOVP> GetDescrizioniByPatient(string idPaziente, DateTime? dataDa, string codiceProblema)
        {
            var pars = new List<NpgsqlParameter>();
            var where = Rec.Where(idPaziente, dataDa, pars);
            if (codiceProblema != null) { where += " AND pb_code = @pb"; pars.Add(MilleDbStorage.P("pb", codiceProblema)); }
            return Storage.Read("SELECT * FROM cart_descriz WHERE " + where + Rec.Order(false), r => new SOVP
            {
                Id = r.S("rowid"), CodicePaziente = r.S("codice"), UserId = r.S("userid"), CodiceProblema = r.S("pb_code"), Descrizione = r.S("de_descr"),
                Tipo = Tipo(r.S("de_flag")), DataOpen = r.D("data_open"), DataAggiornamento = r.D("data_upd"),
            }, pars.ToArray());
        }

        private static SOVPType? Tipo(string flag)
        {
            switch (flag)
            {
                case "S": return SOVPType.Soggettivita;
                case "O": return SOVPType.Oggettivita;
                case "V": return SOVPType.Valutazione;
                case "P": return SOVPType.Piano;
                default: return null;
            }
        }
    }

    /// <summary>Visits (cart_visite); tipo is the visit's kind (ad, dd, td, ai, av ...).</summary>
    public class VisitaAdapter : AbstractAdapter, IVisitaAdapter<Visita>
    {
        public VisitaAdapter(DBConnectionParams connectionParams) : base(connectionParams) { }

        /// <summary>Visits made by the user <paramref name="idUtente"/> (and of the patient and kind, when given) between the two dates.</summary>
        public List<Visita> GetVisiteByPatient(string idUtente, string idPaziente, string tipo, DateTime? dataDa, DateTime? dataA)
        {
            var where = new List<string> { "true" };
            var pars = new List<NpgsqlParameter>();
            if (idUtente != null) { where.Add("userid = @u"); pars.Add(MilleDbStorage.P("u", idUtente)); }
            if (!string.IsNullOrEmpty(idPaziente)) { where.Add("codice = @c"); pars.Add(MilleDbStorage.P("c", idPaziente)); }
            if (tipo != null) { where.Add("tipo = @t"); pars.Add(MilleDbStorage.P("t", tipo)); }
            if (dataDa != null) { where.Add("data_open >= @da"); pars.Add(MilleDbStorage.P("da", dataDa.Value)); }
            if (dataA != null) { where.Add("data_open <= @a"); pars.Add(MilleDbStorage.P("a", dataA.Value)); }
            return Storage.Read("SELECT * FROM cart_visite WHERE " + string.Join(" AND ", where) + " ORDER BY data_open, rowid", r => new Visita
            {
                Id = r.S("rowid"), IdPaziente = r.Paz(), IdMedico = r.Med(), IdPrestazioneOvisita = r.S("tipo"), Quantita = 1,
                DataEffettuazione = r.D("data_open") ?? DateTime.MinValue, DataAggiornamento = r.D("data_upd") ?? DateTime.MinValue,
            }, pars.ToArray());
        }
    }

    public partial class AccertamentoPrescrAdapter
    {
        /// <summary>
        /// The patient's examinations opened from <paramref name="dataDa"/> on, requested on the day <paramref name="dataRichiesta"/>,
        /// with one of the codes; optionally without those belonging to a profile (id_padre), only unprinted ones, only those with a result.
        /// </summary>
        public List<Accertamento> GetAccertamenti(string idPaziente, DateTime? dataDa, DateTime? dataRichiesta, List<string> codici, bool escludiFigli, bool soloDaStampare, bool soloRefertati)
        {
            var pars = new List<NpgsqlParameter>();
            var where = Rec.Where(idPaziente, dataDa, pars);
            if (dataRichiesta != null) { where += " AND data_richiesta::date = @dr"; pars.Add(MilleDbStorage.P("dr", dataRichiesta.Value.Date)); }
            if (codici != null && codici.Count > 0) { where += " AND ac_code = ANY(@codici)"; pars.Add(new NpgsqlParameter("codici", codici.ToArray())); }
            if (escludiFigli) where += " AND (id_padre IS NULL OR id_padre = '')";
            if (soloDaStampare) where += " AND (stampato IS NULL OR stampato <> 'S')";
            if (soloRefertati) where += " AND coalesce(ac_mem, ac_val, '') <> ''";
            return Storage.Query<cart_accert>("SELECT * FROM cart_accert WHERE " + where + Rec.Order(false), pars.ToArray()).Select(r =>
            {
                var a = ToBean(r);
                a.IdAccertamentoPadre = r.id_padre;
                a.OrigineSpesa = r.origine_spesa;
                return a;
            }).ToList();
        }

        /// <summary>The request date, or the date the row was opened when none was recorded.</summary>
        public DateTime? GetDataRichiesta(Accertamento accertamento) =>
            accertamento.DataRichiesta ?? (DateTime?)Storage.Scalar("SELECT data_open FROM cart_accert WHERE rowid = @r", MilleDbStorage.P("r", accertamento.Id));

        /// <summary>The execution date of an examination that has a result; null while it has none.</summary>
        public DateTime? GetDataEsecuzione(Accertamento accertamento) =>
            string.IsNullOrEmpty(accertamento.Risultato) && string.IsNullOrEmpty(accertamento.ValoreBreve) ? null : accertamento.DataEsecuzione;

        /// <summary>Whether the spending origin code is an induced one (see Accertamento.GetOrigineSpesaIndotto).</summary>
        public bool? GetOrigineSpesaIndotto(string origineSpesa) => new Accertamento { OrigineSpesa = origineSpesa }.GetOrigineSpesaIndotto();
    }

    public partial class TerapiaAdapter
    {
        /// <summary>The patient's therapies prescribed between the dates; with <paramref name="soloContinuative"/> only the long-term ones (te_c_flag S).</summary>
        public List<Terapia> GetTerapieByPatient(string idPaziente, DateTime? dataDa, DateTime? dataA, bool soloContinuative, bool recentiPrima)
        {
            var pars = new List<NpgsqlParameter>();
            var where = Rec.Where(idPaziente, dataDa, pars);
            if (dataA != null) { where += " AND data_open <= @a"; pars.Add(MilleDbStorage.P("a", dataA.Value)); }
            if (soloContinuative) where += " AND te_c_flag = 'S'";
            return Storage.Query<cart_terap>("SELECT * FROM cart_terap WHERE " + where + Rec.Order(recentiPrima), pars.ToArray()).Select(r =>
            {
                var t = ToBean(r);
                t.CodiceMwContinuativo = r.te_c_flag;
                return t;
            }).ToList();
        }

        public List<Terapia> GetTerapieByPatient(Beans.Interface.IIdMw idPaziente, DateTime? dataDa, DateTime? dataA, bool soloContinuative, bool recentiPrima) =>
            GetTerapieByPatient(idPaziente?.IdStr, dataDa, dataA, soloContinuative, recentiPrima);
    }

    public partial class ImpegnativaAdapter
    {
        /// <summary>Writes the forms with their dematerialisation fields (update of the same rowid unless <paramref name="insertOnly"/>).</summary>
        public bool Store(List<Impegnativa> impegnative, bool insertOnly)
        {
            foreach (var i in impegnative)
            {
                var exists = Storage.Scalar("SELECT 1 FROM cart_impegnative WHERE rowid = @r", MilleDbStorage.P("r", i.Id)) != null;
                if (exists && insertOnly)
                    return false;
                var row = exists
                    ? Storage.Query<cart_impegnative>("SELECT * FROM cart_impegnative WHERE rowid = @r", MilleDbStorage.P("r", i.Id)).First()
                    : new cart_impegnative { rowid = i.Id ?? MilleBridgeUtility.getGUid(), codice = i.IdPaziente };
                row.data_open = i.Data == DateTime.MinValue ? row.data_open : i.Data;
                row.totale_conf = i.Confezioni.ToString();
                row.tipo_demat = i.TipoDematerializzazione; row.nre = i.NRE; row.nrbe = i.NRBE; row.pinnrbe = i.PINNRBE; row.xdimp = i.XdImpegnativa;
                row.protocollo = i.Protocollo; row.progetto = i.Progetto; row.bar1bar2 = i.BAR1BAR2; row.otto_per_regione = i.OttoPerRegione;
                row.data_upd = i.DataAggiornamento ?? DateTime.Now;
                if (!Storage.SaveBeans(row))
                    return false;
            }
            return true;
        }
    }

    public partial class VaccinoAdapter
    {
        /// <summary>The patient's vaccinations: executed ones (va_data set), remaining ones (not yet executed) or all.</summary>
        public List<Vaccino> GetVaccinoByPatient(string idPaziente, DateTime? dataDa, TipoEstrazioneVaccino tipo)
        {
            var pars = new List<NpgsqlParameter>();
            var where = Rec.Where(idPaziente, dataDa, pars);
            switch (tipo)
            {
                case TipoEstrazioneVaccino.Eseguiti:
                case TipoEstrazioneVaccino.Eseguiti_Vuoti:
                    where += " AND va_data IS NOT NULL"; break;
                case TipoEstrazioneVaccino.Rimanenti:
                case TipoEstrazioneVaccino.DaFare:
                    where += " AND va_data IS NULL"; break;
            }
            return Storage.Query<cart_vaccini>("SELECT * FROM cart_vaccini WHERE " + where + Rec.Order(false), pars.ToArray()).Select(ToBean).ToList();
        }

        /// <summary>The ATC code of the vaccine's product (farmaci.atc by its MINSAN code), else its own vaccine code.</summary>
        public string GetAtc(Vaccino vaccino) =>
            (string)Storage.Scalar("SELECT atc FROM farmaci WHERE minsan = @m", MilleDbStorage.P("m", vaccino.CodiceCodifa ?? string.Empty)) ?? vaccino.CodiceVaccino;
    }

    public partial class ProblemaPrescrAdapter
    {
        /// <summary>
        /// The patient's problems opened from <paramref name="dataDa"/> on; only those in evidence, only open ones (no data_close),
        /// only certain ones (certezza S) when asked.
        /// </summary>
        public List<Problema> GetProblemiByPatient(bool soloCerti, string idPaziente, DateTime? dataDa, bool soloEvidenze, bool soloAttivi, bool conIdProblemaMw, bool recentiPrima)
        {
            var pars = new List<NpgsqlParameter>();
            var where = Rec.Where(idPaziente, dataDa, pars);
            if (soloCerti) where += " AND certezza = 'S'";
            if (soloEvidenze) where += " AND evidenza = 'S'";
            if (soloAttivi) where += " AND data_close IS NULL";
            return Storage.Query<cart_pazpbl>("SELECT * FROM cart_pazpbl WHERE " + where + Rec.Order(recentiPrima), pars.ToArray()).Select(r =>
            {
                var p = ToBean(r);
                p.Icd9 = r.cp_code;
                p.Evidenza = r.evidenza == "S";
                p.IdPazienteMw = PatientId(r.codice);
                if (conIdProblemaMw) p.IdProblemaMw = r.pb_code;
                return p;
            }).ToList();
        }
    }

    public abstract partial class PatientAdapterCore<T>
    {
        /// <summary>Patients by name and surname (prefixes), optionally without revoked or dead ones and only of one practitioner; at most <paramref name="max"/> when positive.</summary>
        public List<T> SearchPatient(string nome, string cognome, int max, bool escludiRevocati, bool escludiDeceduti, string titolare)
        {
            var where = new List<string> { "true" };
            var pars = new List<NpgsqlParameter>();
            if (!string.IsNullOrEmpty(cognome)) { where.Add("p.cognome ILIKE @cog"); pars.Add(MilleDbStorage.P("cog", cognome + "%")); }
            if (!string.IsNullOrEmpty(nome)) { where.Add("p.nome ILIKE @nom"); pars.Add(MilleDbStorage.P("nom", nome + "%")); }
            if (escludiRevocati) where.Add("(n.pa_drevoca IS NULL OR n.pa_drevoca > now())");
            if (escludiDeceduti) where.Add("(p.decesso IS NULL OR p.decesso > now())");
            if (!string.IsNullOrEmpty(titolare)) { where.Add("n.pa_medi = @t"); pars.Add(MilleDbStorage.P("t", titolare)); }
            var sql = MilleDbStorage.PazientiNos02Select + " WHERE " + string.Join(" AND ", where) + " ORDER BY p.cognome, p.nome, p.codice" + (max > 0 ? " LIMIT " + max : "");
            return Storage.Query<pazienti_nos02>(sql, pars.ToArray()).Select(r => ToBean(r) as T).ToList();
        }
    }
}
