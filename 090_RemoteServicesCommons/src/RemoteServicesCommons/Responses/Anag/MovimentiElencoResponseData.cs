using System.Collections.Generic;
using System.Xml.Serialization;

namespace RemoteServicesCommons.Responses.Anag
{
    /// <summary> MovimentiElencoResponseData shown below is the format version 1.4
    /// <Movimenti>
    ///  <Movimento>
    ///    <RifCentraliId></RifCentraliId>
    ///    <Codice>A31</Codice>
    ///    <Data>dd/MM/yyyy</Data>
    ///    <DataCancellazioneCentraliId>dd/MM/yyyy</DataCancellazioneCentraliId>
    ///    <AslAssistito>
    ///      <AslAssistitoRegione>01</AslAssistitoRegione>
    ///      <AslAssistitoCodice>056</AslAssistitoCodice>
    ///    </AslAssistito>
    ///    <Assistito>
    ///      <AssistitoCentraleId>
    ///        <Id></Id>
    ///        <Tipo>Nazionale</Tipo>
    ///        <Sistema>CSS</Sistema>
    ///      </AssistitoCentraleId>
    ///      <Cognome></Cognome>
    ///      <Nome></Nome>
    ///      <SessoCodice>male</SessoCodice>
    ///      <NascitaData>dd/MM/yyyy</NascitaData>
    ///      <NascitaIstatCodice></NascitaIstatCodice>
    ///      <NascitaIstatDescrizione></NascitaIstatDescrizione>
    ///      <NascitaIstatSigla></NascitaIstatSigla>
    ///      <CodiceFiscale></CodiceFiscale>
    ///      <DocumentoSanitario></DocumentoSanitario>
    ///      <NazionalitaIstatCodice>100</NazionalitaIstatCodice>
    ///      <NazionalitaIstatDescrizione>ITALIA</NazionalitaIstatDescrizione>
    ///      <ResidenzaIstatCodice></ResidenzaIstatCodice>
    ///      <ResidenzaIstatDescrizione></ResidenzaIstatDescrizione>
    ///      <ResidenzaIstatSigla></ResidenzaIstatSigla>
    ///      <TerritorioCodice>1</TerritorioCodice>
    ///      <DistrettoCodice>1</DistrettoCodice>
    ///      <ResidenzaIndirizzo></ResidenzaIndirizzo>
    ///      <ResidenzaCAP></ResidenzaCAP>
    ///      <ResidenzaData>dd/MM/yyyy</ResidenzaData>
    ///      <DomicilioIstatCodice></DomicilioIstatCodice>
    ///      <DomicilioIstatDescrizione></DomicilioIstatDescrizione>
    ///      <DomicilioIstatSigla></DomicilioIstatSigla>
    ///      <DomicilioIndirizzo></DomicilioIndirizzo>
    ///      <DomicilioCAP></DomicilioCAP>
    ///      <RecapitoTelefonico></RecapitoTelefonico>
    ///      <RecapitoTelefonicoSecondario></RecapitoTelefonicoSecondario>
    ///      <MedicoBaseCodiceFiscale></MedicoBaseCodiceFiscale>
    ///      <MedicoBaseCodiceRegionale></MedicoBaseCodiceRegionale>
    ///      <MedicoBaseCognomeNome></MedicoBaseCognomeNome>
    ///      <MedicoBaseData>dd/MM/yyyy</MedicoBaseData>
    ///      <Esenzioni />
    ///    </Assistito>
    ///  </Movimento>
    ///</Movimenti>
    /// </summary>
    [XmlRoot(ElementName = "MovimentiElencoResponse")]
    public class MovimentiElencoResponseData : BaseResponseData
    {
        /// <summary>
        /// Each Movimento element becomes one list entry; this class binds to the root
        /// MovimentiElencoResponse, not to the Movimenti tag shown in the sample.
        /// </summary>
        [XmlElement(ElementName = "Movimento")]
        public List<Models.Anag.Movimento> Movimento { get; set; }
    }
}
