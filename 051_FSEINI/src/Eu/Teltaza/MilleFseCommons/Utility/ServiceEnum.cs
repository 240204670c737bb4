/*
 * Remote service operations; NONE comes first, so an unassigned field of this type holds NONE.
 */
namespace Eu.Teltaza.MilleFseCommons.Utility
{
    public enum ServiceEnum
    {
        NONE,
        VALIDATE,
        PUBLISH,
        UPDATE,
        UPDATE_METADATA,
        DELETE,
        /// <summary>
        /// Two lookups of transaction status, one for each kind of identifier.
        /// </summary>
        RECUPERO_STATO_TRANSAZIONE_PER_WORKFLOWINSTANCEID,
        RECUPERO_STATO_TRANSAZIONE_PER_TRACEID,
        FIND_DOCUMENTS,
        RETRIEVE_DOCUMENT,
        GET_FSE_STATUS
    }
}
