/*
 * Two bool-returning calls keyed by doctor and patient fiscal codes; the second also receives a
 * PrescriptionSummary.
 */
namespace Elvetia.NORVATEC.Contract
{
    public interface IRicettaElettronica
    {
        bool verificaGestioneRicette(string codice_fiscale_medico, string codice_fiscale_paziente);

        bool AllineaRicetteElettroniche(string codice_fiscale_medico, string codice_fiscale_paziente, PrescriptionSummary promemoriaRicetta);
    }
}
