using System;
using System.Collections.Generic;
using System.Linq;
using Beans;
using Beans.Interface;
using MilleBridge.DBModel;
using Npgsql;

// Adapter members the ACN flows (045) read a month of a doctor's data through.
namespace MilleBridge.Adapter
{
    public partial class AccertamentoPrescrAdapter
    {
        /// <summary>As the ten-value form, without the attachment filter.</summary>
        public List<Accertamento> GetAccertamenti(List<IIdMw> pazienti, string idMedico, DateTime? dataDa, DateTime? dataA, DateTime? dataRichiesta, List<string> codici,
            bool escludiFigli, bool soloDaStampare, bool soloRefertati) =>
            GetAccertamenti(pazienti, dataDa, dataA, dataRichiesta, codici, idMedico, escludiFigli, soloDaStampare, soloRefertati, false);
    }

    public partial class VaccinoAdapter
    {
        /// <summary>As the one-value form (the rows carry their own new ids).</summary>
        public bool Insert(List<Vaccino> vaccini, bool insertOnly) => Insert(vaccini);
    }

    public partial class ImpegnativaAdapter
    {
        /// <summary>
        /// The forms (of the patient, when given, opened between the dates) that prescribe one of the items in <paramref name="idPrestazioni"/>
        /// (cart_righe_impegnative.rowid_tar), so of the kind of those items; the other filters are not read.
        /// </summary>
        public List<Impegnativa> GetImpegnative(string idPaziente, DateTime? dataDa, string idMedico, DateTime? dataA, string nre, bool soloDematerializzate, string tipoDematerializzazione,
            bool soloNonDematerializzate, bool soloConProtocollo, bool recentiPrima, bool soloStampate, bool soloAperte, List<TipoImpegnativa> tipi, List<string> idPrestazioni) =>
            Storage.Query<cart_impegnative>("SELECT * FROM cart_impegnative WHERE rowid IN (SELECT rowid_imp FROM cart_righe_impegnative WHERE rowid_tar = ANY(@r))" +
                " AND (coalesce(@c, '') = '' OR codice = @c) AND (@da::timestamp IS NULL OR data_open >= @da) AND (@a::timestamp IS NULL OR data_open <= @a)" + Rec.Order(recentiPrima),
                PerPaziente.Codes(idPrestazioni), MilleDbStorage.P("c", idPaziente), MilleDbStorage.P("da", dataDa), MilleDbStorage.P("a", dataA))
            .Select(ToBean).ToList();
    }

    public partial class AllegatiAdapter
    {
        public bool Store(List<Allegato> allegati) => Store(allegati, false);
    }

    public partial class UserAdapter
    {
        /// <summary>The user's extra settings (users.ut_ini).</summary>
        public string GetUtIni(string idUser) =>
            Storage.Query<users>("SELECT * FROM users WHERE userid = @u", MilleDbStorage.P("u", idUser)).FirstOrDefault()?.ut_ini;

        public void SetUtIni(string idUser, string utIni) =>
            Storage.Execute("UPDATE users SET ut_ini = @v WHERE userid = @u", MilleDbStorage.P("v", utIni), MilleDbStorage.P("u", idUser));
    }
}
