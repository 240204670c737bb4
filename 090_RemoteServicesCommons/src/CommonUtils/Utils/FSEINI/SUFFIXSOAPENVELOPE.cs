namespace CommonUtils.Utils.FSEINI
{
    

    /// <summary>
    /// NONE is first, so it is the default value 0.
    /// </summary>
    public enum ServiceEnum
    {
        NONE, VALIDATE, PUBLISH, UPDATE, UPDATE_METADATA, DELETE, RECUPERO_STATO_TRANSAZIONE_PER_WORKFLOWINSTANCEID, RECUPERO_STATO_TRANSAZIONE_PER_TRACEID, FIND_DOCUMENTS, RETRIEVE_DOCUMENT, GET_FSE_STATUS
    }

    /// <summary>
    /// Has one member, SUM.
    /// </summary>
    public enum TipoDocAltoLivEnum
    {
        SUM
    }

    /// <summary>
    /// Has one member, CDA.
    /// </summary>
    public enum HealthDataFormatEnum
    {
        CDA
    }


  



}
