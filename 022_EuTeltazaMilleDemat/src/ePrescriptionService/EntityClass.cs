using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Eu.Teltaza.MilleDemat.ePrescriptionService
{
	/// <remarks />
	[GeneratedCode("System.Xml", "4.8.9037.0")]
	[Serializable]
	[XmlType(Namespace="urn:hl7-org:v3")]
	public enum EntityClass
	{
		/// <remarks />
		ANM,
		/// <remarks />
		CER,
		/// <remarks />
		CHEM,
		/// <remarks />
		CITY,
		/// <remarks />
		CONT,
		/// <remarks />
		COUNTRY,
		/// <remarks />
		COUNTY,
		/// <remarks />
		DEV,
		/// <remarks />
		ENT,
		/// <remarks />
		FOOD,
		/// <remarks />
		HCE,
		/// <remarks />
		HOLD,
		/// <remarks />
		LIV,
		/// <remarks />
		MAT,
		/// <remarks />
		MIC,
		/// <remarks />
		MMAT,
		/// <remarks />
		MODDV,
		/// <remarks />
		NAT,
		/// <remarks />
		NLIV,
		/// <remarks />
		ORG,
		/// <remarks />
		PLC,
		/// <remarks />
		PLNT,
		/// <remarks />
		PROVINCE,
		/// <remarks />
		PSN,
		/// <remarks />
		PUB,
		/// <remarks />
		RGRP,
		/// <remarks />
		STATE,
	}
}
