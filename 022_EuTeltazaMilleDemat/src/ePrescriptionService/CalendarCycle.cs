using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Eu.Teltaza.MilleDemat.ePrescriptionService
{
	/// <remarks />
	[GeneratedCode("System.Xml", "4.8.9037.0")]
	[Serializable]
	[XmlType(Namespace="urn:hl7-org:v3")]
	public enum CalendarCycle
	{
		/// <remarks />
		CD,
		/// <remarks />
		CH,
		/// <remarks />
		CM,
		/// <remarks />
		CN,
		/// <remarks />
		CS,
		/// <remarks />
		CW,
		/// <remarks />
		CY,
		/// <remarks />
		D,
		/// <remarks />
		DM,
		/// <remarks />
		DW,
		/// <remarks />
		DY,
		/// <remarks />
		H,
		/// <remarks />
		HD,
		/// <remarks />
		J,
		/// <remarks />
		M,
		/// <remarks />
		MY,
		/// <remarks />
		N,
		/// <remarks />
		NH,
		/// <remarks />
		S,
		/// <remarks />
		SN,
		/// <remarks />
		W,
		/// <remarks />
		WY,
		/// <remarks />
		Y,
	}
}
