using System;

namespace Utility
{
    /// <summary>
    /// Helper class for MilleCertificati.ocx COM object.
    /// The OCX must be registered and available in the environment
    /// where this projet will run.
    /// The class is based on late binding, so there is no direct dependency
    /// from the .Net Framework, but the OCX file must be in working order and registered.
    /// </summary>
    public class MilleCertificati
    {
        /// <summary>
        /// Typed as dynamic so every member is bound at run time through COM. A misspelled member
        /// name still compiles and fails only when the call is made.
        /// </summary>
        private dynamic _comObject;

        public MilleCertificati()
        {
            // Returns null rather than throwing when the ProgID is not registered, which is why
            // the check below is needed.
            Type comType = Type.GetTypeFromProgID("mw_certificati.mw_certificati_class");
            if (comType == null)
                throw new Exception("COM type not found. Make sure the OCX is registered.");

            // Crea l'istanza del COM object
            _comObject = Activator.CreateInstance(comType);
        }

        /// <summary>
        /// Inits the specified sw chiamante.
        /// </summary>
        /// <param name="swChiamante">The sw chiamante.</param>
        /// <param name="idApplicazione">The id applicazione.</param>
        /// <returns></returns>
        public string Init(string swChiamante, string idApplicazione)
        {
            // The method names and argument order passed to _comObject must match the OCX exactly.
            // The dynamic result is converted to string on return, so a non-string result throws
            // at run time.
            return _comObject.init(swChiamante, idApplicazione);
        }

        /// <summary>
        /// Connects the specified user.
        /// </summary>
        /// <param name="user">The user.</param>
        /// <param name="password">The password.</param>
        /// <returns></returns>
        public string Connect(string user, string password)
        {
            return _comObject.connetti(user, password);
        }

        /// <summary>
        /// Disconnects this instance.
        /// </summary>
        /// <returns></returns>
        public string Disconnect()
        {
            return _comObject.disconnetti();
        }

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <returns></returns>
        public string GetVersion()
        {
            return _comObject.get_version();
        }

        /// <summary>
        /// Notifies the event.
        /// </summary>
        /// <param name="nomeEvento">The nome evento.</param>
        /// <param name="datiXml">The dati XML.</param>
        /// <returns></returns>
        public string NotifyEvent(string nomeEvento, string datiXml)
        {
            return _comObject.notifica_eventi(nomeEvento, datiXml);
        }

        /// <summary>
        /// Executes the action.
        /// </summary>
        /// <param name="idAzione">The id azione.</param>
        /// <param name="subIdAzione">The sub id azione.</param>
        /// <returns></returns>
        public string ExecuteAction(string idAzione, string subIdAzione)
        {
            return _comObject.esegui_azione(idAzione, subIdAzione);
        }

        /// <summary>
        /// Makes the certificate.
        /// </summary>
        /// <param name="template">The template.</param>
        /// <param name="paziente">The paziente.</param>
        /// <param name="codCert">The cod cert.</param>
        /// <param name="tipo">The tipo.</param>
        /// <returns></returns>
        public string MakeCertificate(string template, string paziente, string codCert, string tipo)
        {
            return _comObject.fai_certificato(template, paziente, codCert, tipo);
        }

        /// <summary>
        /// Makes the document.
        /// </summary>
        /// <param name="template">The template.</param>
        /// <param name="paziente">The paziente.</param>
        /// <param name="path">The path.</param>
        /// <param name="codCert">The cod cert.</param>
        /// <param name="tipoq">The tipo.</param>
        /// <returns></returns>
        public string MakeDocument(string template, string paziente, string path, string codCert, string tipoq)
        {
            // The argument order differs from MakeCertificate: path comes between paziente and
            // codCert.
            return _comObject.fai_documento(template, paziente, path, codCert, tipoq);
        }

    }
}
