using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Eu.Teltaza.MilleDemat.ePrescriptionService
{
	/// <remarks />
	[GeneratedCode("System.Xml", "4.8.9037.0")]
	[Serializable]
	[XmlType(Namespace="urn:hl7-org:v3")]
	public enum RoleClass
	{
		/// <remarks />
		ACCESS,
		/// <remarks />
		ACTI,
		/// <remarks />
		ACTIB,
		/// <remarks />
		ACTIM,
		/// <remarks />
		ACTIR,
		/// <remarks />
		ACTM,
		/// <remarks />
		ADMM,
		/// <remarks />
		ADTV,
		/// <remarks />
		AFFL,
		/// <remarks />
		AGNT,
		/// <remarks />
		ALQT,
		/// <remarks />
		ASSIGNED,
		/// <remarks />
		BASE,
		/// <remarks />
		BIRTHPL,
		/// <remarks />
		CAREGIVER,
		/// <remarks />
		CASEBJ,
		/// <remarks />
		CIT,
		/// <remarks />
		CLAIM,
		/// <remarks />
		COLR,
		/// <remarks />
		COMPAR,
		/// <remarks />
		CON,
		/// <remarks />
		CONT,
		/// <remarks />
		COVPTY,
		/// <remarks />
		CRINV,
		/// <remarks />
		CRSPNSR,
		/// <remarks />
		DEATHPLC,
		/// <remarks />
		DEPEN,
		/// <remarks />
		DSDLOC,
		/// <remarks />
		DST,
		/// <remarks />
		ECON,
		/// <remarks />
		EMP,
		/// <remarks />
		EQUIV,
		/// <remarks />
		EXPAGTCAR,
		/// <remarks />
		EXPR,
		/// <remarks />
		EXPVECTOR,
		/// <remarks />
		FLVR,
		/// <remarks />
		FOMITE,
		/// <remarks />
		GEN,
		/// <remarks />
		GRIC,
		/// <remarks />
		GUAR,
		/// <remarks />
		GUARD,
		/// <remarks />
		HLD,
		/// <remarks />
		HLTHCHRT,
		/// <remarks />
		IACT,
		/// <remarks />
		IDENT,
		/// <remarks />
		INDIV,
		/// <remarks />
		INGR,
		/// <remarks />
		INST,
		/// <remarks />
		INVSBJ,
		/// <remarks />
		ISDLOC,
		/// <remarks />
		ISLT,
		/// <remarks />
		LIC,
		/// <remarks />
		LOCE,
		/// <remarks />
		MANU,
		/// <remarks />
		MBR,
		/// <remarks />
		MIL,
		/// <remarks />
		MNT,
		/// <remarks />
		NAMED,
		/// <remarks />
		NOK,
		/// <remarks />
		NOT,
		/// <remarks />
		OWN,
		/// <remarks />
		PART,
		/// <remarks />
		PAT,
		/// <remarks />
		PAYEE,
		/// <remarks />
		PAYOR,
		/// <remarks />
		POLHOLD,
		/// <remarks />
		PROG,
		/// <remarks />
		PROV,
		/// <remarks />
		PRS,
		/// <remarks />
		PRSV,
		/// <remarks />
		QUAL,
		/// <remarks />
		RESBJ,
		/// <remarks />
		RET,
		/// <remarks />
		RGPR,
		/// <remarks />
		ROL,
		/// <remarks />
		SAME,
		/// <remarks />
		SDLOC,
		/// <remarks />
		SGNOFF,
		/// <remarks />
		SPEC,
		/// <remarks />
		SPNSR,
		/// <remarks />
		STBL,
		/// <remarks />
		STD,
		/// <remarks />
		STOR,
		/// <remarks />
		SUBS,
		/// <remarks />
		SUBSCR,
		/// <remarks />
		SUBY,
		/// <remarks />
		TERR,
		/// <remarks />
		THER,
		/// <remarks />
		UNDWRT,
		/// <remarks />
		USED,
		/// <remarks />
		WRTE,
	}
}
