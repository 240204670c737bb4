using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace PridaLix.CVPServiceDemat
{
    [MessageContract(IsWrapped = false)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class getPrescrizioneIdentificataRequest
    {
        [MessageBodyMember(Namespace = "www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Name = "getPrescrizioneIdentificata", Order = 0)]
        public getPrescrizioneIdentificataRequestBody Body;

        public getPrescrizioneIdentificataRequest()
        {
        }

        public getPrescrizioneIdentificataRequest(getPrescrizioneIdentificataRequestBody Body)
        {
            this.Body = Body;
        }
    }
    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [DataContract(Namespace = "www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class getPrescrizioneIdentificataRequestBody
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

        [DataMember(EmitDefaultValue = false, Order = 6)]
        public string tipoOperazione;

        public getPrescrizioneIdentificataRequestBody()
        {
        }

        public getPrescrizioneIdentificataRequestBody(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codiceFiscale, string codiceSanitario, string identificativoRicetta, string versione, string tipoOperazione)
        {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.codiceFiscale = codiceFiscale;
            this.codiceSanitario = codiceSanitario;
            this.identificativoRicetta = identificativoRicetta;
            this.versione = versione;
            this.tipoOperazione = tipoOperazione;
        }
    }
    [MessageContract(IsWrapped = false)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class getPrescrizioneIdentificataResponse
    {
        [MessageBodyMember(Namespace = "www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Name = "getPrescrizioneIdentificataResponse", Order = 0)]
        public getPrescrizioneIdentificataResponseBody Body;

        public getPrescrizioneIdentificataResponse()
        {
        }

        public getPrescrizioneIdentificataResponse(getPrescrizioneIdentificataResponseBody Body)
        {
            this.Body = Body;
        }
    }
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [DataContract(Namespace = "www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class getPrescrizioneIdentificataResponseBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public prescrizioneIdentificataResponse @return;

        public getPrescrizioneIdentificataResponseBody()
        {
        }

        public getPrescrizioneIdentificataResponseBody(prescrizioneIdentificataResponse @return)
        {
            this.@return = @return;
        }
    }
}
