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
