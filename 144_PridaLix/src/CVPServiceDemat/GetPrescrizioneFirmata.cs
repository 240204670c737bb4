using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace PridaLix.CVPServiceDemat
{
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(IsWrapped = false)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class getPrescrizioneFirmataRequest
    {
        [MessageBodyMember(Namespace = "www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Name = "getPrescrizioneFirmata", Order = 0)]
        public getPrescrizioneFirmataRequestBody Body;

        public getPrescrizioneFirmataRequest()
        {
        }

        public getPrescrizioneFirmataRequest(getPrescrizioneFirmataRequestBody Body)
        {
            this.Body = Body;
        }
    }
    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DataContract(Namespace = "www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class getPrescrizioneFirmataRequestBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public datiOperatore datiOperatore;

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public datiApplicativo datiApplicativo;

        [DataMember(EmitDefaultValue = false, Order = 2)]
        public string codiceFiscale;

        [DataMember(EmitDefaultValue = false, Order = 3)]
        public string codiceSanitario;

        [DataMember(EmitDefaultValue = false, Order = 4)]
        public string identificativoRicetta;

        [DataMember(EmitDefaultValue = false, Order = 5)]
        public string versione;

        public getPrescrizioneFirmataRequestBody()
        {
        }

        public getPrescrizioneFirmataRequestBody(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codiceFiscale, string codiceSanitario, string identificativoRicetta, string versione)
        {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.codiceFiscale = codiceFiscale;
            this.codiceSanitario = codiceSanitario;
            this.identificativoRicetta = identificativoRicetta;
            this.versione = versione;
        }
    }
    [MessageContract(IsWrapped = false)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [DebuggerStepThrough]
    public class getPrescrizioneFirmataResponse
    {
        [MessageBodyMember(Namespace = "www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Name = "getPrescrizioneFirmataResponse", Order = 0)]
        public getPrescrizioneFirmataResponseBody Body;

        public getPrescrizioneFirmataResponse()
        {
        }

        public getPrescrizioneFirmataResponse(getPrescrizioneFirmataResponseBody Body)
        {
            this.Body = Body;
        }
    }
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    [DataContract(Namespace = "www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class getPrescrizioneFirmataResponseBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public prescrizioneFirmataResponse @return;

        public getPrescrizioneFirmataResponseBody()
        {
        }

        public getPrescrizioneFirmataResponseBody(prescrizioneFirmataResponse @return)
        {
            this.@return = @return;
        }
    }
}
