using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Eu.Teltaza.MilleDemat.ePrescriptionService
{
	/// <remarks />
	[GeneratedCode("System.Xml", "4.8.9037.0")]
	[Serializable]
	[XmlType(Namespace="urn:hl7-org:v3", IncludeInSchema=false)]
	public enum ItemsChoiceType5 {
		/// <remarks />
		center,
		/// <remarks />
		high,
		/// <remarks />
		low,
		/// <remarks />
		width,
	}
}
