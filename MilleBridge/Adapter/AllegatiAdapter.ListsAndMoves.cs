using System;
using System.Collections.Generic;
using System.Linq;
using Beans;
using Beans.Interface;
using Npgsql;

// Members of the attachments adapter that GestioneAllegatiLib (172) lists and moves attachments with.
namespace MilleBridge.Adapter
{
    public partial class AllegatiAdapter
    {
        /// <summary>
        /// Rows of the patient and/or doctor (null: any), of a table when given, of the kinds asked:
        /// <see cref="TipoAllegato.unico"/> is a first page (numero 0) of a file, <see cref="TipoAllegato.splittato"/> a later page.
        /// </summary>
        public List<Allegato> GetAllegati(string idPaziente, string idMedico, string riferimento, List<TipoAllegato> tipi)
        {
            return Filter(idPaziente, idMedico, riferimento, tipi, 0);
        }

        public List<Allegato> GetAllegatiByPatient(string idPaziente, string idMedico, List<TipoAllegato> tipi, int limit = 0)
        {
            return Filter(idPaziente, idMedico, null, tipi, limit);
        }

        /// <summary>The heads of the patient's attachments: their first pages (of a file), newest first.</summary>
        public List<Allegato> GetFascicoli(string idPaziente)
        {
            return Load("WHERE codice = @c AND numero = 0 AND coalesce(indirizzo, '') <> '' ORDER BY data_open DESC, rowid", P("c", idPaziente));
        }

        /// <summary>Attachments given to the patient alone (table cart_immagini), first pages only unless asked.</summary>
        public List<Allegato> GetAllegatiAlPaziente(string idPaziente, bool conPagineSuccessive)
        {
            return Load("WHERE codice = @c AND tabella = 'cart_immagini'" + (conPagineSuccessive ? "" : " AND numero = 0") + " ORDER BY data_open DESC, rowid, numero",
                P("c", idPaziente));
        }

        /// <summary>Rows whose file (indirizzo) has that name, narrowed by the other values when given.</summary>
        public List<Allegato> GetAllegatiByIndirizzo(string idPaziente, string idMedico, string riferimento, string rowid, string nomeFile)
        {
            return Load("WHERE (@c::text IS NULL OR codice = @c) AND (@u::text IS NULL OR userid = @u) AND (@t::text IS NULL OR tabella = @t) " +
                        "AND (@r::text IS NULL OR rowid = @r) AND (indirizzo = @f OR indirizzo LIKE '%/' || @f OR indirizzo LIKE '%\\' || @f) ORDER BY codice, numero",
                P("c", idPaziente), P("u", idMedico), P("t", riferimento), P("r", rowid), P("f", nomeFile ?? ""));
        }

        /// <summary>Rows not yet in the cloud store (no cloud id in dati), of the doctor and/or patient, opened between the dates.</summary>
        public List<Allegato> GetAllegatiNonSuCloud(IIdMw idMedico, IIdMw idPaziente, DateTime? dataDa = null, DateTime? dataA = null)
        {
            return Load("WHERE coalesce(dati, '') = '' AND (@u::text IS NULL OR userid = @u) AND (@c::text IS NULL OR codice = @c) " +
                        "AND (@da::timestamp IS NULL OR data_open >= @da) AND (@a::timestamp IS NULL OR data_open <= @a) ORDER BY data_open, rowid, numero",
                P("u", idMedico?.IdStr), P("c", idPaziente?.IdStr), P("da", dataDa), P("a", dataA));
        }

        /// <summary>The rows using that rowid and, with <paramref name="conPagine"/>, the later pages pointing to it (note).</summary>
        public List<Allegato> CheckRowid(string idPaziente, string id, bool conPagine)
        {
            return conPagine
                ? Load("WHERE codice = @c AND (rowid = @r OR note = @r) ORDER BY numero, rowid", P("c", idPaziente), P("r", id))
                : CheckRowid(idPaziente, id);
        }

        /// <summary>As the form with the user's id; gives the rows moved (0 or 1).</summary>
        public int UpdateAllegato(Allegato allegato, string rowid, string tabella, int pagina, string annotazione, IIdMw user, bool writeStory)
        {
            return UpdateAllegato(allegato, rowid, tabella, pagina, annotazione, user?.IdStr, writeStory) ? 1 : 0;
        }

        private List<Allegato> Filter(string idPaziente, string idMedico, string riferimento, List<TipoAllegato> tipi, int limit)
        {
            var kinds = tipi ?? new List<TipoAllegato>();
            string pages = kinds.Contains(TipoAllegato.unico) == kinds.Contains(TipoAllegato.splittato) ? ""
                : kinds.Contains(TipoAllegato.unico) ? " AND numero = 0" : " AND numero > 0";
            if (kinds.Contains(TipoAllegato.unico) || kinds.Contains(TipoAllegato.splittato)) pages += " AND coalesce(indirizzo, '') <> ''";
            return Load("WHERE (@c::text IS NULL OR codice = @c) AND (@u::text IS NULL OR userid = @u) AND (@t::text IS NULL OR tabella = @t)" + pages +
                        " ORDER BY data_open DESC, rowid, numero LIMIT @l",
                P("c", idPaziente), P("u", idMedico), P("t", riferimento), P("l", limit > 0 ? (object)limit : null));
        }
    }
}
