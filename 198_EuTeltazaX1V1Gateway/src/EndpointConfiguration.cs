using System.Security.Cryptography.X509Certificates;

namespace Eu.Teltaza.X1V1Gateway
{
	#region ========================= class EndpointConfiguration =========================
	/// <summary>
	/// Class wrapping the minimum required configuration a X1V1 endpoint
	/// </summary>
	public class EndpointConfiguration
	{
		/// <summary>
		/// Clone does not copy this field, so a certificate set here stays on the target and is
		/// never taken from the source.
		/// </summary>
		public X509Certificate2 ClientCertificate = null;

		public SoapVersion Version;
		public string Url;
		public int SendTimeout;

		#region ___ Constructors ___
		public EndpointConfiguration()
		{
			// Only this constructor applies the 60000 default; the other one uses the caller's
			// timeout as given.
			SendTimeout = 60000;
		}

		public EndpointConfiguration(string SetUrl, SoapVersion Ver, int SendTout)
		{
			Url = SetUrl;
			Version = Ver;
			SendTimeout = SendTout;
		}
		#endregion // Constructors

		/// <summary>
		/// Utilita` per copiare i campi da un altro oggetto
		/// </summary>
		/// <param name="SourceConfig"></param>
		public void Clone(EndpointConfiguration SourceConfig)
		{
			// Copies only Url, Version and SendTimeout; ClientCertificate keeps whatever the
			// target already had.
			Url = SourceConfig.Url;
			Version = SourceConfig.Version;
			SendTimeout = SourceConfig.SendTimeout;
		}
	}
	#endregion
}
