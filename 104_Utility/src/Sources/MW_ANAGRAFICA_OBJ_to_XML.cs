using System;
using System.CodeDom.Compiler;
using System.Xml.Xsl.Runtime;
using Eu.Teltaza.MilleCommons.Utility;

/// <summary>
/// The doctor's patient list (DataContract XML of List&lt;PatientFull&gt;) to the host program's
/// Anagrafica XML; #CFMEDICO# stands for the doctor's fiscal code, set by the caller.
/// </summary>
[GeneratedCode("System.Xml.Xsl.XslCompiledTransform", "4.0.0.0")]
public static class MW_ANAGRAFICA_OBJ_to_XML
{
    internal const string Xsl = @"<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'>
  <xsl:output method='xml' indent='yes' encoding='utf-8'/>
  <xsl:template match='/'>
    <Anagrafica elenco_completo_assistiti='yes' spostare_assenti_in_registro='yes'>
      <tipo_xml>Anagrafica</tipo_xml>
      <MMG><codice_fiscale>#CFMEDICO#</codice_fiscale></MMG>
      <xsl:for-each select='*/*[local-name()=""PatientFull""]'><xsl:call-template name='paziente'/></xsl:for-each>
    </Anagrafica>
  </xsl:template>
  <xsl:template name='paziente'>
    <PAZIENTE>
      <assistito_ssn><xsl:value-of select='*[local-name()=""AssistitoSsn""]'/></assistito_ssn>
      <codice_sanitario><xsl:value-of select='*[local-name()=""CodiceSanitario""]'/></codice_sanitario>
      <cognome><xsl:value-of select='*[local-name()=""Cognome""]'/></cognome>
      <nome_persona><xsl:value-of select='*[local-name()=""Nome""]'/></nome_persona>
      <codice_fiscale><xsl:value-of select='*[local-name()=""CodiceFiscale""]'/></codice_fiscale>
      <sesso><xsl:value-of select='*[local-name()=""Sesso""]'/></sesso>
      <email><xsl:value-of select='*[local-name()=""Email""]'/></email>
      <TELEFONO><numero_telefono><xsl:value-of select='*[local-name()=""Telefono""]'/></numero_telefono></TELEFONO>
      <mmg_data_scelta><xsl:value-of select='substring(*[local-name()=""DataSceltaMMG""],1,10)'/></mmg_data_scelta>
      <mmg_data_revoca><xsl:value-of select='substring(*[local-name()=""DataRevocaMMG""],1,10)'/></mmg_data_revoca>
      <data_fine_assistenza_ssn><xsl:value-of select='substring(*[local-name()=""DataFineAssistenzaSSN""],1,10)'/></data_fine_assistenza_ssn>
      <xsl:for-each select='*[local-name()=""IdAnagraficoDiProgetto""][*]'>
        <IDENTIFICATIVO_PRIVATO>
          <identificativo><xsl:value-of select='*[local-name()=""value""]'/></identificativo>
          <identificativo_codice_fonte><xsl:value-of select='*[local-name()=""key""]'/></identificativo_codice_fonte>
        </IDENTIFICATIVO_PRIVATO>
      </xsl:for-each>
      <NASCITA>
        <data_evento><xsl:value-of select='substring(*[local-name()=""NascitaData""],1,10)'/></data_evento>
        <xsl:for-each select='*[local-name()=""NascitaComune""]'>
          <comune><xsl:value-of select='*[local-name()=""Nome""]'/></comune>
          <codice_comune_istat><xsl:value-of select='*[local-name()=""CodiceIstat""]'/></codice_comune_istat>
          <sigla_provincia><xsl:value-of select='*[local-name()=""Provincia""]'/></sigla_provincia>
        </xsl:for-each>
      </NASCITA>
      <DECESSO><data_evento><xsl:value-of select='substring(*[local-name()=""DecessoData""],1,10)'/></data_evento></DECESSO>
      <xsl:for-each select='*[local-name()=""Residenza""]'><RESIDENZA><xsl:call-template name='indirizzo'/></RESIDENZA></xsl:for-each>
      <xsl:for-each select='*[local-name()=""Domicilio""]'><DOMICILIO><xsl:call-template name='indirizzo'/></DOMICILIO></xsl:for-each>
      <xsl:for-each select='*[local-name()=""AslAppartenenza""]'><ASL_DI_APPARTENENZA><xsl:call-template name='asl'/></ASL_DI_APPARTENENZA></xsl:for-each>
      <xsl:for-each select='*[local-name()=""AslAssistenza""]'><ASL_DI_ASSISTENZA><xsl:call-template name='asl'/></ASL_DI_ASSISTENZA></xsl:for-each>
      <xsl:for-each select='*[local-name()=""Esenzioni""]/*'>
        <ESENZIONE>
          <nome_esenzione><xsl:value-of select='*[local-name()=""Nome_esenzione""]'/></nome_esenzione>
          <codice_nazionale_esenzione><xsl:value-of select='*[local-name()=""Codice_nazionale_esenzione""]'/></codice_nazionale_esenzione>
          <codice_regionale_esenzione><xsl:value-of select='*[local-name()=""Codice_regionale_esenzione""]'/></codice_regionale_esenzione>
          <data_inizio_esenzione><xsl:value-of select='substring(*[local-name()=""Data_inizio_esenzione""],1,10)'/></data_inizio_esenzione>
          <data_scadenza_esenzione><xsl:value-of select='substring(*[local-name()=""Data_scadenza_esenzione""],1,10)'/></data_scadenza_esenzione>
          <codice_icd9_cm><xsl:value-of select='*[local-name()=""Codice_icd9_cm""]'/></codice_icd9_cm>
        </ESENZIONE>
      </xsl:for-each>
    </PAZIENTE>
  </xsl:template>
  <xsl:template name='indirizzo'>
    <via_piazza><xsl:value-of select='*[local-name()=""Via""]'/></via_piazza>
    <numero_civico><xsl:value-of select='*[local-name()=""Numero""]'/></numero_civico>
    <cap><xsl:value-of select='*[local-name()=""Cap""]'/></cap>
    <comune><xsl:value-of select='*[local-name()=""Comune""]/*[local-name()=""Nome""]'/></comune>
    <codice_comune_istat><xsl:value-of select='*[local-name()=""Comune""]/*[local-name()=""CodiceIstat""]'/></codice_comune_istat>
    <sigla_provincia><xsl:value-of select='*[local-name()=""Provincia""]'/></sigla_provincia>
    <codice_regione><xsl:value-of select='*[local-name()=""Comune""]/*[local-name()=""CodiceRegione""]'/></codice_regione>
  </xsl:template>
  <xsl:template name='asl'>
    <codice_asl><xsl:value-of select='*[local-name()=""Codice""]'/></codice_asl>
    <codice_regione><xsl:value-of select='*[local-name()=""CodiceRegione""]'/></codice_regione>
    <distretto_asl><xsl:value-of select='*[local-name()=""Distretto""]'/></distretto_asl>
    <sigla_provincia><xsl:value-of select='*[local-name()=""Provincia""]'/></sigla_provincia>
  </xsl:template>
</xsl:stylesheet>";

    private static readonly XsltSourceStylesheet compiled = new XsltSourceStylesheet(nameof(MW_ANAGRAFICA_OBJ_to_XML), Xsl);
    private static byte[] staticData = compiled.StaticData;
    private static Type[] ebTypes = compiled.EbTypes;

    private static void Execute(XmlQueryRuntime runtime) => compiled.Execute(runtime);
}
