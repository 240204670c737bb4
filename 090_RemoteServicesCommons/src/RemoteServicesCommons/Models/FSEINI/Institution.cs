/*
 * Name and identifier strings for an institution, referenced by Author.
 */
namespace RemoteServicesCommons.Models.FSEINI
{
    public class Institution
    {
        public string Name { get; set; }
        public string Identifier { get; set; }
    }
}
