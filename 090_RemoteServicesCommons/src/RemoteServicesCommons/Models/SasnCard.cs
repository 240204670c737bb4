/*
 * Card number and society code, both plain strings.
 */
namespace RemoteServicesCommons.Models
{
    public class SasnCard
    {
        public string CardNumber { get; set; }
        public string SocietyCode { get; set; }
    }
}
