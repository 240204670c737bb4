/*
 * Pairs a document type id and description from the remote service with a local id and description
 * plus a flag, and is exposed to COM through an auto-dual class interface under a ProgId.
 */
namespace SISS
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ProgId("SissCom")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class SISSDocumentType
    {
        public int SISSId{get; private set;}
        public string SISSDescription{get; private set;}
		public string MWId{get; private set;}
        public string MWDescription{get; private set;}
		public bool RefType{get; private set;}

        /// <summary>
        /// All values are set only here; the private setters keep them read-only to callers, COM
        /// clients included.
        /// </summary>
        public SISSDocumentType(int nSISSId, string sSISSDescription, string sMWId, string sMWDescription, bool bRefType)
        {
            this.SISSId = nSISSId;
            this.SISSDescription = sSISSDescription;
            this.MWId = sMWId;
            this.MWDescription = sMWDescription;
            this.RefType = bRefType;
        }
    }
}
