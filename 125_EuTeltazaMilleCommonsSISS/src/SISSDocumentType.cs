/*
 * Holds one read-only pairing of a SISS document type id and description with an MW id and
 * description, plus a RefType flag, all set only by the constructor.
 */
namespace Eu.Teltaza.MilleCommons.SISS
{
    public class SISSDocumentType
    {
        public int SISSId { get; private set; }
        public string SISSDescription { get; private set; }
        public string MWId { get; private set; }
        public string MWDescription { get; private set; }
        /// <summary>
        /// BuildTypesList picks the entries with this flag set when the filter is REF.
        /// </summary>
        public bool RefType { get; private set; }

        public SISSDocumentType(int nSISSId, string sSISSDescription, string sMWId, string sMWDescription, bool bRefType)
        {
            SISSId = nSISSId;
            SISSDescription = sSISSDescription;
            MWId = sMWId;
            MWDescription = sMWDescription;
            RefType = bRefType;
        }
    }
}
