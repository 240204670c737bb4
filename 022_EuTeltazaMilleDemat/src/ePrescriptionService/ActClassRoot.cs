using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace Eu.Teltaza.MilleDemat.ePrescriptionService
{
	/// <remarks />
	[GeneratedCode("System.Xml", "4.8.9037.0")]
	[Serializable]
	[XmlType(Namespace="urn:hl7-org:v3")]
	public enum ActClassRoot
	{
		/// <remarks />
		ACCM,
		/// <remarks />
		ACCT,
		/// <remarks />
		ACSN,
		/// <remarks />
		ACT,
		/// <remarks />
		ACTN,
		/// <remarks />
		ADJUD,
		/// <remarks />
		AEXPOS,
		/// <remarks />
		ALRT,
		/// <remarks />
		BATTERY,
		/// <remarks />
		CACT,
		/// <remarks />
		CASE,
		/// <remarks />
		CATEGORY,
		/// <remarks />
		CDALVLONE,
		/// <remarks />
		CLNTRL,
		/// <remarks />
		CLUSTER,
		/// <remarks />
		CNOD,
		/// <remarks />
		CNTRCT,
		/// <remarks />
		COMPOSITION,
		/// <remarks />
		COND,
		/// <remarks />
		CONS,
		/// <remarks />
		CONTAINER,
		/// <remarks />
		CONTREG,
		/// <remarks />
		COV,
		/// <remarks />
		CTTEVENT,
		/// <remarks />
		DETPOL,
		/// <remarks />
		DGIMG,
		/// <remarks />
		DIET,
		/// <remarks />
		DISPACT,
		/// <remarks />
		DOC,
		/// <remarks />
		DOCBODY,
		/// <remarks />
		DOCCLIN,
		/// <remarks />
		DOCSECT,
		/// <remarks />
		EHR,
		/// <remarks />
		ENC,
		/// <remarks />
		EXP,
		/// <remarks />
		EXPOS,
		/// <remarks />
		EXTRACT,
		/// <remarks />
		FCNTRCT,
		/// <remarks />
		FOLDER,
		/// <remarks />
		GEN,
		/// <remarks />
		GROUPER,
		/// <remarks />
		INC,
		/// <remarks />
		INFO,
		/// <remarks />
		INFRM,
		/// <remarks />
		INVE,
		/// <remarks />
		INVSTG,
		/// <remarks />
		JURISPOL,
		/// <remarks />
		LIST,
		/// <remarks />
		LLD,
		/// <remarks />
		LOC,
		/// <remarks />
		MPROT,
		/// <remarks />
		OBS,
		/// <remarks />
		OBSCOR,
		/// <remarks />
		OBSSER,
		/// <remarks />
		ORGPOL,
		/// <remarks />
		OUTB,
		/// <remarks />
		PCPR,
		/// <remarks />
		PHN,
		/// <remarks />
		POL,
		/// <remarks />
		POLICY,
		/// <remarks />
		POS,
		/// <remarks />
		POSACC,
		/// <remarks />
		POSCOORD,
		/// <remarks />
		PRN,
		/// <remarks />
		PROC,
		/// <remarks />
		REG,
		/// <remarks />
		REV,
		/// <remarks />
		RLD,
		/// <remarks />
		ROIBND,
		/// <remarks />
		ROIOVL,
		/// <remarks />
		RTRD,
		/// <remarks />
		SBADM,
		/// <remarks />
		SCOPOL,
		/// <remarks />
		SEQ,
		/// <remarks />
		SEQVAR,
		/// <remarks />
		SFWL,
		/// <remarks />
		SIT,
		/// <remarks />
		SPCOBS,
		/// <remarks />
		SPCTRT,
		/// <remarks />
		SPECCOLLECT,
		/// <remarks />
		SPLY,
		/// <remarks />
		STC,
		/// <remarks />
		STDPOL,
		/// <remarks />
		STN,
		/// <remarks />
		STORE,
		/// <remarks />
		SUBST,
		/// <remarks />
		SUP,
		/// <remarks />
		TEXPOS,
		/// <remarks />
		TOPIC,
		/// <remarks />
		TRD,
		/// <remarks />
		TRFR,
		/// <remarks />
		TRNS,
		/// <remarks />
		VERIF,
		/// <remarks />
		XACT,
	}
}
