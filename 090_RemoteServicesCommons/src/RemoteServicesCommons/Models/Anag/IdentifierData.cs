/*
 * Pairs an Mpi string with a fiscal code; either may be null.
 */
namespace RemoteServicesCommons.Models.Anag
{
    public class IdentifierData
    {
        public string Mpi { get; set; }
        public string FiscalCode { get; set; }
    }
}
