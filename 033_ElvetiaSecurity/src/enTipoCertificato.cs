namespace Elvetia.Security {
    /// <summary>
    /// Kind of certificate asked for by CertificateManager.GetCertificateWithGui: Autenticazione
    /// filters on DigitalSignature, every other value on NonRepudiation (signing).
    /// </summary>
    public enum enTipoCertificato {
        Firma = 0,
        Autenticazione = 1,
        CFValido = 2
    }
}
