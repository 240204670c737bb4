/*
 * Builds an XML document from one user's identity data, a patient total and the string values
 * returned by a results object. The user, results and total are set in the constructor, and only
 * Serialize reads them. Serialize writes the XML declaration and a stylesheet processing
 * instruction, then a root element carrying an xsi namespace declaration. Under the root go three
 * children in fixed order: a header, the extraction date and an IXRIVEX block. That block nests
 * four sections, each tagged with an ID attribute and filled with child elements. Every element is
 * created with the namespace held in spp.
 */
using System;
using System.Xml;
using Eu.Teltaza.MilleCommons.Beans;
using Beans;
using IXRIVEX.Resources;
using log4net;

namespace IXRIVEX.IVAQfunc
{
	/// <summary>
	/// Classe IXRIVEXSerializer
	/// </summary>
	public class IXRIVEXSerializer
	{
		/// <summary>
		/// User whose name, contract type, tax code and regional code fill the header section.
		/// </summary>
		private IUser utenteRilev;
		/// <summary>
		/// Source of every ID attribute and every value in the four sections, read through one
		/// getter per element.
		/// </summary>
		private IXRIVEXResults PubMedResults;
		private int paz_tot;
		/// <summary>
		/// Namespace URI passed to every CreateElement call; it is set once in the constructor and
		/// no shown code changes it.
		/// </summary>
		private string spp;

		/// <summary>
		/// Constructor IXRIVEXSerializer
		/// </summary>
		public IXRIVEXSerializer(IXRIVEXResults res,IUser m,int pazTot)
		{
			utenteRilev=m;
			this.PubMedResults=res;
			this.paz_tot=pazTot;
			spp="";
		}
		public XmlDocument Serialize(DateTime dataEstrazione)
		{
			XmlDocument xmlDoc = new XmlDocument();
			XmlDeclaration xmlDec = xmlDoc.CreateXmlDeclaration("1.0","",string.Empty);
			xmlDoc.AppendChild(xmlDec);

			// Appended before the root element, so the stylesheet instruction sits in the document
			// prolog ahead of the data.
			XmlProcessingInstruction pdsflussoXslt = xmlDoc.CreateProcessingInstruction("xml-stylesheet","type='text/xsl' href='file:///c:/flussoIVAQue.xsl'");
			xmlDoc.AppendChild(pdsflussoXslt);

			XmlElement elRootIXRIVEX = xmlDoc.CreateElement("IXRIVEXRoot",spp);
			// A namespace declaration attribute must use the xmlns prefix bound to this reserved
			// namespace URI, or XmlDocument rejects it.
			XmlAttribute nameSpace = xmlDoc.CreateAttribute("xmlns","xsi","http://www.w3.org/2000/xmlns/");
			nameSpace.Value="http://www.w3.org/2001/XMLSchema-instance";
			elRootIXRIVEX.SetAttributeNode(nameSpace);

			// Children are appended in this order, so the output always lists the header, then the
			// date, then the IXRIVEX block.
			elRootIXRIVEX.AppendChild(SerializzaIntestazione(xmlDoc));
			elRootIXRIVEX.AppendChild(SerializzaDataEstrazione(xmlDoc,dataEstrazione));
			elRootIXRIVEX.AppendChild(SerializzaIxrivex(xmlDoc));
			// The root is attached only after all its children are built, which places it after
			// the declaration and the processing instruction.
			xmlDoc.AppendChild(elRootIXRIVEX);
			return xmlDoc;
		}

		//funzione atta a serializzare l'intestazione del file
		private XmlElement SerializzaIntestazione(XmlDocument xmlDoc)
		{
			XmlElement elIntestazione = xmlDoc.CreateElement("INTESTAZIONE",spp);

			XmlElement elNome= xmlDoc.CreateElement("NOME",spp);
			elNome.InnerText=utenteRilev.Nome;
			elIntestazione.AppendChild(elNome);

			XmlElement elCognome= xmlDoc.CreateElement("COGNOME",spp);
			elCognome.InnerText=utenteRilev.Cognome;
			elIntestazione.AppendChild(elCognome);


			XmlElement elContratto= xmlDoc.CreateElement("CONTR_PROF",spp);
			// Maps the contract type to a one-letter code, for example Dipendente gives "D". Any
			// value not listed leaves CONTR_PROF present but empty.
			switch(utenteRilev.Contratto)
			{
				case TipoContratto.Convenzione: elContratto.InnerText="C";
					break;
				case TipoContratto.Dipendente:elContratto.InnerText="D";
					break;
				case TipoContratto.Contratto_Privato	: elContratto.InnerText="B";
					break;
				case TipoContratto.Contratto_Provvisorio: elContratto.InnerText="A";
					break;
            }
			elIntestazione.AppendChild(elContratto);

			XmlElement elCF= xmlDoc.CreateElement("CF",spp);
			elCF.InnerText=utenteRilev.CodiceFiscale;
			elIntestazione.AppendChild(elCF);

			XmlElement elCodReg= xmlDoc.CreateElement("CODICE_REGIONALE",spp);
			elCodReg.InnerText=utenteRilev.CodiceRegionale;
			elIntestazione.AppendChild(elCodReg);

			XmlElement pazienteTot = xmlDoc.CreateElement("PAZ_TOT",spp);
			// The integer is written with default formatting, so 1234 becomes "1234" without group
			// separators.
			pazienteTot.InnerText=paz_tot.ToString();
			elIntestazione.AppendChild(pazienteTot);

			return elIntestazione;
		}

		//funzione atta a serializzare la data di estrazione
		private XmlElement SerializzaDataEstrazione(XmlDocument xmlDoc, DateTime dataEstrazione)
		{
			XmlElement elDataEstrazione= xmlDoc.CreateElement("DATA_ESTRAZIONE",spp);
			// Eight digits (year, month, day) with no separators, taken from the current culture's
			// calendar.
			elDataEstrazione.InnerText=dataEstrazione.ToString("yyyyMMdd");

			return elDataEstrazione;
		}

		//funzione atta a serializzare il blocco ixrivex
		private XmlElement SerializzaIxrivex(XmlDocument xmlDoc)
		{
			XmlElement elIxrivex = xmlDoc.CreateElement("IXRIVEX",spp);
            // Each nested section carries its own ID attribute, read from a dedicated getter on
            // the results object.
            elIxrivex.SetAttribute("ID", PubMedResults.GetIxrivex());
            
            elIxrivex.AppendChild(SerializzaIdrug(xmlDoc));
			elIxrivex.AppendChild(SerializzaIrisk(xmlDoc));
			elIxrivex.AppendChild(SerializzaIhasRiskFactor(xmlDoc));
			elIxrivex.AppendChild(SerializzaIpdta(xmlDoc));
			return elIxrivex;
		}

		//funzione atta a serializzare la sezione idrug
		private XmlElement SerializzaIdrug(XmlDocument xmlDoc)
		{
			XmlElement elIdrug=xmlDoc.CreateElement("IDRUG",spp);
			// Writes six child elements in this order: PESO, FUMO, H, PRESS, ALCOL, RCV.
			elIdrug.SetAttribute("ID", PubMedResults.GetIgen());

			XmlElement elPeso=xmlDoc.CreateElement("PESO",spp);
            elPeso.InnerText = PubMedResults.GetPeso();
            elIdrug.AppendChild(elPeso);

			XmlElement elFumo = xmlDoc.CreateElement("FUMO",spp);
			elFumo.InnerText=PubMedResults.GetFumo();
			elIdrug.AppendChild(elFumo);

			XmlElement elH=xmlDoc.CreateElement("H",spp);
			elH.InnerText=PubMedResults.GetH();
			elIdrug.AppendChild(elH);

			XmlElement elPress=xmlDoc.CreateElement("PRESS",spp);
			elPress.InnerText=PubMedResults.GetPress();
			elIdrug.AppendChild(elPress);

			XmlElement elAlcol=xmlDoc.CreateElement("ALCOL",spp);
			elAlcol.InnerText=PubMedResults.GetAlcol();
			elIdrug.AppendChild(elAlcol);

			XmlElement elRcv=xmlDoc.CreateElement("RCV",spp);
			elRcv.InnerText=PubMedResults.GetRcv();
			elIdrug.AppendChild(elRcv);

			return elIdrug;
		}

		//funzione atta a serializzare la sezione irisk
		private XmlElement SerializzaIrisk(XmlDocument xmlDoc)
		{
			XmlElement elIriks= xmlDoc.CreateElement("IRISK",spp);
            elIriks.SetAttribute("ID", PubMedResults.GetIprob());

			// The elements are written in the order REG_TERAP, REG_ACC, REG_PROB; the local
			// variable names do not match the tags they create.
			XmlElement elRegAcc=xmlDoc.CreateElement("REG_TERAP",spp);
			elRegAcc.InnerText=PubMedResults.GetRegTerap();
			elIriks.AppendChild(elRegAcc);

			XmlElement elCompDiab= xmlDoc.CreateElement("REG_ACC",spp);
			elCompDiab.InnerText=PubMedResults.GetRegAcc();
			elIriks.AppendChild(elCompDiab);

			XmlElement elRegprob = xmlDoc.CreateElement("REG_PROB",spp);
			elRegprob.InnerText=PubMedResults.GetRegProb();
			elIriks.AppendChild(elRegprob);

			return elIriks;
		}
                                             
		//funzione atta a serializzare la sezione ihasRiskFactor
		private XmlElement SerializzaIhasRiskFactor(XmlDocument xmlDoc)
		{
			XmlElement elIhasRF= xmlDoc.CreateElement("IHAS_RISK_FACTOR",spp);
            elIhasRF.SetAttribute("ID", PubMedResults.GetIprev());

            XmlElement elCompDiab= xmlDoc.CreateElement("COMP_DIAB",spp);
			elCompDiab.InnerText=PubMedResults.GetCompDiab();
			elIhasRF.AppendChild(elCompDiab);

			XmlElement elCompBPCO= xmlDoc.CreateElement("COMP_BPCO",spp);
			// COMP_BPCO takes its text from GetCompBpco40, not from a getter named after the tag.
			elCompBPCO.InnerText=PubMedResults.GetCompBpco40();
			elIhasRF.AppendChild(elCompBPCO);

			XmlElement elCompIPER = xmlDoc.CreateElement("COMP_IPER",spp);
			elCompIPER.InnerText=PubMedResults.GetCompIper();
			elIhasRF.AppendChild(elCompIPER);

			XmlElement elCompSCO = xmlDoc.CreateElement("COMP_SCO",spp);
			elCompSCO.InnerText=PubMedResults.GetCompSco();
			elIhasRF.AppendChild(elCompSCO);

			XmlElement elComponkOnco= xmlDoc.CreateElement("COMP_ONCO",spp);
			elComponkOnco.InnerText=PubMedResults.GetCompOnco();
			elIhasRF.AppendChild(elComponkOnco);
			return elIhasRF;
		}

		//funzione atta a serializzare la sezione pdta
		private XmlElement SerializzaIpdta(XmlDocument xmlDoc)
		{
			// Mirrors the risk-factor section, with one PDTA element for each of DIAB, BPCO, IPER
			// and SCO, written in that order.
			XmlElement elIpdta= xmlDoc.CreateElement("IPDTA",spp);
            elIpdta.SetAttribute("ID", PubMedResults.GetIpdta());

            XmlElement elPDTAdiab= xmlDoc.CreateElement("PDTA_DIAB",spp);
			elPDTAdiab.InnerText=PubMedResults.GetPdtaDiab();
			elIpdta.AppendChild(elPDTAdiab);

			XmlElement elPDTAbpco = xmlDoc.CreateElement("PDTA_BPCO",spp);
			elPDTAbpco.InnerText=PubMedResults.GetPdtaBpco();
			elIpdta.AppendChild(elPDTAbpco);

			XmlElement elPDTAiper = xmlDoc.CreateElement("PDTA_IPER",spp);
			elPDTAiper.InnerText=PubMedResults.GetPdtaIper();
			elIpdta.AppendChild(elPDTAiper);

			XmlElement elPDTAsco = xmlDoc.CreateElement("PDTA_SCO",spp);
			elPDTAsco.InnerText=PubMedResults.GetPdtaSco();
			elIpdta.AppendChild(elPDTAsco);

			return elIpdta;
		}
	}
}
