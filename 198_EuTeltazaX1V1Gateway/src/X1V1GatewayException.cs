using System;

namespace Eu.Teltaza.X1V1Gateway
{
  /// <summary>
  /// Fornisce informazioni dettagliate su condizioni anomale verificatesi durante le operazioni sui repository. 
  /// L'eccezioni riporta dettagli sull'eccezione verificatasi nel layer che interagisce con il repository esterno e le 
  /// informazioni comprensive dell'errore: 
  /// - <c>ExceptionOrigin</c> contiene il layer nel quale si è verificata l'emissione dell'eccezione.
  /// - <c>ExceptionLevel</c> contiene informazioni riguardo la gravità dell'errore. Insiemi di mutamenti su un'unica <c>PatientList</c> vengono sempre effettuati in 
  ///   transazioni. Se una eccezione con livello <c>Error</c> viene sollllevata l'intera transazione viene annullata automaticamente. Eccezioni di tipo <c>Warning</c> 
  ///   non eseguono il rollback automatico dell'intera transazione - introdotti per gestire situazioni anomale non bloccanti per il flusso principale dei processi. 
  /// - <c>PatientList</c> contiene l'istanza della lista di pazienti che in corso di lavorazione nel layer dei repository.
  /// </summary>
  public class X1V1GatewayException : ApplicationException
  {

    /// <summary>
    /// Message-only constructors default to Level Error and Origin Unknown, with no patient list
    /// and no fault fields.
    /// </summary>
    public X1V1GatewayException(string message) : base(message)
    {
      Level = ExceptionLevel.Error;
      Origin = ExceptionOrigin.Unknown;
      PatientList = null;
    }

    public X1V1GatewayException(string message, Exception inner) : base(message, inner)
    {
      Level = ExceptionLevel.Error;
      Origin = ExceptionOrigin.Unknown;
      PatientList = null;
    }

    /// <summary>
    /// Il costruttore di base dell'eccezione.
    /// </summary>

    public X1V1GatewayException(ExceptionLevel level, ExceptionOrigin origin, string message, Exception innerException, X1V1PatientList patientList)
      : base(message, innerException)
    {
      // Stores the given patient list as is; the fault fields stay null.
      Level = level;
      Origin = origin;
      PatientList = patientList;
    }


    /// <summary>
    /// Il costruttore completo dell'eccezione.
    /// </summary>
    internal X1V1GatewayException(ExceptionLevel level, ExceptionOrigin origin, string message, X1V1PatientList patientList, Exception innerException = null, string faultstring = null, string faultcode = null, string faultsubcode = null, string faultdetail = null)

      : base(message, innerException)
    {
      // The names cross here: faultstring is stored as Reason, not Code; faultcode goes to Code.
      Level = level;
      Origin = origin;
      PatientList = patientList;
      Code = faultcode;
      Subcode = faultsubcode;
      Reason = faultstring;
      Detail = faultdetail;
    }

    /// <summary>
    /// Same as the internal full constructor but public and without a patient list, so PatientList
    /// is always null.
    /// </summary>
    public X1V1GatewayException(ExceptionLevel level, ExceptionOrigin origin, string message, Exception innerException = null, string faultstring = null, string faultcode = null, string faultsubcode = null, string faultdetail = null)
      : base(message, innerException)
    {
      Level = level;
      Origin = origin;
      PatientList = null;
      Code = faultcode;
      Subcode = faultsubcode;
      Reason = faultstring;
      Detail = faultdetail;
    }


    /// <summary>
    /// Leaves Code, Subcode, Reason and Detail null.
    /// </summary>
    public X1V1GatewayException(ExceptionLevel level, ExceptionOrigin origin, string message)
      : base(message)
    {
      Level = level;
      Origin = origin;
      PatientList = null;
    }

    /// <summary>
    /// Il livello di gravità dell'eccezione.
    /// </summary>
    public ExceptionLevel Level { get; private set; }

    ///<summary>
    /// L'origine evento nella gerarchia Repository.
    /// </summary>
    public ExceptionOrigin Origin { get; private set; }

    ///<summary>
    /// La PatientList di cui l'eccezione riporta dettagli sulle cause.
    /// </summary>
    public X1V1PatientList PatientList { get; private set; }

    /// <summary>
    /// These stay null unless a fault-taking constructor received them; every property is fixed
    /// after construction.
    /// </summary>
    public string Code { get; private set; }
    public string Subcode { get; private set; }
    public string Detail { get; private set; }
    public string Reason { get; private set; }
  }

}
