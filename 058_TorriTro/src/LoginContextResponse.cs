/*
 * Wraps a single url string property, which is null until assigned.
 */
namespace TorriTro
{
    public class LoginContextResponse
    {
        public string url { get; set; }
    }
}
