/*
 * Declares enums for FSEINI service operations, high-level document type and health data format;
 * ServiceEnum lists operations in two naming styles, with NONE as zero.
 */
namespace CommonUtils.Utils.FSEINI
{
    

    public enum ServiceEnum
    {
        NONE, VALIDATE, PUBLISH, UPDATE, UPDATE_METADATA, DELETE, RECUPERO_STATO_TRANSAZIONE_PER_WORKFLOWINSTANCEID, RECUPERO_STATO_TRANSAZIONE_PER_TRACEID, FIND_DOCUMENTS, RETRIEVE_DOCUMENT, GET_FSE_STATUS, Document_Provide, Document_Recovery, Document_Remove, Document_Retrieval, Document_Search, Document_Update, FSE_Status, PATIENT_METADATA_UPDATE, REPLACE, STATUS_BY_TID, STATUS_BY_WID
    }

    public enum TipoDocAltoLivEnum
    {
        SUM, ps_referti
    }

    public enum HealthDataFormatEnum
    {
        CDA, CDA_ORDINARY
    }


  



}
