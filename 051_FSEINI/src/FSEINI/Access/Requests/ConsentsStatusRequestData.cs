namespace FSEINI.Access.Requests
{
    /// <summary>
    /// Mille Access 1.0.4 - Contiene informazioni di richiesta atti a produrre informazioni sui consensi all'utilizzo per il paziente specificato
    /// </summary>
    public class ConsentsStatusRequestData : BaseRequestData
    {
    }
}
