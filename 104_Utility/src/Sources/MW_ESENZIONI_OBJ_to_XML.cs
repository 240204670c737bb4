using System;
using System.CodeDom.Compiler;
using System.Xml.Xsl.Runtime;
using Eu.Teltaza.MilleCommons.Utility;

/// <summary>
/// A regional exemption list (XmlSerializer XML of List&lt;ExemptionOnPatient&gt;) to the host
/// program's Esenzioni XML: one PAZIENTE per exemption row, with its ESENZIONE.
/// </summary>
[GeneratedCode("System.Xml.Xsl.XslCompiledTransform", "4.0.0.0")]
public static class MW_ESENZIONI_OBJ_to_XML
{
    internal const string Xsl = @"<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'>
  <xsl:output method='xml' indent='yes' encoding='utf-8'/>
  <xsl:template match='/'>
    <Esenzioni elenco_completo_assistiti='no' spostare_assenti_in_registro='no'>
      <tipo_xml>Esenzioni</tipo_xml>
      <xsl:for-each select='*/ExemptionOnPatient'>
        <PAZIENTE>
          <cognome><xsl:value-of select='Patient/Cognome'/></cognome>
          <nome_persona><xsl:value-of select='Patient/Nome'/></nome_persona>
          <codice_fiscale><xsl:value-of select='Patient/CodiceFiscale'/></codice_fiscale>
          <ESENZIONE>
            <nome_esenzione><xsl:value-of select='Nome_esenzione'/></nome_esenzione>
            <codice_nazionale_esenzione><xsl:value-of select='Codice_nazionale_esenzione'/></codice_nazionale_esenzione>
            <codice_regionale_esenzione><xsl:value-of select='Codice_regionale_esenzione'/></codice_regionale_esenzione>
            <data_inizio_esenzione><xsl:value-of select='substring(Data_inizio_esenzione,1,10)'/></data_inizio_esenzione>
            <data_scadenza_esenzione><xsl:value-of select='substring(Data_scadenza_esenzione,1,10)'/></data_scadenza_esenzione>
            <codice_icd9_cm><xsl:value-of select='Codice_icd9_cm'/></codice_icd9_cm>
          </ESENZIONE>
        </PAZIENTE>
      </xsl:for-each>
    </Esenzioni>
  </xsl:template>
</xsl:stylesheet>";

    private static readonly XsltSourceStylesheet compiled = new XsltSourceStylesheet(nameof(MW_ESENZIONI_OBJ_to_XML), Xsl);
    private static byte[] staticData = compiled.StaticData;
    private static Type[] ebTypes = compiled.EbTypes;

    private static void Execute(XmlQueryRuntime runtime) => compiled.Execute(runtime);
}
