/*
 * Declares an interface that COM clients call through IDispatch. Each member takes its inputs as
 * strings, with one integer exception, and hands back a string, except one method that returns
 * nothing.
 */
namespace HealthRecordInterop
{
    /// <summary>
    /// InterfaceIsIDispatch makes members reachable only by late binding, looked up by name at run
    /// time, so renaming a member or parameter changes what callers must use.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]  
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]  
    internal interface IHealthRecordService
    {
      string AcquisizioneLotti(
        string strToken,
        string strIDFlusso,
        string strTipoRicetta,
        string strFormatoRicetta,
        string strNumeroRicetta,
        string strProtocollo
       );

      /// <summary>
      /// intMaxRow is typed string despite its prefix, so callers pass the row limit as text.
      /// </summary>
      string ElencoAnaliticoEsitoRicette(
        string strToken,
        string strTipoRicetta,
        string strFormatoRicetta,
        string strNumeroRicetta,
        string intMaxRow,
        string strProtocollo
       );

      string ElencoSintenticoStatoInvii(
        string strToken,
        string strTipoRicetta,
        string strFormatoRicetta,
        string strNumeroRicetta,
        string strDataInizio,
        string strDataFine
       );

      /// <summary>
      /// Login and VerificaSostituto take a name and password, while the members that take strToken
      /// do not.
      /// </summary>
      string Login(
        string nome,
        string pswd
       );

      /// <summary>
      /// intBlocco is the only non-string parameter; a late-bound caller's argument must be
      /// convertible to int.
      /// </summary>
      string AnagraficheService(
        string strToken,
        string strTipoRicetta,
        string strFormatoRicetta,
        string strNumeroRicetta,
        int intBlocco,
        string strChiave,
        string strProtocollo,
        string strProvincia,
        string strAccount
       );

      string InvioPatientSummary(
        string strToken,
        string strTipoRicetta,
        string strFormatoRicetta,
        string strNumeroRicetta,
        string strProtocollo,
        string strContenutoRicetta,
        string strContenutoIpostoCicloVita,
        string strContenutoLotto,
        string strContenutoFornitura
       );

      /// <summary>
      /// Returns void, so a caller gets no result value; a thrown exception surfaces to the COM
      /// caller as a failure HRESULT.
      /// </summary>
      void VerificaSostituto(
        string FornituraDaSostituire,
        string SostitutoProposto,
        string Nome,
        string Password
       );

      /// <summary>
      /// Both FSE_ members identify the caller by user rather than by strToken.
      /// </summary>
      string FSE_GetEntry(
        string user,
        string cfAssistito,
        string ambito,
        string regione,
        string filtriRichiesta,
        string idTransazioneCentrale,
        string consenso,
        string fascicolo
       );

      string FSE_GetContenutoDocumento(
        string user,
        string cfAssistito,
        string ambito,
        string regione,
        string idEventoClinico,
        string identificativoComponenteDocumentale,
        string idTransazioneCentrale,
        string consenso,
        string fascicolo,
        string documento,
        string formatoDocumento
       );
    }
}
