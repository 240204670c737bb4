/*
 * Shared string constants naming an interface, a transitory value, the SFTP and SMTP transfer
 * channels and a fixed identifier.
 */
namespace GestoreInvioXDE
{
    public class Costanti
    {
        public const string INTERFACCIA = "INTERFACCIA";
        public const string TRANSITORIO = "TRANSITORIO_DORDENEX";
        public const string SFTP = "SFTP";
        public const string SMTP = "SMTP";
        public const string IDTHALES = "10";
    }
}
