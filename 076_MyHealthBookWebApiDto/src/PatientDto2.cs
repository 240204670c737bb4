namespace MyHealthBook.Web.Api.Dto
{
    /// <summary>
    /// Patient record returned after a lookup or creation.
    /// </summary>
    public class PatientDto2 : PatientDto
    {
        /// <summary>
        /// Se questo dato è valorizzato, il paziente è stato aggiunto all'anagrafica,
        /// altrimenti era già presente.
        /// </summary>
        public bool UtenteCreato { get; set; }
    }
}
