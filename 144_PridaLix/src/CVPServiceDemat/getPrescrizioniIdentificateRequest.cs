using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;

namespace PridaLix.CVPServiceDemat
{
    [MessageContract(IsWrapped = false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class getPrescrizioniIdentificateRequest
    {
        [MessageBodyMember(Namespace = "www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Name = "getPrescrizioniIdentificate", Order = 0)]
        public getPrescrizioniIdentificateRequestBody Body;

        public getPrescrizioniIdentificateRequest()
        {
        }

        public getPrescrizioniIdentificateRequest(getPrescrizioniIdentificateRequestBody Body)
        {
            this.Body = Body;
        }
    }
}
