using System;
using System.Collections.Generic;
using System.Linq;
using Beans;
using Beans.Interface;
using MilleBridge.Adapter.Abstract;
using MilleBridge.Adapter.Interface;
using MilleBridge.DBModel;
using Npgsql;
using Utility;

// Adapter members that HealthBook.Manager.Services (165) calls: measurements written back, registers.
namespace MilleBridge.Adapter
{
    public partial class MisureAdapter
    {
        public bool Store(List<Peso> misure, bool insertOnly) =>
            Save("peso", misure, insertOnly, m => new object[] { m.Id, m.IdPazienteMw?.IdStr, m.IdMedico?.IdStr, m.Valore, m.UnitaMisura, m.Nota, m.IdProblema, m.DataEsecuzione });

        public bool Store(List<Altezza> misure, bool insertOnly) =>
            Save("altezza", misure, insertOnly, m => new object[] { m.Id, m.IdPazienteMw?.IdStr, m.IdMedico?.IdStr, m.Valore, m.UnitaMisura, m.Nota, m.IdProblema, m.DataEsecuzione });

        public bool Store(List<BMI> misure, bool insertOnly) =>
            Save("bmi", misure, insertOnly, m => new object[] { m.Id, m.IdPazienteMw?.IdStr, m.IdMedico?.IdStr, m.Valore, m.UnitaMisura, m.Nota, m.IdProblema, m.DataEsecuzione });

        /// <summary>Glycaemia readings; the examination code names them in the host program and, here, the kind of row is tipo "glicemia".</summary>
        public bool Store(List<Glicemia> misure, bool insertOnly, string codiceAccertamento) =>
            Save("glicemia", misure, insertOnly, m => new object[] { m.Id, m.IdPazienteMw?.IdStr, m.IdMedico?.IdStr, m.Valore, m.AcUm, m.Nota, m.IdProblema, m.DataEsecuzione });

        /// <summary>Writes each reading as a misure row of that tipo: new, or (without <paramref name="insertOnly"/>) replacing the row of the same rowid. False when insertOnly finds one there.</summary>
        private bool Save<T>(string tipo, List<T> misure, bool insertOnly, Func<T, object[]> values)
        {
            var ok = true;
            foreach (var v in misure.Select(values))
            {
                var exists = Storage.Scalar("SELECT 1 FROM misure WHERE rowid = @r", MilleDbStorage.P("r", v[0])) != null;
                if (exists && insertOnly) { ok = false; continue; }
                var pars = new[]
                {
                    MilleDbStorage.P("r", v[0]), MilleDbStorage.P("c", v[1]), MilleDbStorage.P("u", v[2]), MilleDbStorage.P("t", tipo), MilleDbStorage.P("v", v[3]),
                    MilleDbStorage.P("un", v[4]), MilleDbStorage.P("n", v[5]), MilleDbStorage.P("p", v[6]), MilleDbStorage.P("d", v[7] ?? DateTime.Now),
                };
                Storage.Execute(exists
                    ? "UPDATE misure SET codice = @c, userid = @u, tipo = @t, valore = @v, unita = @un, nota = @n, id_problema = @p, data_open = @d, data_upd = now() WHERE rowid = @r"
                    : "INSERT INTO misure (rowid, codice, userid, tipo, valore, unita, nota, id_problema, data_open, data_upd) VALUES (@r, @c, @u, @t, @v, @un, @n, @p, @d, now())", pars);
            }
            return ok;
        }
    }

    public partial class PressioneAdapter
    {
        /// <summary>Writes the readings as cart_press rows: new, or (without <paramref name="insertOnly"/>) replacing the row of the same rowid. False when insertOnly finds one there.</summary>
        public bool Store(List<MisurePressione> misure, bool insertOnly)
        {
            if (insertOnly && misure.Any(m => Storage.Scalar("SELECT 1 FROM cart_press WHERE rowid = @r", MilleDbStorage.P("r", m.Id)) != null))
                return false;
            return Storage.SaveBeans(misure.Select(m => new cart_press
            {
                rowid = m.Id, codice = m.IdPazienteMw?.IdStr, userid = m.IdMedico?.IdStr, p_max = m.Massima, p_min = m.Minima, p_terap = m.Nota,
                frequenza = int.TryParse(m.FrequenzaCardiaca, out var f) ? f : (int?)null,
                data_open = m.DataEsecuzione ?? DateTime.Now, data_upd = DateTime.Now, time_last = DateTime.Now,
            }).ToList());
        }
    }

    /// <summary>Patients' register entries: cart_registri rows as Beans.Registro.</summary>
    public class RegistriAdapter : CartAdapter<cart_registri, Registro>, IRegistriAdapter<Registro>
    {
        public RegistriAdapter(DBConnectionParams connectionParams) : base(connectionParams) { }

        protected override Tuple<string, string> Key(Registro r) => Tuple.Create(r.Id, r.IdPazienteMw?.IdStr);

        protected override Registro ToBean(cart_registri r) => new Registro
        {
            Id = r.rowid, IdPazienteMw = PatientId(r.codice), IdMedico = UserId(r.userid), NumeroRegistro = r.numero_registro, Note = r.note,
            DataAutorizzazione = r.data_inizio, DataFineAutorizzazione = r.data_fine, DataAggiornamento = r.data_upd,
        };

        /// <summary>The patient's entries, opened from <paramref name="dataDa"/> on, oldest first.</summary>
        public List<Registro> GetRegistriByPatient(string idPaziente, DateTime? dataDa)
        {
            var pars = new List<NpgsqlParameter>();
            return Storage.Query<cart_registri>("SELECT * FROM cart_registri WHERE " + Rec.Where(idPaziente, dataDa, pars) + Rec.Order(false), pars.ToArray())
                .Select(ToBean).ToList();
        }

        /// <summary>The entries of that register, of one patient and/or one doctor when given.</summary>
        public List<Registro> GetRegistroByCodiceRegistro(string numeroRegistro, string idPaziente, string idMedico = null)
        {
            return Storage.Query<cart_registri>("SELECT * FROM cart_registri WHERE numero_registro = @n AND (@c::text IS NULL OR codice = @c) AND (@u::text IS NULL OR userid = @u) ORDER BY data_open, rowid",
                MilleDbStorage.P("n", numeroRegistro), MilleDbStorage.P("c", idPaziente), MilleDbStorage.P("u", idMedico)).Select(ToBean).ToList();
        }

        /// <summary>Writes the entries: new rows, or (without <paramref name="insertOnly"/>) replacing those of the same rowid. False when insertOnly finds one there.</summary>
        public bool Store(List<Registro> registri, bool insertOnly)
        {
            if (insertOnly && registri.Any(r => Storage.Scalar("SELECT 1 FROM cart_registri WHERE rowid = @r", MilleDbStorage.P("r", r.Id)) != null))
                return false;
            return Storage.SaveBeans(registri.Select(r => new cart_registri
            {
                rowid = r.Id, codice = r.IdPazienteMw?.IdStr, userid = r.IdMedico?.IdStr, numero_registro = r.NumeroRegistro, note = r.Note,
                data_inizio = r.DataAutorizzazione, data_fine = r.DataFineAutorizzazione, data_open = r.DataAutorizzazione ?? DateTime.Now,
                data_upd = DateTime.Now, time_last = DateTime.Now,
            }).ToList());
        }

        /// <summary>Removes the entries, each logged in delstory under the user.</summary>
        public int Delete(List<Registro> registri, IIdMw idUtente) =>
            Delete(registri, idUtente == null ? null : idUtente as IdMwUser ?? new IdMwUser(idUtente.IdStr), true);
    }
}
