using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Eu.Teltaza.MilleDemat.ePrescriptionService
{
	/// <remarks />
	[GeneratedCode("System.Xml", "4.8.9037.0")]
	[Serializable]
	[XmlType(Namespace="urn:hl7-org:v3")]
	public enum ActClassConsent
	{
		/// <remarks />
		CONS,
	}
}
