/*
 * Exception the parser throws for unknown options and for missing or dash-prefixed values.
 */
namespace OptionErrors {
    internal class OptionException : System.ApplicationException {
        public OptionException(string message) : base(message) {
            Startup.Bootstrap.Initialize();
        }
    }
}
