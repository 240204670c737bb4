using System;
using System.Collections.Generic;
using System.Linq;
using Beans;
using MilleBridge.Adapter.Abstract;
using MilleBridge.Adapter.Interface;
using MilleBridge.DBModel;
using Utility;

// Adapters that GestioneAllegatiLib (172) reads an attachment's clinical element through.
namespace MilleBridge.Adapter
{
    /// <summary>Certificates: cart_certif rows as Beans.Certificato.</summary>
    public class CertificatoAdapter : CartAdapter<cart_certif, Certificato>, ICertificatoAdapter<Certificato>
    {
        public CertificatoAdapter(DBConnectionParams connectionParams) : base(connectionParams) { }

        public Certificato GetCertificatoByID(string id, string idPaziente) => GetById(id, idPaziente);

        public List<Certificato> GetCertificatiByPatient(string idPaziente) =>
            Storage.Query<cart_certif>("SELECT * FROM cart_certif WHERE codice = @c", MilleDbStorage.P("c", idPaziente)).Select(ToBean).ToList();

        protected override Tuple<string, string> Key(Certificato c) => Tuple.Create(c.Id, c.IdPaziente);

        protected override Certificato ToBean(cart_certif r) => new Certificato
        {
            Id = r.rowid, IdPaziente = r.codice, IdPazienteMw = PatientId(r.codice), IdProblema = r.pb_code,
            CodiceCertificato = r.ce_code, Nome = r.ce_des, Testo = r.ce_memo, DataInizioMalattia = r.ce_inimal,
            GiorniDiPrognosi = int.TryParse(r.ce_progn, out var g) ? g : (int?)null, DataRegistrazione = r.data_open,
        };
    }

    /// <summary>Therapy plans: cart_concessioni_pip rows as Beans.PianoTerapeutico.</summary>
    public class PianiTerapeuticiAdapter : CartAdapter<cart_concessioni_pip, PianoTerapeutico>, IPianiTerapeuticiAdapter<PianoTerapeutico>
    {
        public PianiTerapeuticiAdapter(DBConnectionParams connectionParams) : base(connectionParams) { }

        public PianoTerapeutico GetPianoByID(string id, string idPaziente) => GetById(id, idPaziente);

        public List<PianoTerapeutico> GetPianiByPatient(string idPaziente) =>
            Storage.Query<cart_concessioni_pip>("SELECT * FROM cart_concessioni_pip WHERE codice = @c", MilleDbStorage.P("c", idPaziente)).Select(ToBean).ToList();

        protected override Tuple<string, string> Key(PianoTerapeutico p) => Tuple.Create(p.Id, p.IdPaziente);

        protected override PianoTerapeutico ToBean(cart_concessioni_pip r) => new PianoTerapeutico
        {
            Id = r.rowid, IdPaziente = r.codice, IdPazienteMw = PatientId(r.codice), IncentCode = r.incent_code, Descrizione = r.note,
            DataAutorizzazione = r.data_autorizzazione, DataFineAutorizzazione = r.data_fine_autorizz, DataAggiornamento = r.data_upd,
        };
    }

    /// <summary>Concessions: cart_concessioni_pip rows as Beans.Concessione.</summary>
    public class ConcessioniAdapter : CartAdapter<cart_concessioni_pip, Concessione>, IConcessioniAdapter<Concessione>
    {
        public ConcessioniAdapter(DBConnectionParams connectionParams) : base(connectionParams) { }

        public Concessione GetConcessioneByID(string id, string idPaziente) => GetById(id, idPaziente);

        public List<Concessione> GetConcessioniByPatient(string idPaziente) =>
            Storage.Query<cart_concessioni_pip>("SELECT * FROM cart_concessioni_pip WHERE codice = @c", MilleDbStorage.P("c", idPaziente)).Select(ToBean).ToList();

        protected override Tuple<string, string> Key(Concessione c) => Tuple.Create(c.Id, c.IdPazienteMw?.IdStr);

        protected override Concessione ToBean(cart_concessioni_pip r) => new Concessione
        {
            Id = r.rowid, IdPazienteMw = PatientId(r.codice), DataAutorizzazione = r.data_autorizzazione,
            DataFineAutorizzazione = r.data_fine_autorizz, DataAggiornamento = r.data_upd,
        };
    }
}

namespace MilleBridge.Adapter
{
    using Beans.Interface;
    using Npgsql;

    public partial class DescrizioniAdpater
    {
        public SOVP GetDescrizioneByID(string id, string idPaziente) => GetDescrizioniByPatient(idPaziente, null, null).FirstOrDefault(d => d.Id == id);

        public List<SOVP> GetDescrizioniByPatient(string idPaziente) => GetDescrizioniByPatient(idPaziente, null, null);
    }

    public partial class AccertamentoPrescrAdapter
    {
        /// <summary>
        /// The examinations of the patients (see the one-patient form), opened up to <paramref name="dataA"/>, of the doctor when
        /// given; with <paramref name="soloConAllegati"/> only those with an attachment row.
        /// </summary>
        public List<Accertamento> GetAccertamenti(List<IIdMw> pazienti, DateTime? dataDa, DateTime? dataA, DateTime? dataRichiesta, List<string> codici, string idMedico,
            bool escludiFigli, bool soloDaStampare, bool soloRefertati, bool soloConAllegati)
        {
            var result = new List<Accertamento>();
            foreach (IIdMw p in pazienti ?? new List<IIdMw>())
                result.AddRange(GetAccertamenti(p?.IdStr, dataDa, dataRichiesta, codici, escludiFigli, soloDaStampare, soloRefertati).Where(a =>
                    (dataA == null || a.DataEsecuzione == null || a.DataEsecuzione <= dataA) &&
                    (idMedico == null || a.IdMedico?.IdStr == idMedico) &&
                    (!soloConAllegati || Storage.Scalar("SELECT 1 FROM cart_immagini WHERE codice = @c AND (rowid = @r OR note = @r) LIMIT 1",
                        MilleDbStorage.P("c", a.IdPaziente), MilleDbStorage.P("r", a.Id)) != null)));
            return result;
        }

        /// <summary>An examination without a result gets one that points to its attachment, under the user.</summary>
        public void AggiungiAllegatoARisultato(IIdMw idPaziente, string idAccertamento, string risultatoPrecedente, IIdMw idUser)
        {
            Storage.Scalar("UPDATE cart_accert SET ac_mem = @m, data_upd = now(), time_last = now() WHERE rowid = @r AND codice = @c AND coalesce(ac_mem, '') = coalesce(@p, '') RETURNING rowid",
                MilleDbStorage.P("m", "Vedi allegato"), MilleDbStorage.P("r", idAccertamento), MilleDbStorage.P("c", idPaziente?.IdStr), MilleDbStorage.P("p", risultatoPrecedente));
        }
    }

    public abstract partial class PatientAdapterCore<T>
    {
        /// <summary>As the ten-value form; no start date means patients in care today. <paramref name="stato"/> is not read.</summary>
        public List<T> GetPatient(List<string> codiciFiscali, List<string> idMedici, List<string> codici, string cognome, string nome,
            DateTime? dataDa, DateTime? dataA, int max, string ordine, Convenzione? convenzione, string stato)
        {
            return GetPatient(codiciFiscali, idMedici, codici, cognome, nome, dataDa ?? DateTime.Now, dataA, max, ordine, convenzione);
        }
    }
}
