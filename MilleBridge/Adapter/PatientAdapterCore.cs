using System;
using System.Collections.Generic;
using System.Linq;
using Beans;
using Beans.Beans;
using MilleBridge.Adapter.Abstract;
using MilleBridge.DBModel;
using Npgsql;
using Utility;
using Sesso = Eu.Teltaza.MilleCommons.Beans.Sesso;

namespace MilleBridge.Adapter
{
    /// <summary>
    /// Patients (pazienti joined with nos_002) read into beans made by the given factory; shared by
    /// PazienteAdapter, PazienteBaseAdapter and PazienteMwAdapter.
    /// </summary>
    public abstract partial class PatientAdapterCore<T> : AbstractAdapter where T : class
    {
        /// <summary>Tables holding a patient's clinical rows by codice, removed with DeletePatient(id, true).</summary>
        private static readonly string[] ClinicalTables =
        {
            "cart_accert", "cart_certif", "cart_concessioni_pip", "cart_descriz", "cart_impegnative", "cart_incent",
            "cart_intoll", "cart_paz_ese", "cart_pazpbl", "cart_press", "cart_problemi", "cart_terap", "cart_vaccini",
            "cart_virtual", "cart_visite",
        };

        private readonly Func<PazienteBase> _create;

        protected PatientAdapterCore(DBConnectionParams connectionParams, Func<PazienteBase> create) : base(connectionParams)
        {
            _create = create;
        }

        public T GetPatientFromId(string id)
        {
            return Load("p.codice = @v", id).FirstOrDefault();
        }

        /// <summary>The patient of the practitioner <paramref name="idUser"/> with that fiscal code.</summary>
        public T GetPatientFromCF(string idUser, string codiceFiscale)
        {
            return Load("n.pa_medi = @u AND p.codice_fiscale = @v", codiceFiscale, idUser).FirstOrDefault();
        }

        /// <summary>The first patient with that fiscal code, whoever the practitioner.</summary>
        public T GetPatientFromCF(string codiceFiscale)
        {
            return Load("p.codice_fiscale = @v", codiceFiscale).FirstOrDefault();
        }

        public List<T> GetPatientFromIdUser(string idUser)
        {
            return Load("n.pa_medi = @v", idUser);
        }

        /// <summary>The practitioner's patients in care on that date: chosen by then, not revoked and not dead before it.</summary>
        public List<T> GetPatientFromIdUser(string idUser, DateTime dataEstrazione)
        {
            return Load("n.pa_medi = @v AND (n.pa_dscelta IS NULL OR n.pa_dscelta <= @d) AND (n.pa_drevoca IS NULL OR n.pa_drevoca > @d) AND (p.decesso IS NULL OR p.decesso > @d)",
                idUser, null, dataEstrazione.Date);
        }

        /// <summary>Removes the patient (pazienti and nos_002), with its clinical rows when asked, in one transaction.</summary>
        public bool DeletePatient(string id)
        {
            return DeletePatient(id, true);
        }

        public bool DeletePatient(string id, bool withClinicalData)
        {
            var tables = (withClinicalData ? ClinicalTables : new string[0]).Concat(new[] { "nos_002", "pazienti" });
            using (var cnn = (NpgsqlConnection)Storage.GetDbConnection())
            using (var tx = cnn.BeginTransaction())
            {
                var deleted = 0;
                foreach (var table in tables)
                    using (var cmd = new NpgsqlCommand("DELETE FROM " + table + " WHERE codice = @c", cnn, tx))
                    {
                        cmd.Parameters.AddWithValue("c", id);
                        deleted = cmd.ExecuteNonQuery();
                    }
                tx.Commit();
                return deleted > 0;
            }
        }

        private List<T> Load(string where, string value, string user = null, DateTime? date = null)
        {
            var pars = new List<NpgsqlParameter> { MilleDbStorage.P("v", value) };
            if (user != null) pars.Add(MilleDbStorage.P("u", user));
            if (date != null) pars.Add(MilleDbStorage.P("d", date.Value));
            var rows = Storage.Query<pazienti_nos02>(MilleDbStorage.PazientiNos02Select + " WHERE " + where + " ORDER BY p.codice", pars.ToArray());
            return rows.Select(r => ToBean(r) as T).ToList();
        }

        private PazienteBase ToBean(pazienti_nos02 r)
        {
            var p = _create();
            p.Id = r.codice;
            p.IdMw = new IdMwPatient(r.codice);
            p.Cognome = r.cognome;
            p.Nome = r.nome;
            p.CodiceFiscale = r.codice_fiscale;
            p.DataNascita = r.nascita;
            p.ComuneNascita = r.comune_di_nascita;
            p.ProvinciaNascita = r.provincia_nascita;
            if (Enum.TryParse(r.sesso, out Sesso sesso)) p.Sesso = sesso;
            p.Email = r.email;
            p.Cellulare = r.tel_cell;
            p.Telefono = r.pa_tel;
            p.MmgDataScelta = r.pa_dscelta;
            p.MmgDataRevoca = r.pa_drevoca;
            p.TipoConvenzione = Beans.Utils.ConvertConvenzione(r.pa_convenzione);
            if (p is IPaziente full && !string.IsNullOrEmpty(r.pa_medi))
                full.IDTitolare = new IdMwUser(r.pa_medi);
            return p;
        }
    }
}
