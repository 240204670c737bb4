namespace FSEINI.Access.Requests
{
    /// <summary>
    /// Mille Access 1.0.5 - Contiene informazioni atti alla richiesta dello stato del paziente rispetto alla possibilità di consultazione parziale o totale
    /// </summary>
    public class FseStatusRequestData : BaseRequestData
    {
    }
}
