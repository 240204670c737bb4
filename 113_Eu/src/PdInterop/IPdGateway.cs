/*
 * Defines a COM-visible gateway contract with initialization from a certificate path, start and
 * stop, error and configuration queries, and message sending.
 */
using System.Runtime.InteropServices;

namespace PdInterop
{
	/// <summary>
	/// Dual lets COM clients bind through the vtable or late through IDispatch.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	internal interface IPdGateway
	{
		string GetLastError();

		string PD_GetLastError();

		bool PD_Init(string CertificatiPath);

		bool PD_Start();

		void PD_Stop();

		string PD_GetVersionePorta();

		int PD_GetDemaConfig();

		string PD_GetCodiceSOLE(string iPersonalId);

		/// <summary>
		/// Takes a password where PD_SendMessageS takes an OTP code; both also return two integer
		/// codes through out parameters.
		/// </summary>
		string PD_SendMessageA(out int iOtpCodeType, out int oResultOption, string iPersonalId, string iPassword, string cert, string namespaceXML, string SHA256Hash);

		string PD_SendMessageS(out int iOtpCodeType, out int oResultOption, string iPersonalId, string iOtpCode, string cert, string namespaceXML, string SHA256Hash);

		string PD_GetWebServiceUrl(string siteCode, string functionCode);

		string PD_GetWebServiceCertificatePEM(string lspCode, string siteCode, string functionCode);
	}
}
