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
    public class setRegistraErogazioneSpecRequest
    {
        [MessageBodyMember(Namespace = "www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Name = "setRegistraErogazioneSpec", Order = 0)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public setRegistraErogazioneSpecRequestBody Body;

        public setRegistraErogazioneSpecRequest()
        {
        }

        public setRegistraErogazioneSpecRequest(setRegistraErogazioneSpecRequestBody Body)
        {
            this.Body = Body;
        }
    }
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [DataContract(Namespace = "www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [DebuggerStepThrough]
    public class setRegistraErogazioneSpecRequestBody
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

        public setRegistraErogazioneSpecRequestBody()
        {
        }

        public setRegistraErogazioneSpecRequestBody(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string erogazione, string tipoOperazione, string versione, string idTiket, prescrizioneDiff prescrizioneDiff, bool oscurato)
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
    [MessageContract(IsWrapped = false)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class setRegistraErogazioneSpecResponse
    {
        [MessageBodyMember(Namespace = "www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Name = "setRegistraErogazioneSpecResponse", Order = 0)]
        public setRegistraErogazioneSpecResponseBody Body;

        public setRegistraErogazioneSpecResponse()
        {
        }

        public setRegistraErogazioneSpecResponse(setRegistraErogazioneSpecResponseBody Body)
        {
            this.Body = Body;
        }
    }
    [DebuggerStepThrough]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DataContract(Namespace = "www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class setRegistraErogazioneSpecResponseBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public registraErogazioneSpecResponse @return;

        public setRegistraErogazioneSpecResponseBody()
        {
        }

        public setRegistraErogazioneSpecResponseBody(registraErogazioneSpecResponse @return)
        {
            this.@return = @return;
        }
    }
}
