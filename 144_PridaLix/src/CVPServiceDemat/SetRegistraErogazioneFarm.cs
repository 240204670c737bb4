using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace PridaLix.CVPServiceDemat
{
    [DebuggerStepThrough]
    [MessageContract(IsWrapped = false)]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class setRegistraErogazioneFarmRequest
    {
        [MessageBodyMember(Namespace = "www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Name = "setRegistraErogazioneFarm", Order = 0)]
        public setRegistraErogazioneFarmRequestBody Body;

        public setRegistraErogazioneFarmRequest()
        {
        }

        public setRegistraErogazioneFarmRequest(setRegistraErogazioneFarmRequestBody Body)
        {
            this.Body = Body;
        }
    }
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [DataContract(Namespace = "www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class setRegistraErogazioneFarmRequestBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public datiOperatore datiOperatore;

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public datiApplicativo datiApplicativo;

        [DataMember(EmitDefaultValue = false, Order = 2)]
        public string erogazione;

        [DataMember(EmitDefaultValue = false, Order = 3)]
        public string tipoOperazione;

        [DataMember(EmitDefaultValue = false, Order = 4)]
        public string versione;

        [DataMember(EmitDefaultValue = false, Order = 5)]
        public string idTiket;

        [DataMember(EmitDefaultValue = false, Order = 6)]
        public prescrizioneDiff prescrizioneDiff;

        [DataMember(Order = 7)]
        public bool oscurato;

        public setRegistraErogazioneFarmRequestBody()
        {
        }

        public setRegistraErogazioneFarmRequestBody(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string erogazione, string tipoOperazione, string versione, string idTiket, prescrizioneDiff prescrizioneDiff, bool oscurato)
        {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.erogazione = erogazione;
            this.tipoOperazione = tipoOperazione;
            this.versione = versione;
            this.idTiket = idTiket;
            this.prescrizioneDiff = prescrizioneDiff;
            this.oscurato = oscurato;
        }
    }
    [DebuggerStepThrough]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public class setRegistraErogazioneFarmResponse
    {
        [MessageBodyMember(Namespace = "www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Name = "setRegistraErogazioneFarmResponse", Order = 0)]
        public setRegistraErogazioneFarmResponseBody Body;

        public setRegistraErogazioneFarmResponse()
        {
        }

        public setRegistraErogazioneFarmResponse(setRegistraErogazioneFarmResponseBody Body)
        {
            this.Body = Body;
        }
    }
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    [DataContract(Namespace = "www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class setRegistraErogazioneFarmResponseBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public registraErogazioneFarmResponse @return;

        public setRegistraErogazioneFarmResponseBody()
        {
        }

        public setRegistraErogazioneFarmResponseBody(registraErogazioneFarmResponse @return)
        {
            this.@return = @return;
        }
    }
}
