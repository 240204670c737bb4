using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace ModuleSupport
{
	internal class ModuleInitializer
	{
		private static bool initialized;

		internal static void Initialize()
		{
		}
	}
}

namespace SistemaTS_Esenzione.wsAnnulla
{
	[GeneratedCode("System.Web.Services", "4.8.4084.0")]
	public delegate void CallcancellazioneCertificatoEsenzioneCompletedEventHandler(object sender, CallcancellazioneCertificatoEsenzioneCompletedEventArgs e);
}

namespace SistemaTS_Esenzione.wsElencoCG
{
	[Serializable]
	[GeneratedCode("System.Xml", "4.8.4084.0")]
	[XmlType(Namespace = "http://tipodatielencocertificatiesenzione.xsd.sanita.finanze.it")]
	public enum tipiDocumento
	{
		CI,
		PS,
		PG,
		AD
	}

	[GeneratedCode("System.Web.Services", "4.8.4084.0")]
	public delegate void CallelencoCertificatiEsenzioneCompletedEventHandler(object sender, CallelencoCertificatiEsenzioneCompletedEventArgs e);
}

namespace SistemaTS_Esenzione.wsInserimento
{
	[Serializable]
	[GeneratedCode("System.Xml", "4.8.4084.0")]
	[XmlType(Namespace = "http://tipodatiinserimentocertificatoesenzione.xsd.sanita.finanze.it")]
	public enum tipiDocumento
	{
		CI,
		PS,
		PG,
		AD
	}

	[GeneratedCode("System.Web.Services", "4.8.4084.0")]
	public delegate void CallinserimentoCertificatoEsenzioneCompletedEventHandler(object sender, CallinserimentoCertificatoEsenzioneCompletedEventArgs e);
}

namespace SistemaTS_Esenzione.wsRevoca
{
	[GeneratedCode("System.Web.Services", "4.8.4084.0")]
	public delegate void CallrevocaCertificatoEsenzioneCompletedEventHandler(object sender, CallrevocaCertificatoEsenzioneCompletedEventArgs e);
}
