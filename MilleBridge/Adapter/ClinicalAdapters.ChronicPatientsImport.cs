using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Beans;
using Beans.Interface;
using MilleBridge.DBModel;

// Adapter members that IntegrazioneFENRATRA (039) and FreenetCli (050) call.
namespace MilleBridge.Adapter
{
    public partial class TerapiaAdapter
    {
        public void GetDbModel(Terapia t, Dictionary<Type, IList> dbModel) => DbModel.Add(dbModel, new cart_terap
        {
            rowid = t.Id ?? MilleBridgeUtility.getUid6(), codice = t.IdPazienteMw?.IdStr ?? t.IdPaziente, userid = t.IdMedico?.IdStr, co_codifa = string.IsNullOrEmpty(t.CodiceMinsan) ? t.CodicePa : t.CodiceMinsan, co_des = string.IsNullOrEmpty(t.Nome) ? t.DesPa : t.Nome,
            cod_ese = t.CodiceEsenzione, te_fascia = t.Fascia, te_npezzi = t.Quantita.ToString(), stampato = t.Stampato == true ? "S" : null,
            data_open = t.DataPrecrizione ?? DateTime.Now, data_upd = DateTime.Now, time_last = DateTime.Now,
        });
    }

    public partial class ImpegnativaAdapter
    {
        public void GetDbModel(Impegnativa i, Dictionary<Type, IList> dbModel) => DbModel.Add(dbModel, new cart_impegnative
        {
            rowid = i.Id ?? MilleBridgeUtility.getUid6(), codice = i.IdPazienteMw?.IdStr ?? i.IdPaziente, cod_ese = i.EsenzioneImpegnativa?.Codice, totale_conf = i.Confezioni.ToString(),
            data_open = i.Data == DateTime.MinValue ? DateTime.Now : i.Data, tipo_demat = i.TipoDematerializzazione, nre = i.NRE, nrbe = i.NRBE, pinnrbe = i.PINNRBE,
            xdimp = i.XdImpegnativa, protocollo = i.Protocollo, progetto = i.Progetto, bar1bar2 = i.BAR1BAR2, otto_per_regione = i.OttoPerRegione, data_upd = DateTime.Now,
        });

        /// <summary>The patient's forms opened between the dates, filtered by NRE and dematerialisation kind when given and by the flags set.</summary>
        public List<Impegnativa> GetImpegnative(string idPaziente, DateTime? dataDa, string idMedico, DateTime? dataA, string nre, string tipoDematerializzazione,
            bool soloDematerializzate, bool soloNonDematerializzate, bool soloConProtocollo, bool recentiPrima) =>
            Storage.Query<cart_impegnative>("SELECT * FROM cart_impegnative WHERE codice = @c AND (@da::timestamp IS NULL OR data_open >= @da) AND (@a::timestamp IS NULL OR data_open <= @a)" +
                " AND (@n::text IS NULL OR nre = @n) AND (@t::text IS NULL OR tipo_demat = @t)" + (soloDematerializzate ? " AND nre IS NOT NULL" : "") + (soloNonDematerializzate ? " AND nre IS NULL" : "") +
                (soloConProtocollo ? " AND protocollo IS NOT NULL" : "") + " ORDER BY data_open " + (recentiPrima ? "DESC" : "ASC") + ", rowid",
                MilleDbStorage.P("c", idPaziente), MilleDbStorage.P("da", dataDa), MilleDbStorage.P("a", dataA), MilleDbStorage.P("n", nre), MilleDbStorage.P("t", tipoDematerializzazione))
            .Select(ToBean).ToList();
    }

    public partial class ProblemaPrescrAdapter
    {
        /// <summary>As the overload with a date, with no end date when <paramref name="dataA"/> is null.</summary>
        public Dictionary<IIdMw, List<Problema>> GetProblemiPazienteDaICD9(List<IIdMw> pazienti, List<string> codiciIcd9, DateTime? dataA, bool soloAttivi) =>
            GetProblemiPazienteDaICD9(pazienti, codiciIcd9, dataA ?? DateTime.MaxValue, soloAttivi);
    }

    public partial class ComuniAdapter
    {
        /// <summary>As the two-argument form, at most <paramref name="max"/> municipalities (a number as text).</summary>
        public List<Eu.Teltaza.MilleCommons.Beans.ICity> GetComuniFromDescrizione(string descrizione, bool esatto, string max) =>
            GetComuniFromDescrizione(descrizione, esatto).Take(int.TryParse(max, out var n) ? n : int.MaxValue).ToList();
    }

    public partial class AccertamentoAdapter
    {
        /// <summary>The examination of the catalogue (tab_acc) with that code, or null.</summary>
        public Accertamento GetAccertamentoByID(string id) =>
            Storage.Read("SELECT rowid, descrizione FROM tab_acc WHERE rowid = @r", r => new Accertamento { Id = r["rowid"] as string, CodiceAccertamento = r["rowid"] as string, Nome = r["descrizione"] as string },
                MilleDbStorage.P("r", id)).FirstOrDefault();
    }

    public partial class EsenzioniAdapter
    {
        /// <summary>The exemptions whose regional code (numero) is the one given, in any case.</summary>
        public List<IEsenzioneBase> GetEsenzioneFromRegionale(string codiceRegionale) =>
            Storage.Query<EsenzioneBase>("SELECT codice, numero, nome, sigla FROM esenzioni WHERE upper(numero) = upper(@n) ORDER BY codice", MilleDbStorage.P("n", codiceRegionale)).Cast<IEsenzioneBase>().ToList();

        public List<IEsenzioneBase> GetEsenzioneFromCodice(string codice) =>
            Storage.Query<EsenzioneBase>("SELECT codice, numero, nome, sigla FROM esenzioni WHERE codice = @c", MilleDbStorage.P("c", codice)).Cast<IEsenzioneBase>().ToList();
    }
}
