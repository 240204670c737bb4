// 128 PridaLixCom: stores the extra data of a vaccination (site, route, campaign, regional id ...) in
// cart_vaccini_info, one row per patient and vaccination, replaced on each call.
namespace MilleBridge.Adapter
{
    public partial class VaccinoAdapter
    {
        public void SetInformazioniAggiuntiveVaccino(string idPaziente, string idVaccino, string sitoInoculo, string viaDiSomministrazione,
            string campagnaVaccinale, string percorsoVaccinale, string idVaccinazioneRegionale, string motivoVaccinazione,
            string codicePip, string codiceIstatLuogo, string codiceDistrettoLuogo, bool oscurato)
        {
            Storage.Execute("DELETE FROM cart_vaccini_info WHERE codice = @c AND rowid_vaccino = @v",
                MilleDbStorage.P("c", idPaziente), MilleDbStorage.P("v", idVaccino));
            Storage.Execute("INSERT INTO cart_vaccini_info (codice, rowid_vaccino, sito_inoculo, via_somministrazione, campagna_vaccinale, percorso_vaccinale, " +
                "id_vaccinazione_regionale, motivo_vaccinazione, codice_pip, codice_istat_luogo, codice_distretto_luogo, oscurato) " +
                "VALUES (@c, @v, @s, @vs, @cv, @pv, @ir, @mv, @pip, @istat, @distr, @osc)",
                MilleDbStorage.P("c", idPaziente), MilleDbStorage.P("v", idVaccino), MilleDbStorage.P("s", sitoInoculo ?? string.Empty),
                MilleDbStorage.P("vs", viaDiSomministrazione ?? string.Empty), MilleDbStorage.P("cv", campagnaVaccinale ?? string.Empty),
                MilleDbStorage.P("pv", percorsoVaccinale ?? string.Empty), MilleDbStorage.P("ir", idVaccinazioneRegionale ?? string.Empty),
                MilleDbStorage.P("mv", motivoVaccinazione ?? string.Empty), MilleDbStorage.P("pip", codicePip ?? string.Empty),
                MilleDbStorage.P("istat", codiceIstatLuogo ?? string.Empty), MilleDbStorage.P("distr", codiceDistrettoLuogo ?? string.Empty),
                MilleDbStorage.P("osc", oscurato ? "S" : "N"));
        }
    }
}
