namespace Eu.Teltaza.MilleDemat
{
    /// <summary>The addresses of the national services, that a region with its own services of the same form replaces (EVRALIA, 129).</summary>
    public partial class DEMAT_MELSARIX
    {
        protected virtual string GetUrlInvioDemat() => string.IsNullOrEmpty(readOnlyMetadata.OPZIONE_MELSARIX_urltest_invio_demat) ? ProdInvioUrl : readOnlyMetadata.OPZIONE_MELSARIX_urltest_invio_demat;
        protected virtual string GetUrlAnnullaDemat() => string.IsNullOrEmpty(readOnlyMetadata.OPZIONE_MELSARIX_urltest_annulla_demat) ? ProdAnnullaUrl : readOnlyMetadata.OPZIONE_MELSARIX_urltest_annulla_demat;
    }
}
