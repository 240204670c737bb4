using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Beans;
using MilleBridge.Adapter.Abstract;
using MilleBridge.Adapter.Interface;
using Npgsql;
using Utility;

namespace MilleBridge.Adapter
{
    /// <summary>
    /// Attachments (table cart_immagini) as Beans.Allegato. A row is (codice, rowid, tabella,
    /// numero): the first page of an element's attachment shares the element's rowid, the other
    /// pages have their own rowid and the element's rowid in note. A read by id gives the kind stored
    /// in tipo, which an update leaves as it is; the other reads, where the 172 part selects kinds, give
    /// a row with a file the kind of its page (unico the first, splittato a later one).
    /// </summary>
    public partial class AllegatiAdapter : AbstractAdapter, IAllegatiAdapter<Allegato>
    {
        private const string Select = "SELECT codice, rowid, numero, tabella, indirizzo, note, tipo, dati, userid, data_open, data_upd FROM cart_immagini ";

        public AllegatiAdapter(DBConnectionParams connectionParams) : base(connectionParams) { }

        /// <summary>The first page of the patient's attachment with that rowid.</summary>
        public Allegato GetAllegatoByID(string idPaziente, string id)
        {
            return Storage.Read(Select + "WHERE codice = @c AND rowid = @r ORDER BY numero LIMIT 1", ToBean, P("c", idPaziente), P("r", id)).FirstOrDefault();
        }

        public Allegato GetAllegatoByID(string idPaziente, string id, int pagina, TipoAllegato tipo)
        {
            return Storage.Read(Select + "WHERE codice = @c AND rowid = @r AND numero = @n AND tipo = @t", ToBean, P("c", idPaziente), P("r", id), P("n", pagina), P("t", tipo.ToString())).FirstOrDefault();
        }

        /// <summary>Every page attached to the element (its rowid, or note pointing to it), of its table when given.</summary>
        public List<Allegato> GetAllegatiByIdElementoClinico(string idPaziente, string idElemento, string riferimento = null)
        {
            return Load("WHERE codice = @c AND (rowid = @e OR note = @e) AND (@t::text IS NULL OR tabella = @t) ORDER BY numero, rowid",
                P("c", idPaziente), P("e", idElemento), P("t", riferimento));
        }

        public List<Allegato> GetAllegatiByIDAccertamento(string idPaziente, string id) => GetAllegatiByIdElementoClinico(idPaziente, id, "cart_accert");
        public List<Allegato> GetAllegatiByIdCertificato(string idPaziente, string id) => GetAllegatiByIdElementoClinico(idPaziente, id, "cart_certif");
        public List<Allegato> GetAllegatiByIdConcessione(string idPaziente, string id) => GetAllegatiByIdElementoClinico(idPaziente, id, "cart_concessioni_pip");
        public List<Allegato> GetAllegatiByIdDescrizione(string idPaziente, string id) => GetAllegatiByIdElementoClinico(idPaziente, id, "cart_descriz");
        public List<Allegato> GetAllegatiByIdProblema(string idPaziente, string id) => GetAllegatiByIdElementoClinico(idPaziente, id, "cart_problemi");

        /// <summary>The patient's attachment rows using that rowid (empty when the rowid is free).</summary>
        public List<Allegato> CheckRowid(string idPaziente, string id)
        {
            return Load("WHERE codice = @c AND rowid = @r ORDER BY numero", P("c", idPaziente), P("r", id));
        }

        /// <summary>Writes the attachments in one transaction: inserted, or with <paramref name="insertOnly"/> false replacing the row of the same key.</summary>
        public bool Store(List<Allegato> allegati, bool insertOnly)
        {
            return InTransaction((cnn, tx) =>
            {
                foreach (var a in allegati)
                {
                    var codice = a.IdPazienteMw?.IdStr ?? a.IdPaziente;
                    using (var cmd = new NpgsqlCommand("INSERT INTO cart_immagini (codice, rowid, numero, tabella, indirizzo, note, tipo, dati, userid, ora, data_open, data_upd, time_last) " +
                        "VALUES (@c, @r, @n, @t, @i, @no, @ti, @d, @u, @o, @op, @up, now())" +
                        (insertOnly ? "" : " ON CONFLICT (codice, rowid, tabella, numero) DO UPDATE SET indirizzo = EXCLUDED.indirizzo, note = EXCLUDED.note, " +
                                           "dati = EXCLUDED.dati, userid = EXCLUDED.userid, data_upd = EXCLUDED.data_upd, time_last = EXCLUDED.time_last"), cnn, tx))
                    {
                        var open = a.DataInserimento ?? DateTime.Now;
                        cmd.Parameters.AddRange(new[]
                        {
                            P("c", codice), P("r", a.Id), P("n", a.Pagina), P("t", a.Riferimento), P("i", a.FullPathName), P("no", a.Annotazione),
                            P("ti", a.Tipo?.ToString()), P("d", a.Testo), P("u", a.IdMedico?.IdStr), P("o", open.ToString("HH:mm")), P("op", open),
                            P("up", a.DataAggiornamento ?? DateTime.Now),
                        });
                        cmd.ExecuteNonQuery();
                    }
                }
            });
        }

        /// <summary>
        /// Moves the attachment row to (rowid, tabella, pagina) with the note; with
        /// <paramref name="writeStory"/> the old row is recorded in delstory as removed.
        /// </summary>
        public bool UpdateAllegato(Allegato allegato, string rowid, string tabella, int pagina, string annotazione, string userId, bool writeStory)
        {
            var codice = allegato.IdPazienteMw?.IdStr ?? allegato.IdPaziente;
            return InTransaction((cnn, tx) =>
            {
                using (var cmd = new NpgsqlCommand("UPDATE cart_immagini SET rowid = @nr, tabella = @nt, numero = @nn, note = @no, userid = @u, data_upd = now(), time_last = now() " +
                                                   "WHERE codice = @c AND rowid = @r AND tabella = @t AND numero = @n", cnn, tx))
                {
                    cmd.Parameters.AddRange(new[]
                    {
                        P("nr", rowid), P("nt", tabella), P("nn", pagina), P("no", annotazione), P("u", userId),
                        P("c", codice), P("r", allegato.Id), P("t", allegato.Riferimento), P("n", allegato.Pagina),
                    });
                    if (cmd.ExecuteNonQuery() == 0)
                        return false;
                }
                if (writeStory && rowid != allegato.Id)
                    WriteStory(cnn, tx, codice, allegato.Id, userId);
                return true;
            });
        }

        /// <summary>Removes the attachment rows; with <paramref name="writeStory"/> each removal is recorded in delstory. Returns the rows removed.</summary>
        public int Delete(List<Allegato> allegati, IdMwUser user, bool writeStory)
        {
            var deleted = 0;
            InTransaction((cnn, tx) =>
            {
                foreach (var a in allegati)
                {
                    var codice = a.IdPazienteMw?.IdStr ?? a.IdPaziente;
                    using (var cmd = new NpgsqlCommand("DELETE FROM cart_immagini WHERE codice = @c AND rowid = @r AND tabella = @t AND numero = @n", cnn, tx))
                    {
                        cmd.Parameters.AddRange(new[] { P("c", codice), P("r", a.Id), P("t", a.Riferimento), P("n", a.Pagina) });
                        if (cmd.ExecuteNonQuery() == 0)
                            continue;
                    }
                    deleted++;
                    if (writeStory)
                        WriteStory(cnn, tx, codice, a.Id, user?.IdStr);
                }
            });
            return deleted;
        }

        private static void WriteStory(NpgsqlConnection cnn, NpgsqlTransaction tx, string codice, string rowid, string userid)
        {
            using (var cmd = new NpgsqlCommand("INSERT INTO delstory (ds_id, tabella, codice, riga_id, userid, data_upd, time_last) VALUES (@id, 'cart_immagini', @c, @r, @u, now(), now())", cnn, tx))
            {
                cmd.Parameters.AddRange(new[] { P("id", MilleBridgeUtility.getGUid()), P("c", codice), P("r", rowid), P("u", userid) });
                cmd.ExecuteNonQuery();
            }
        }

        private bool InTransaction(Action<NpgsqlConnection, NpgsqlTransaction> work)
        {
            return InTransaction((cnn, tx) => { work(cnn, tx); return true; });
        }

        private bool InTransaction(Func<NpgsqlConnection, NpgsqlTransaction, bool> work)
        {
            using (var cnn = (NpgsqlConnection)Storage.GetDbConnection())
            using (var tx = cnn.BeginTransaction())
            {
                if (!work(cnn, tx))
                    return false;
                tx.Commit();
                return true;
            }
        }

        private List<Allegato> Load(string where, params NpgsqlParameter[] parameters)
        {
            return Storage.Read(Select + where, ToBean, parameters).Select(a => { if (!string.IsNullOrEmpty(a.FullPathName)) a.Tipo = a.Pagina == 0 ? TipoAllegato.unico : TipoAllegato.splittato; return a; }).ToList();
        }

        private static Allegato ToBean(IDataRecord r)
        {
            string S(string c) => r[c] as string;
            return new Allegato
            {
                Id = S("rowid"), IdPaziente = S("codice"), IdPazienteMw = new IdMwPatient(S("codice")), Pagina = r["numero"] as int? ?? 0,
                Riferimento = S("tabella"), FullPathName = S("indirizzo"), NomeFile = System.IO.Path.GetFileName(S("indirizzo") ?? ""),
                Annotazione = S("note"), Tipo = Enum.TryParse(S("tipo"), out TipoAllegato t) ? t : (TipoAllegato?)null, Testo = S("dati"),
                IdMedico = string.IsNullOrEmpty(S("userid")) ? null : new IdMwUser(S("userid")),
                DataInserimento = r["data_open"] as DateTime?, DataAggiornamento = r["data_upd"] as DateTime?,
            };
        }

        private static NpgsqlParameter P(string name, object value) => MilleDbStorage.P(name, value);
    }
}
