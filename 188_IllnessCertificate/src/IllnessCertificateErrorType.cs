namespace IllnessCertificate
{
    // IllnessCertificateErrorType as it stands in IllnessCertificateError.cs, which is left out of the build (its
    // message classes and exception repeat IllCert_Datatype.cs and IllnessCertificateException.cs).
	public enum IllnessCertificateErrorType {
		/// <summary>
		/// Error categories carried by IllnessCertificateException; the name is also used as its
		/// Title.
		/// </summary>
		InvalidParameters,
		InvalidCertificate,
		InvalidCertificatePassword,
		ServerUnreachable,
		InvalidCertificatePresent,
        NoCertificatePresent,
        Unauthorized , 
        PasswordExpired, 
        RejectedByPolicy, 
        UserDisabled, 
        CertificateWarning,
        // 199 (MilleACN): Validation is its "no error" start value, Missing a warning, the rest lock or reject
        Validation,
        Undefined,
        PinMissing,
        InvalidPin,
        Missing,
        CredenzialiNonValide,
        CertKoInternalKO,
        CertKoExternalKO
    }
}
