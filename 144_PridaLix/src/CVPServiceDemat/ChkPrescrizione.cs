using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace PridaLix.CVPServiceDemat
{
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    [MessageContract(IsWrapped = false)]
    public class chkPrescrizioneRequest
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [MessageBodyMember(Namespace = "www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Name = "chkPrescrizione", Order = 0)]
        public chkPrescrizioneRequestBody Body;

        public chkPrescrizioneRequest()
        {
        }

        public chkPrescrizioneRequest(chkPrescrizioneRequestBody Body)
        {
            this.Body = Body;
        }
    }
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    [DataContract(Namespace = "www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class chkPrescrizioneRequestBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public datiOperatore datiOperatore;

        [DataMember(EmitDefaultValue = false, Order = 1)]
        public datiApplicativo datiApplicativo;

        [DataMember(EmitDefaultValue = false, Order = 2)]
        public assistitoPrescrizione assistito;

        [DataMember(EmitDefaultValue = false, Order = 3)]
        public string tipologia;

        [DataMember(EmitDefaultValue = false, Order = 4)]
        public string dataPrescrizione;

        [DataMember(EmitDefaultValue = false, Order = 5)]
        public string identificativoRicetta;

        [DataMember(EmitDefaultValue = false, Order = 6)]
        public string iup;

        [DataMember(EmitDefaultValue = false, Order = 7)]
        public string codMedicoSostituito;

        [DataMember(EmitDefaultValue = false, Order = 8)]
        public string codMedicoPrescrittore;

        [DataMember(EmitDefaultValue = false, Order = 9)]
        public string codEsenzione;

        [DataMember(EmitDefaultValue = false, Order = 10)]
        public string annotazione;

        [DataMember(EmitDefaultValue = false, Order = 11)]
        public prestazioniPrescritte elencoPrestazioni;

        [DataMember(EmitDefaultValue = false, Order = 12)]
        public string flagCiclica;

        [DataMember(EmitDefaultValue = false, Order = 13)]
        public string codBranca;

        [DataMember(EmitDefaultValue = false, Order = 14)]
        public string relazioneRicovero;

        [DataMember(EmitDefaultValue = false, Order = 15)]
        public string richiestaRicovero;

        [DataMember(EmitDefaultValue = false, Order = 16)]
        public string versione;

        [DataMember(EmitDefaultValue = false, Order = 17)]
        public string tipoRic;

        [DataMember(EmitDefaultValue = false, Order = 18)]
        public string oscuramDati;

        [DataMember(EmitDefaultValue = false, Order = 19)]
        public string ricettaInterna;

        [DataMember(EmitDefaultValue = false, Order = 20)]
        public string tipoVisita;

        [DataMember(EmitDefaultValue = false, Order = 21)]
        public string dispReg;

        [DataMember(EmitDefaultValue = false, Order = 22)]
        public string indicazionePrescr;

        [DataMember(EmitDefaultValue = false, Order = 23)]
        public string classePriorita;

        [DataMember(EmitDefaultValue = false, Order = 24)]
        public string codDiagnosi;

        [DataMember(EmitDefaultValue = false, Order = 25)]
        public string descrizioneDiagnosi;

        [DataMember(EmitDefaultValue = false, Order = 26)]
        public string testata1;

        public chkPrescrizioneRequestBody()
        {
        }

        public chkPrescrizioneRequestBody(datiOperatore datiOperatore, datiApplicativo datiApplicativo, assistitoPrescrizione assistito, string tipologia, string dataPrescrizione, string identificativoRicetta, string iup, string codMedicoSostituito, string codMedicoPrescrittore, string codEsenzione, string annotazione, prestazioniPrescritte elencoPrestazioni, string flagCiclica, string codBranca, string relazioneRicovero, string richiestaRicovero, string versione, string tipoRic, string oscuramDati, string ricettaInterna, string tipoVisita, string dispReg, string indicazionePrescr, string classePriorita, string codDiagnosi, string descrizioneDiagnosi, string testata1)
        {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.assistito = assistito;
            this.tipologia = tipologia;
            this.dataPrescrizione = dataPrescrizione;
            this.identificativoRicetta = identificativoRicetta;
            this.iup = iup;
            this.codMedicoSostituito = codMedicoSostituito;
            this.codMedicoPrescrittore = codMedicoPrescrittore;
            this.codEsenzione = codEsenzione;
            this.annotazione = annotazione;
            this.elencoPrestazioni = elencoPrestazioni;
            this.flagCiclica = flagCiclica;
            this.codBranca = codBranca;
            this.relazioneRicovero = relazioneRicovero;
            this.richiestaRicovero = richiestaRicovero;
            this.versione = versione;
            this.tipoRic = tipoRic;
            this.oscuramDati = oscuramDati;
            this.ricettaInterna = ricettaInterna;
            this.tipoVisita = tipoVisita;
            this.dispReg = dispReg;
            this.indicazionePrescr = indicazionePrescr;
            this.classePriorita = classePriorita;
            this.codDiagnosi = codDiagnosi;
            this.descrizioneDiagnosi = descrizioneDiagnosi;
            this.testata1 = testata1;
        }
    }
    [DebuggerStepThrough]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public class chkPrescrizioneResponse
    {
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [MessageBodyMember(Namespace = "www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Name = "chkPrescrizioneResponse", Order = 0)]
        public chkPrescrizioneResponseBody Body;

        public chkPrescrizioneResponse()
        {
        }

        public chkPrescrizioneResponse(chkPrescrizioneResponseBody Body)
        {
            this.Body = Body;
        }
    }
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    [DataContract(Namespace = "www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public class chkPrescrizioneResponseBody
    {
        [DataMember(EmitDefaultValue = false, Order = 0)]
        public checkPrescrizioneResponse @return;

        public chkPrescrizioneResponseBody()
        {
        }

        public chkPrescrizioneResponseBody(checkPrescrizioneResponse @return)
        {
            this.@return = @return;
        }
    }
}
