using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Eu.Teltaza.MilleDemat.ePrescriptionService
{
	/// <remarks />
	[GeneratedCode("System.Xml", "4.8.9037.0")]
	[Serializable]
	[XmlType(Namespace="urn:hl7-org:v3")]
	public enum ParticipationType
	{
		/// <remarks />
		ADM,
		/// <remarks />
		ATND,
		/// <remarks />
		AUT,
		/// <remarks />
		AUTHEN,
		/// <remarks />
		BBY,
		/// <remarks />
		BEN,
		/// <remarks />
		CAGNT,
		/// <remarks />
		CALLBCK,
		/// <remarks />
		CON,
		/// <remarks />
		COV,
		/// <remarks />
		CSM,
		/// <remarks />
		CST,
		/// <remarks />
		DEV,
		/// <remarks />
		DIR,
		/// <remarks />
		DIS,
		/// <remarks />
		DIST,
		/// <remarks />
		DON,
		/// <remarks />
		DST,
		/// <remarks />
		ELOC,
		/// <remarks />
		ENT,
		/// <remarks />
		ESC,
		/// <remarks />
		EXPAGNT,
		/// <remarks />
		EXPART,
		/// <remarks />
		EXPTRGT,
		/// <remarks />
		EXSRC,
		/// <remarks />
		GUAR,
		/// <remarks />
		HLD,
		/// <remarks />
		IND,
		/// <remarks />
		INF,
		/// <remarks />
		IRCP,
		/// <remarks />
		LA,
		/// <remarks />
		LOC,
		/// <remarks />
		NOT,
		/// <remarks />
		NRD,
		/// <remarks />
		ORG,
		/// <remarks />
		PART,
		/// <remarks />
		PPRF,
		/// <remarks />
		PRCP,
		/// <remarks />
		PRD,
		/// <remarks />
		PRF,
		/// <remarks />
		RCT,
		/// <remarks />
		RCV,
		/// <remarks />
		RDV,
		/// <remarks />
		REF,
		/// <remarks />
		REFB,
		/// <remarks />
		REFT,
		/// <remarks />
		RESP,
		/// <remarks />
		RML,
		/// <remarks />
		SBJ,
		/// <remarks />
		SPC,
		/// <remarks />
		SPRF,
		/// <remarks />
		TRANS,
		/// <remarks />
		TRC,
		/// <remarks />
		VIA,
		/// <remarks />
		VRF,
		/// <remarks />
		WIT,
	}
}
