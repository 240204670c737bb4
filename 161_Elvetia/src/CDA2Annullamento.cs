/*
 * Builds a cancellation (Annullamento) HL7 CDA ClinicalDocument from the text of an XML message
 * whose fields sit under a MessageBody element. GetDocument stores one letter taken from the
 * confidentiality enum in the ConfidentialityCode field, then calls CreateDocumentFromMillewinXml.
 * That method fills the fixed header codes, derives ids from Sede, IdPullDown and NrProgressivo,
 * and parses one timestamp. It then hands these values and the parsed XML to the Crea helpers for
 * the patient, author, custodian, legal authenticator and body. It ends by adding a related parent
 * document whose id is cut from the generated id.
 */
using HL7SDK.Cda;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Elvetia
{
  internal class CDA2Annullamento
  {
    /// <summary>
    /// Set by GetDocument and read when the header confidentiality code is filled, so calling
    /// CreateDocumentFromMillewinXml on its own uses whatever value an earlier call left here.
    /// </summary>
    internal string ConfidentialityCode;
    internal ClinicalDocument GetDocument(
      string xmlMillewin,
      CDA2Creator.enConfidentialityCode confidentialityCode)
    {
      ClinicalDocument document = new ClinicalDocument();
      // Keeps only the first character of the enum member's name.
      this.ConfidentialityCode = confidentialityCode.ToString().Substring(0, 1);
      this.CreateDocumentFromMillewinXml(document, xmlMillewin);
      return document;
    }

    public virtual void CreateDocumentFromMillewinXml(ClinicalDocument document, string mwXml)
    {
      XmlDocument xmlDocument1 = new XmlDocument();
      xmlDocument1.LoadXml(mwXml);
      // Every later field read in this method goes through this node, so the message must contain
      // a MessageBody element; without one, node is null and the next line throws.
      XmlNode node = xmlDocument1.SelectSingleNode("//MessageBody");
      string text = Utility.ValueNull(node.SelectSingleNode("Sede"));
      string idCampagna = Utility.ValueNull(node.SelectSingleNode("IdCampagna"));
      string idPullDown = Utility.ValueNull(node.SelectSingleNode("IdPullDown"));
      string xmlMillewin = Utility.ValueNull(node.SelectSingleNode("NrProgressivo"));
      document.RealmCode.Add((ICS) new CS()
      {
        Code = "IT"
      });
      document.TypeId.Root = "2.16.840.1.113883.1.3";
      document.TypeId.Extension = "POCD_HD000040";
      document.TemplateId.Add((III) new II()
      {
        Root = "2.16.840.1.113883.2.9.10.1.4",
        Extension = "CDL2-PS-TEDschemaIniziali081214"
      });
      // The same generated string becomes the extension of both Id and SetId, and the related
      // parent id is later cut from it.
      string str = Utility.GeneraUID(text, idPullDown, xmlMillewin);
      document.Id.Extension = str;
      // Replace swaps the 100 arc for the Sede text, so Sede 90 gives
      // 2.16.840.1.113883.2.9.2.90.1.1. Replace substitutes every occurrence of 100, and this
      // literal contains just that one.
      document.Id.Root = "2.16.840.1.113883.2.9.2.100.1.1".Replace("100", text);
      document.SetId.Extension = str;
      document.SetId.Root = "2.16.840.1.113883.2.9.2.100.1.4".Replace("100", text);
      document.VersionNumber.Value = 1;
      this.ImpostaCodiceDocumento(document);
      // Falls back to N when the field holds an empty string.
      document.ConfidentialityCode.Code = this.ConfidentialityCode == string.Empty ? "N" : this.ConfidentialityCode;
      document.ConfidentialityCode.CodeSystem = "2.16.840.1.113883.5.25";
      document.ConfidentialityCode.CodeSystemName = "Confidentiality";
      // ParseExact throws FormatException when the joined DataProgressivo and OraProgressivo text
      // does not match yyyyMMddHH:mm:ss (the time as the consent's OraInvio). The result feeds
      // effectiveTime, the author time and the legal authenticator time.
      DateTime dateTime = DateTime.ParseExact(Utility.ValueNull(node.SelectSingleNode("DataProgressivo")) + Utility.ValueNull(node.SelectSingleNode("OraProgressivo")), "yyyyMMddHH:mm:ss", (IFormatProvider) null);
      // Example: DataProgressivo 20140315 and OraProgressivo 09:05:00 join to 2014031509:05:00,
      // which is written here as 20140315090500.
      document.EffectiveTime.Value = dateTime.ToString("yyyyMMddHHmmss");
      document.LanguageCode.Code = "it-IT";
      // The helpers run after Id and the timestamp are set. Author and legal authenticator both
      // receive this DateTime and the Sede text, and CreaCustodian gets NrProgressivo before
      // IdPullDown.
      this.CreaRecordTarget(document, xmlDocument1);
      this.CreaAuthor(document, text, idCampagna, xmlMillewin, dateTime);
      this.CreaCustodian(document, xmlMillewin, idPullDown);
      this.CreaLegalAuthenticator(document, text, dateTime);
      this.CreaComponent(document, xmlDocument1, node);
      // Both header parts are cleared explicitly once the helpers have run.
      document.DataEnterer = (IDataEnterer) null;
      document.ComponentOf = (IComponent1) null;
      RelatedDocument relatedDocument = new RelatedDocument();
      relatedDocument.ParentDocument.Id.Add((III) new II()
      {
        // Drops the first seven characters of the generated id, so an id of ABCDEFG123 gives 123;
        // an id shorter than seven characters makes Substring throw.
        Extension = document.Id.Extension.Substring(7),
        Root = "2.16.840.1.113883.2.9.2.97.1.1"
      });
      document.RelatedDocument.Add((IRelatedDocument) relatedDocument);
    }

    internal virtual void CreaComponent(
      ClinicalDocument document,
      XmlDocument xmlDoc,
      XmlNode nodoPublPaziente)
    {
      Component3 component = new Component3();
      // The body is a single section whose narrative is a fixed sentence and whose title is
      // Annullamento, independent of the message content.
      component.Section.Text.Items.Add((object) "Annullamento del documento CDA2");
      ISection section = component.Section;
      ST st = new ST();
      st.Text = "Annullamento";
      st.MediaType = (string) null;
      section.Title = (IST) st;
      document.Component.AsStructuredBody.Component.Add((IComponent3) component);
    }

    internal virtual StrucDocTbody CreaBodyTabellaConsensi(
      Component3 component,
      List<Consenso> listaConsensi)
    {
      // Builds one row per consent flagged DaInviare. Skipped consents don't advance the counter,
      // so ids stay consecutive: flags true, false, true give Consenso1 and Consenso2. An empty
      // list yields an empty tbody.
      StrucDocTbody strucDocTbody = new StrucDocTbody();
      int consensoNumber = 0;
      foreach (Consenso listaConsenso in listaConsensi)
      {
        if (listaConsenso.DaInviare)
        {
          ++consensoNumber;
          // Each row is a header cell wrapping a content element that carries the id and
          // Descrizione, followed by a data cell holding Attivo or Disattivo according to Attiva.
          StrucDocTr structuredDocoItem = new StrucDocTr();
          StrucDocTd structuredDocdItem = new StrucDocTd();
          StrucDocTh structuredDochItem = new StrucDocTh();
          StrucDocContent structuredDocnItem = new StrucDocContent();
          structuredDocnItem.XmlId = "Consenso" + consensoNumber.ToString();
          structuredDocnItem.Items.Add((object) listaConsenso.Descrizione);
          structuredDochItem.Items.Add((object) structuredDocnItem);
          structuredDocdItem.Items.Add((object) (listaConsenso.Attiva ? "Attivo" : "Disattivo"));
          structuredDocoItem.Items.Add((object) structuredDochItem);
          structuredDocoItem.Items.Add((object) structuredDocdItem);
          strucDocTbody.Tr.Add((IStrucDocTr) structuredDocoItem);
        }
      }
      return strucDocTbody;
    }

    private void CreaLegalAuthenticator(ClinicalDocument document, string idOperatore, DateTime dtLegalAut)
    {
      // The time is the same parsed value used for effectiveTime and the author. The id extension
      // is the Sede text passed in as idOperatore.
      document.LegalAuthenticator.Time.AsDateTime = dtLegalAut;
      document.LegalAuthenticator.SignatureCode.Code = "S";
      document.LegalAuthenticator.AssignedEntity.Id.Add((III) new II()
      {
        Root = "2.16.840.1.113883.2.9.2.100.11.5",
        Extension = idOperatore,
        AssigningAuthorityName = "Medico"
      });
    }

    private void CreaCustodian(ClinicalDocument document, string prefisso, string suffisso)
    {
      // The extension joins both strings without a separator: prefisso 12 and suffisso 3 give 123,
      // and so would 1 and 23.
      document.Custodian.AssignedCustodian.RepresentedCustodianOrganization.Id.Add((III) new II()
      {
        Root = "2.16.840.1.113883.2.9.2.100.10.1",
        AssigningAuthorityName = "2.16.840.1.113883.2.9.2.100.10.1",
        Extension = prefisso + suffisso
      });
    }

    private void CreaAuthor(
      ClinicalDocument document,
      string idOperatore,
      string idOperatore2,
      string xmlMillewin,
      DateTime dtAuthor)
    {
      Author author = new Author();
      author.Time.AsDateTime = dtAuthor;
      author.AssignedAuthor.Id.Add((III) new II()
      {
        Root = "2.16.840.1.113883.2.9.2.100.11.5",
        Extension = idOperatore,
        AssigningAuthorityName = "Medico"
      });
      // The second author id is added only when idOperatore2 (IdCampagna) is not the empty string.
      // Its root embeds xmlMillewin (NrProgressivo), so NrProgressivo 5 gives
      // 2.16.840.1.113883.2.9.2.100.11.4.5.N.
      if (idOperatore2 != string.Empty)
        author.AssignedAuthor.Id.Add((III) new II()
        {
          Root = "2.16.840.1.113883.2.9.2.100.11.4." + xmlMillewin + ".N",
          Extension = idOperatore2
        });
      document.Author.Add((IAuthor) author);
    }

    private void ImpostaCodiceDocumento(ClinicalDocument document)
    {
      // Sets a fixed document code and adds one translation in a second code system; neither
      // depends on the message.
      document.Code.CodeSystem = "2.16.840.1.113883.2.9.20.3.9";
      document.Code.CodeSystemName = "ThiercelinAnnullamento";
      document.Code.CodeSystemVersion = "2014";
      document.Code.Code = "SS001";
      document.Code.DisplayName = "Annullamento";
      CD cd = new CD()
      {
        CodeSystem = "2.16.840.1.113883.2.9.2.100.8.1",
        CodeSystemName = "AssistiTreAnnullamento",
        Code = "ANNULLAMENTO",
        DisplayName = "Annullamento",
        CodeSystemVersion = "2014"
      };
      document.Code.Translation.Add((ICD) cd);
    }

    private void CreaRecordTarget(ClinicalDocument document, XmlDocument xmlDoc)
    {
      // maskPersonalData is 1 only when Sesso is exactly "Maschio". In that case the birthplace and the name
      // below are sent with nullFlavor MSK instead of their values.
      int maskPersonalData = Utility.ValueNull(xmlDoc.SelectSingleNode("//Sesso")) == "Maschio" ? 1 : 0;
      // Every lookup here uses //, so each one takes the first matching element anywhere in the
      // message, not only under MessageBody.
      string idPaziente = Utility.ValueNull(xmlDoc.SelectSingleNode("//CodiceFiscale"));
      RecordTarget recordTarget = new RecordTarget();
      recordTarget.PatientRole.Id.Add((III) new II()
      {
        Root = "2.16.840.1.113883.2.9.3.67.3.2.1",
        AssigningAuthorityName = "2.16.840.1.113883.2.9.3.67.3.2.1",
        Extension = idPaziente
      });
      // Residence address parts go in this order: city, postal code, census tract from VALDERA,
      // street, house number and a fixed country.
      AD ad1 = new AD();
      IADXPCollection items1 = ad1.Items;
      adxpcity adxpcity1 = new adxpcity();
      adxpcity1.Text = Utility.ValueNull(xmlDoc.SelectSingleNode("//Comune"));
      items1.Add((IADXP) adxpcity1);
      IADXPCollection items2 = ad1.Items;
      adxppostalCode adxppostalCode1 = new adxppostalCode();
      adxppostalCode1.Text = Utility.ValueNull(xmlDoc.SelectSingleNode("//Cap"));
      items2.Add((IADXP) adxppostalCode1);
      IADXPCollection items3 = ad1.Items;
      adxpcensusTract adxpcensusTract1 = new adxpcensusTract();
      adxpcensusTract1.Text = Utility.ValueNull(xmlDoc.SelectSingleNode("//VALDERA"));
      items3.Add((IADXP) adxpcensusTract1);
      IADXPCollection items4 = ad1.Items;
      adxpstreetName adxpstreetName1 = new adxpstreetName();
      adxpstreetName1.Text = Utility.ValueNull(xmlDoc.SelectSingleNode("//Indirizzo"));
      items4.Add((IADXP) adxpstreetName1);
      IADXPCollection items5 = ad1.Items;
      adxphouseNumber adxphouseNumber1 = new adxphouseNumber();
      adxphouseNumber1.Text = Utility.ValueNull(xmlDoc.SelectSingleNode("//Civico"));
      items5.Add((IADXP) adxphouseNumber1);
      IADXPCollection items6 = ad1.Items;
      adxpcountry adxpcountry = new adxpcountry();
      adxpcountry.Text = "ITALIA";
      items6.Add((IADXP) adxpcountry);
      recordTarget.PatientRole.Addr.Add((IAD) ad1);
      recordTarget.PatientRole.Patient.AdministrativeGenderCode.CodeSystem = "2.16.840.1.113883.5.1";
      // The gender code is the raw Sesso text, the same value tested above for masking.
      recordTarget.PatientRole.Patient.AdministrativeGenderCode.Code = Utility.ValueNull(xmlDoc.SelectSingleNode("//Sesso"));
      AD ad2 = new AD();
      if (maskPersonalData == 0)
      {
        IADXPCollection items7 = ad2.Items;
        adxpcity adxpcity2 = new adxpcity();
        adxpcity2.Text = Utility.ValueNull(xmlDoc.SelectSingleNode("//ComuneNascita"));
        items7.Add((IADXP) adxpcity2);
        IADXPCollection items8 = ad2.Items;
        adxpcensusTract adxpcensusTract2 = new adxpcensusTract();
        adxpcensusTract2.Text = Utility.ValueNull(xmlDoc.SelectSingleNode("//ProvNascita"));
        items8.Add((IADXP) adxpcensusTract2);
        IADXPCollection items9 = ad2.Items;
        adxpcountry adxpcountryNascita = new adxpcountry();
        adxpcountryNascita.Text = "ITALIA";
        items9.Add((IADXP) adxpcountryNascita);
      }
      else
        ad2.NullFlavor = "MSK";
      recordTarget.PatientRole.Patient.Birthplace.Place.Addr = (IAD) ad2;
      // DataNascita must match yyyyMMdd, e.g. 19700102; any other form throws FormatException and
      // stops the whole build.
      DateTime dateTime = DateTime.ParseExact(Utility.ValueNull(xmlDoc.SelectSingleNode("//DataNascita")), "yyyyMMdd", (IFormatProvider) null);
      recordTarget.PatientRole.Patient.BirthTime.AsDateTime = dateTime;
      PN pn = new PN();
      if (maskPersonalData == 0)
      {
        IENXPCollection items10 = pn.Items;
        enfamily enfamily1 = new enfamily();
        enfamily1.Text = Utility.ValueNull(xmlDoc.SelectSingleNode("//Cognome"));
        items10.Add((IENXP) enfamily1);
        IENXPCollection items11 = pn.Items;
        engiven engiven1 = new engiven();
        engiven1.Text = Utility.ValueNull(xmlDoc.SelectSingleNode("//Nome"));
        items11.Add((IENXP) engiven1);
      }
      else
        pn.NullFlavor = "MSK";
      // Exactly one name is added: either family and given parts, or a masked name with no parts.
      recordTarget.PatientRole.Patient.Name.Add((IPN) pn);
      document.RecordTarget.Add((IRecordTarget) recordTarget);
    }

    /// <summary>
    /// Members take the implicit values 0 to 5 in declared order, so reordering them changes any
    /// stored numeric value.
    /// </summary>
    public enum TipoImpegnativa
    {
      Farmaceutica,
      Specialistica,
      Ricovero,
      Riabilitativa,
      PresidiAusili,
      RichiestaTrasporto,
    }

    /// <summary>
    /// Members take the implicit values 0 to 3 in declared order.
    /// </summary>
    public enum enRitornoPriorità
    {
      HL7Code,
      HL7Description,
      SogeiCode,
      SogeiDescription,
    }
  }
}
