using System;
using System.Collections.Generic;
using System.Linq;
using Beans;
using MilleBridge.Adapter.Abstract;
using MilleBridge.DBModel;
using Npgsql;
using Utility;

// Adapter members that MilleECG (197) calls.
namespace MilleBridge.Adapter
{
    public partial class AccertamentoPrescrAdapter
    {
        public List<Accertamento> GetAccertamenti(string idPaziente, DateTime? dataDa, DateTime? dataRichiesta, List<string> codici, bool escludiFigli) =>
            GetAccertamenti(idPaziente, dataDa, dataRichiesta, codici, escludiFigli, false, false);

        /// <summary>The examinations of those codes the doctor (userid) opened from <paramref name="dataDa"/> on, any patient.</summary>
        public List<Accertamento> GetAccertamentiEseguitiDalMedico(string idMedico, List<string> codici, DateTime dataDa) =>
            Storage.Query<cart_accert>("SELECT * FROM cart_accert WHERE userid = @u AND data_open >= @da AND ac_code = ANY(@codici) ORDER BY data_open, rowid",
                MilleDbStorage.P("u", idMedico), MilleDbStorage.P("da", dataDa), new NpgsqlParameter("codici", (codici ?? new List<string>()).ToArray()))
            .Select(ToBean).ToList();

        /// <summary>
        /// Writes the examination under the code given (its own code when null): a new row, or with
        /// <paramref name="insertOnly"/> false the row of the same rowid replaced. False when insertOnly finds the row there.
        /// </summary>
        public bool Store(Accertamento a, bool insertOnly, string codiceAccertamento)
        {
            if (insertOnly && Storage.Scalar("SELECT 1 FROM cart_accert WHERE rowid = @r", MilleDbStorage.P("r", a.Id)) != null)
                return false;
            return Storage.SaveBeans(new cart_accert
            {
                rowid = a.Id, codice = a.IdPazienteMw?.IdStr ?? a.IdPaziente, userid = a.IdMedico?.IdStr, ac_code = codiceAccertamento ?? a.CodiceAccertamento,
                ac_des = a.Nome, ac_mem = a.Risultato, ac_val = a.ValoreBreve, cod_ese = a.CodiceEsenzione, stampato = a.Stampato == true ? "S" : null,
                data_open = a.DataEsecuzione ?? DateTime.Now, data_richiesta = a.DataRichiesta, data_upd = DateTime.Now, time_last = DateTime.Now,
            });
        }
    }

    public partial class ProblemaPrescrAdapter
    {
        /// <summary>As the seven-value form, oldest first.</summary>
        public List<Problema> GetProblemiByPatient(bool soloCerti, string idPaziente, DateTime? dataDa, bool soloEvidenze, bool soloAttivi, bool conIdProblemaMw) =>
            GetProblemiByPatient(soloCerti, idPaziente, dataDa, soloEvidenze, soloAttivi, conIdProblemaMw, false);
    }

    public abstract partial class PatientAdapterCore<T>
    {
        /// <summary>The patients with those fiscal codes (any practitioner).</summary>
        public List<T> GetPatientFromCFLst(List<string> codiciFiscali) =>
            (codiciFiscali ?? new List<string>()).Select(cf => GetPatientFromCF(cf)).Where(p => p != null).ToList();
    }

    public partial class UserAdapter
    {
        /// <summary>The user bean as its users row (the columns the bean carries).</summary>
        public users ConvertToUsers(IUser u) => new users
        {
            userid = u.IdMw?.IdStr, nomepass = u.Username, nomeuser = u.Nome, cognomeuser = u.Cognome, ut_cf = u.CodiceFiscale, ut_pi = u.PartitaIva,
            email = u.Email, codice_regionale = u.CodiceRegionale, sono_ospite = u.SonoOspite ? "S" : null, parola = u.Password, data_upd = u.DataAggiornamento,
        };

        /// <summary>
        /// Writes the named columns of the row to the user of its userid (all the row's columns when none
        /// are named); <paramref name="aggiornaData"/> also stamps data_upd. True when the user was there.
        /// </summary>
        public bool UpdateUserByUserid(users row, bool aggiornaData, params string[] colonne)
        {
            var props = typeof(users).GetProperties().Where(p => p.Name != "userid" && (colonne == null || colonne.Length == 0 || colonne.Contains(p.Name))).ToList();
            var sets = props.Select(p => p.Name + " = @" + p.Name).ToList();
            if (aggiornaData && !props.Any(p => p.Name == "data_upd"))
                sets.Add("data_upd = now()");
            var pars = props.Select(p => MilleDbStorage.P(p.Name, p.GetValue(row))).Concat(new[] { MilleDbStorage.P("userid", row.userid) }).ToArray();
            return Storage.Scalar("UPDATE users SET " + string.Join(", ", sets) + " WHERE userid = @userid RETURNING userid", pars) != null;
        }
    }
}
