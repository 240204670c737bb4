#region Namespaces
using Newtonsoft.Json;
#endregion

namespace Elvetia.Log {

    #region summary
    /// <summary>
    /// A message tagged with the doctor and region it belongs to. Passed to log4net as the message
    /// object, it is written as one JSON record.
    /// </summary>
    #endregion
    public class LoggerObject {

        private readonly string _message;
        private readonly string _codiceFiscaleMedico;
        private readonly string _codiceRegione;

        public LoggerObject(string message, string codiceFiscaleMedico, string codiceRegione) {
            _message = message;
            _codiceFiscaleMedico = codiceFiscaleMedico;
            _codiceRegione = codiceRegione;
        }

        public override string ToString() {
            return JsonConvert.SerializeObject(new {
                CodiceFiscaleMedico = _codiceFiscaleMedico,
                CodiceRegione = _codiceRegione,
                Message = _message
            });
        }
    }
}
