using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Eu.Teltaza.MilleDemat.ePrescriptionService
{
	/// <remarks />
	[GeneratedCode("System.Xml", "4.8.9037.0")]
	[Serializable]
	[XmlType(Namespace="urn:hl7-org:v3")]
	public enum AddressPartType
	{
		/// <remarks />
		ADL,
		/// <remarks />
		BNN,
		/// <remarks />
		BNR,
		/// <remarks />
		BNS,
		/// <remarks />
		CAR,
		/// <remarks />
		CEN,
		/// <remarks />
		CNT,
		/// <remarks />
		CPA,
		/// <remarks />
		CTY,
		/// <remarks />
		DAL,
		/// <remarks />
		DEL,
		/// <remarks />
		DINST,
		/// <remarks />
		DINSTA,
		/// <remarks />
		DINSTQ,
		/// <remarks />
		DIR,
		/// <remarks />
		DMOD,
		/// <remarks />
		DMODID,
		/// <remarks />
		INT,
		/// <remarks />
		POB,
		/// <remarks />
		PRE,
		/// <remarks />
		SAL,
		/// <remarks />
		STA,
		/// <remarks />
		STB,
		/// <remarks />
		STR,
		/// <remarks />
		STTYP,
		/// <remarks />
		UNID,
		/// <remarks />
		UNIT,
		/// <remarks />
		ZIP,
	}
}
