/*
 * Serializable pair of public URI and WSID strings, both set by the constructor.
 */
using System;
using DK = It.Eim.Logging;
using System.Security;

namespace Eu.Teltaza.X1V1Gateway
{
	[Serializable]
	public class X1V1GatewayClaim
	{
		public string URI;
		public string WSID;

		public X1V1GatewayClaim(string Uri, string Wsid)
		{
			URI = Uri;
			WSID = Wsid;
		}
	}
}
