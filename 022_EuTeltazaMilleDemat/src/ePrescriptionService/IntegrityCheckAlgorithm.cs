using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Eu.Teltaza.MilleDemat.ePrescriptionService
{
	/// <remarks />
	[GeneratedCode("System.Xml", "4.8.9037.0")]
	[Serializable]
	[XmlType(Namespace="urn:hl7-org:v3")]
	public enum IntegrityCheckAlgorithm
	{
		/// <remarks />
		[XmlEnum("SHA-1")]
		SHA1,
		/// <remarks />
		[XmlEnum("SHA-256")]
		SHA256,
	}
}
