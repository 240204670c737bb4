/*
 * Reads a SOAP notification held in an XmlDocument into a DalbenoNotification that carries one
 * NotificationDocument. parse registers fixed namespace prefixes and picks one of two message
 * variants by looking for a marker element. It then sets the shared fields NamspaceVersion,
 * CorporateNamepaceUri and BodyHeaderPath, which the private readers splice into their XPath
 * queries, so those readers work only after parse has set them. A missing element throws inside
 * parse; the message goes to the console and the notification comes back without a document.
 */
using System;

using System.Xml;

namespace Eu.Teltaza.BrisaRex
{										   
	internal class DalbenoMailMessageParser
	{
		private XmlDocument mxdoc;											
		private XmlNamespaceManager mXmlMgr;				  
		/// <summary>
		/// Set again on each parse call and read by every XPath builder below; the prefix in
		/// NamspaceVersion is bound to CorporateNamepaceUri once the variant is known.
		/// </summary>
		private string NamspaceVersion = string.Empty;
		private string CorporateNamepaceUri = string.Empty;
		private string BodyHeaderPath = string.Empty;
		/// <summary>
		/// Always returns a notification; its document is added only if every read below succeeds.
		/// </summary>
		public DalbenoNotification parse(XmlDocument _xdoc)
		{
			DalbenoNotification oNotification = new DalbenoNotification();
			
			try
			{			   
				mxdoc = _xdoc;				

				mXmlMgr = new XmlNamespaceManager(mxdoc.NameTable);
				mXmlMgr.AddNamespace("soapenv","http://schemas.xmlsoap.org/soap/envelope/");
				mXmlMgr.AddNamespace("work","http://www.iro.engineering.com/iro/v3.0/enterprisemanage/gestionecorrelazione/estsvc/identity/dalbeno-workflow.wsdl");
				mXmlMgr.AddNamespace("epis","http://www.iro.engineering.com/iro/v3.0/ObjectLibrary/PLUGIN/MESSAGE_DATA/V3.0");
				mXmlMgr.AddNamespace("dalbeno","http://www.iro.engineering.com/iro/v3.0/Eventi/Dalbeno/V3.0");
				mXmlMgr.AddNamespace("sisac","http://www.iro.engineering.com/iro/v3.0/ObjectLibrary/PLUGIN/SISAC/META_DATA/V4.0"); 
	
				
				// An idCentro element selects the lab variant, where "lab" prefixes both
				// documentEntry and its children. An idRegioneCentroNativo element selects the
				// epis variant, whose children use the sisac prefix. A message with neither is
				// rejected.
				if (mxdoc.SelectSingleNode("//dalbeno:idCentro", mXmlMgr) != null) 
				{
					NamspaceVersion = "lab";	
					CorporateNamepaceUri = "http://www.iro.engineering.com/iro/v3.0/IRO/MEDIATORE/IROGW/LABORATORIO/V3.0";	
					BodyHeaderPath = "lab";

				}	
				else if (mxdoc.SelectSingleNode("//dalbeno:idRegioneCentroNativo", mXmlMgr) != null) 
				{
					NamspaceVersion = "epis";	
					CorporateNamepaceUri = "http://www.iro.engineering.com/iro/v3.0/ObjectLibrary/PLUGIN/MESSAGE_DATA/V3.0";	
					BodyHeaderPath = "sisac";
				}	
				else
				{					
					throw new Exception("DalbenoMailMessageParser> Errore in struttura messaggio");
				}
				// The variant prefix must be bound before any reader runs, or SelectSingleNode
				// fails on an undefined prefix.
				mXmlMgr.AddNamespace(NamspaceVersion,CorporateNamepaceUri); 

				
				// These steps use unprefixed dalbeno elements, so they match only elements in no
				// namespace; a missing node gives a null reference that the catch reports.
				string insieldDocUniueId=mxdoc.SelectSingleNode("//soapenv:Body/work:notificaMessaggio/dalbeno/codiceMessaggio", mXmlMgr).InnerText.Trim(); 
				string insieldTopic=mxdoc.SelectSingleNode("//soapenv:Body/work:notificaMessaggio/dalbeno/tipoMessaggio", mXmlMgr).InnerText.Trim(); 
				string creationTime=scriviTag("creationTime");
				string repositoryUniqueId=scriviTag("repositoryUniqueId");
				
				string documentUniqueId=readDocEntryAttribute("documentUniqueId");
				string patientId=readDocEntryAttribute("patientId");
				string authorPerson=readDocEntrySlot("author", "authorPerson");
				string authorInstitution=readDocEntrySlot("author", "authorInstitution");
				// The value is discarded, but a missing submissionTime slot still throws and stops
				// the parse.
				readDocEntrySlot("author", "submissionTime");
			
	 
				string nodeRepresentation=readDocEntryXPath("codingScheme","nodeRepresentation"); 
				
				DalbenoNotification.NotificationDocument oDoc=new DalbenoNotification.NotificationDocument();
				oDoc.topic= insieldTopic;
				oDoc.creationTime= creationTime;
				oDoc.authorPerson =authorPerson ;
				oDoc.authorInstitution =authorInstitution  ;
				oDoc.nodeRepresentation =nodeRepresentation ;
				oDoc.repositoryUniqueId =repositoryUniqueId  ;
				oDoc.documentUniqueId = documentUniqueId ;
				oDoc.patientId=patientId;
				oNotification.DocumentList.Add(oDoc);
				
			}
			catch (Exception exc)
			{
				System.Console.WriteLine(exc.Message);
			}
			return oNotification;
		}


		private string scriviTag( String flag)
		{
		
			// In the epis variant with flag "creationTime" this builds
			// //epis:documentEntry/sisac:slot[@name='creationTime']/dalbeno:values/dalbeno:value;
			// only the first match is used.
			string  xpathQuery="//" + NamspaceVersion + ":" + "documentEntry" + "/" + BodyHeaderPath + ":" + "slot[@name='" + flag + "']/"+ "dalbeno" + ":"+"values"+ "/"+ "dalbeno" + ":"+"value";

			XmlNode xNode = mxdoc.SelectSingleNode(xpathQuery, mXmlMgr);

			// Any absent field throws, so one missing tag aborts the whole notification.
			if (xNode == null) 
			{
				throw new Exception("nota trovata: " + flag);
			}
			return (xNode.InnerText.Trim());

			
		}

		private string readDocEntryAttribute(string argument)
		{
		string  xpathQuery="//" + NamspaceVersion + ":" + "documentEntry" + "/" + BodyHeaderPath + ":" + "externalIdentifier[@name='" + argument + "']";

			XmlNode xNode = mxdoc.SelectSingleNode(xpathQuery, mXmlMgr);

			if (xNode == null) 
			{
				throw new Exception("nota trovata: " + argument);
			}
			// If the matching node has no code attribute, the indexer yields null and reading
			// InnerText throws.
			return (xNode.Attributes[""+"code"].InnerText.Trim());
		}

		/// <summary>
		/// Finds the named classification first, then its dalbeno:slot child, and returns all of
		/// the slot's text trimmed.
		/// </summary>
		private string readDocEntrySlot(string entry, string flag)
		{
			string xpathQuery="//" + NamspaceVersion + ":" + "documentEntry" + "/" + BodyHeaderPath + ":" + "classification[@name='" + entry + "']";
			XmlNode xNode = mxdoc.SelectSingleNode(xpathQuery, mXmlMgr);


			if (xNode == null)
			{
				throw new Exception("nota trovata: " + entry);
			}

			// This relative path searches only the children of the classification found above.
			XmlNode xSlot = xNode.SelectSingleNode("dalbeno" + ":" + "slot[@name='" + flag + "']", mXmlMgr);

			if (xSlot == null)
			{
				throw new Exception("nota trovata: " + flag);
			}
		
			return (xSlot.InnerText.Trim());
		}
	

		private string readDocEntryXPath(string argument, string argumentAttribute)
		{ 
			string xpathQuery="//" + NamspaceVersion + ":" + "documentEntry" + "/" + BodyHeaderPath + ":" + "classification[@name='" + argument + "']";
			// Unlike the other readers, this one has no null check: a missing classification or
			// attribute throws NullReferenceException, which parse catches.
			return mxdoc.SelectSingleNode(xpathQuery, mXmlMgr).Attributes[""+argumentAttribute].InnerText.Trim();
			
		}
	}
}
