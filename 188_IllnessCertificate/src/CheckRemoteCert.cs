/*
 * Installs a process-wide TLS server-certificate check that accepts only certificates without
 * policy errors and prints the rejected ones to the console.
 */
namespace IllnessCertificate
{
	using System;
	using System.Security.Cryptography.X509Certificates;
	using System.Net;
	using System.Net.Security;

	public class CheckRemoteCert
	{
		public CheckRemoteCert()
		{
			ServicePointManager.ServerCertificateValidationCallback = new
				RemoteCertificateValidationCallback(RemoteCertificateValidationCallback);
		}

		public static bool RemoteCertificateValidationCallback(object sender,
			X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
		{
			// Any policy error rejects the certificate after its subject, serial number and error
			// flags are printed.
			if (errors != SslPolicyErrors.None)
			{
				Console.WriteLine("X509Certificate[{0}] n. {1} Policy Error: {2}",
					certificate.Subject,
					certificate.GetSerialNumberString(),
					errors.ToString());
				return false;
			}
			else
				return true;
		}
	}
}
