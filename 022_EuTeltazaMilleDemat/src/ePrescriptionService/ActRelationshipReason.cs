using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Eu.Teltaza.MilleDemat.ePrescriptionService
{
	/// <remarks />
	[GeneratedCode("System.Xml", "4.8.9037.0")]
	[Serializable]
	[XmlType(Namespace="urn:hl7-org:v3")]
	public enum ActRelationshipReason
	{
		/// <remarks />
		BLOCK,
		/// <remarks />
		CURE,
		/// <remarks />
		[XmlEnum("CURE.ADJ")]
		CUREADJ,
		/// <remarks />
		DIAG,
		/// <remarks />
		MITGT,
		/// <remarks />
		[XmlEnum("MTGT.ADJ")]
		MTGTADJ,
		/// <remarks />
		RCVY,
		/// <remarks />
		RSON,
		/// <remarks />
		SYMP,
	}
}
