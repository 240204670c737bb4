namespace PridaLix.CVPServiceDemat
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.ServiceModel;
    using System.Runtime.Serialization;
    using System.Runtime.CompilerServices;
    using System.CodeDom.Compiler;
    using System.ComponentModel;

    [MessageContract(IsWrapped=false), DebuggerStepThrough, GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced)]
    public class setAnnullaErogazioneFarmRequest
    {
        [MessageBodyMember(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0, Name="setAnnullaErogazioneFarm")]
        public setAnnullaErogazioneFarmRequestBody Body;
        public setAnnullaErogazioneFarmRequest()
        {
        }

        public setAnnullaErogazioneFarmRequest(setAnnullaErogazioneFarmRequestBody Body)
        {
            this.Body = Body;
        }
    }

    [DebuggerStepThrough, GeneratedCode("System.ServiceModel", "4.0.0.0"), DataContract(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/"), EditorBrowsable(EditorBrowsableState.Advanced)]
    public class setAnnullaErogazioneFarmRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public datiOperatore datiOperatore;
        [DataMember(EmitDefaultValue=false, Order=1)]
        public datiApplicativo datiApplicativo;
        [DataMember(EmitDefaultValue=false, Order=2)]
        public string IUP;
        [DataMember(EmitDefaultValue=false, Order=3)]
        public string versione;
        [DataMember(EmitDefaultValue=false, Order=4)]
        public string codAnnullamento;
        public setAnnullaErogazioneFarmRequestBody()
        {
        }

        public setAnnullaErogazioneFarmRequestBody(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string IUP, string versione, string codAnnullamento)
        {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.IUP = IUP;
            this.versione = versione;
            this.codAnnullamento = codAnnullamento;
        }
    }

    [MessageContract(IsWrapped=false), DebuggerStepThrough, GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced)]
    public class setAnnullaErogazioneFarmResponse
    {
        [MessageBodyMember(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0, Name="setAnnullaErogazioneFarmResponse")]
        public setAnnullaErogazioneFarmResponseBody Body;
        public setAnnullaErogazioneFarmResponse()
        {
        }

        public setAnnullaErogazioneFarmResponse(setAnnullaErogazioneFarmResponseBody Body)
        {
            this.Body = Body;
        }
    }

    [DebuggerStepThrough, GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), DataContract(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class setAnnullaErogazioneFarmResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public annullaErogazioneFarmResponse @return;
        public setAnnullaErogazioneFarmResponseBody()
        {
        }

        public setAnnullaErogazioneFarmResponseBody(annullaErogazioneFarmResponse @return)
        {
            this.@return = @return;
        }
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), MessageContract(IsWrapped=false), DebuggerStepThrough]
    public class setAnnullaErogazioneSpecRequest
    {
        [MessageBodyMember(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0, Name="setAnnullaErogazioneSpec")]
        public setAnnullaErogazioneSpecRequestBody Body;
        public setAnnullaErogazioneSpecRequest()
        {
        }

        public setAnnullaErogazioneSpecRequest(setAnnullaErogazioneSpecRequestBody Body)
        {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/"), DebuggerStepThrough, GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced)]
    public class setAnnullaErogazioneSpecRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public datiOperatore datiOperatore;
        [DataMember(EmitDefaultValue=false, Order=1)]
        public datiApplicativo datiApplicativo;
        [DataMember(EmitDefaultValue=false, Order=2)]
        public string IUP;
        [DataMember(EmitDefaultValue=false, Order=3)]
        public elencoPrestazioniErog elencoPrestazioniErog;
        [DataMember(EmitDefaultValue=false, Order=4)]
        public string versione;
        [DataMember(EmitDefaultValue=false, Order=5)]
        public string codAnnullamento;
        public setAnnullaErogazioneSpecRequestBody()
        {
        }

        public setAnnullaErogazioneSpecRequestBody(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string IUP, elencoPrestazioniErog elencoPrestazioniErog, string versione, string codAnnullamento)
        {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.IUP = IUP;
            this.elencoPrestazioniErog = elencoPrestazioniErog;
            this.versione = versione;
            this.codAnnullamento = codAnnullamento;
        }
    }

    [MessageContract(IsWrapped=false), DebuggerStepThrough, GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced)]
    public class setAnnullaErogazioneSpecResponse
    {
        [MessageBodyMember(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0, Name="setAnnullaErogazioneSpecResponse")]
        public setAnnullaErogazioneSpecResponseBody Body;
        public setAnnullaErogazioneSpecResponse()
        {
        }

        public setAnnullaErogazioneSpecResponse(setAnnullaErogazioneSpecResponseBody Body)
        {
            this.Body = Body;
        }
    }

    [DataContract(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/"), EditorBrowsable(EditorBrowsableState.Advanced), GeneratedCode("System.ServiceModel", "4.0.0.0"), DebuggerStepThrough]
    public class setAnnullaErogazioneSpecResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public annullaErogazioneSpecResponse @return;
        public setAnnullaErogazioneSpecResponseBody()
        {
        }

        public setAnnullaErogazioneSpecResponseBody(annullaErogazioneSpecResponse @return)
        {
            this.@return = @return;
        }
    }

    [DataContract(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/"), DebuggerStepThrough, GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced)]
    public class setAnnullaPrescrizioneRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public datiOperatore datiOperatore;
        [DataMember(EmitDefaultValue=false, Order=1)]
        public datiApplicativo datiApplicativo;
        [DataMember(EmitDefaultValue=false, Order=2)]
        public string identificativoPrescrizione;
        [DataMember(EmitDefaultValue=false, Order=3)]
        public string versione;
        public setAnnullaPrescrizioneRequestBody()
        {
        }

        public setAnnullaPrescrizioneRequestBody(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string identificativoPrescrizione, string versione)
        {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.identificativoPrescrizione = identificativoPrescrizione;
            this.versione = versione;
        }
    }

    [DataContract(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/"), DebuggerStepThrough, GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced)]
    public class setAnnullaPrescrizioneResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public annullaPrescrizioneResponse @return;
        public setAnnullaPrescrizioneResponseBody()
        {
        }

        public setAnnullaPrescrizioneResponseBody(annullaPrescrizioneResponse @return)
        {
            this.@return = @return;
        }
    }

    [DebuggerStepThrough, GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), DataContract(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class getPrescrizioniIdentificateRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public datiOperatore datiOperatore;
        [DataMember(EmitDefaultValue=false, Order=1)]
        public datiApplicativo datiApplicativo;
        [DataMember(EmitDefaultValue=false, Order=2)]
        public string codStruttErog;
        [DataMember(EmitDefaultValue=false, Order=3)]
        public string codFiscale;
        [DataMember(EmitDefaultValue=false, Order=4)]
        public string codPrescrittore;
        [DataMember(EmitDefaultValue=false, Order=5)]
        public string statoPrescr;
        [DataMember(EmitDefaultValue=false, Order=6)]
        public string tipoPrescr;
        [DataMember(EmitDefaultValue=false, Order=7)]
        public string dataEmissioneDal;
        [DataMember(EmitDefaultValue=false, Order=8)]
        public string dataEmissioneAl;
        [DataMember(EmitDefaultValue=false, Order=9)]
        public string dataErogazioneDal;
        [DataMember(EmitDefaultValue=false, Order=10)]
        public string dataErogazioneAl;
        [DataMember(EmitDefaultValue=false, Order=11)]
        public string versione;
        public getPrescrizioniIdentificateRequestBody()
        {
        }

        public getPrescrizioniIdentificateRequestBody(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codStruttErog, string codFiscale, string codPrescrittore, string statoPrescr, string tipoPrescr, string dataEmissioneDal, string dataEmissioneAl, string dataErogazioneDal, string dataErogazioneAl, string versione)
        {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.codStruttErog = codStruttErog;
            this.codFiscale = codFiscale;
            this.codPrescrittore = codPrescrittore;
            this.statoPrescr = statoPrescr;
            this.tipoPrescr = tipoPrescr;
            this.dataEmissioneDal = dataEmissioneDal;
            this.dataEmissioneAl = dataEmissioneAl;
            this.dataErogazioneDal = dataErogazioneDal;
            this.dataErogazioneAl = dataErogazioneAl;
            this.versione = versione;
        }
    }

    [DataContract(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/"), DebuggerStepThrough, EditorBrowsable(EditorBrowsableState.Advanced), GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class getPrescrizioniIdentificateResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public prescrizioniIdentificateResponse @return;
        public getPrescrizioniIdentificateResponseBody()
        {
        }

        public getPrescrizioniIdentificateResponseBody(prescrizioniIdentificateResponse @return)
        {
            this.@return = @return;
        }
    }

    [DebuggerStepThrough, GeneratedCode("System.ServiceModel", "4.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced), MessageContract(IsWrapped=false)]
    public class getPrescrizioniIdentificateResponse
    {
        [MessageBodyMember(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0, Name="getPrescrizioniIdentificateResponse")]
        public getPrescrizioniIdentificateResponseBody Body;
        public getPrescrizioniIdentificateResponse()
        {
        }

        public getPrescrizioniIdentificateResponse(getPrescrizioniIdentificateResponseBody Body)
        {
            this.Body = Body;
        }
    }
}
