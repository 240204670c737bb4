/*
 * Declares the request bodies for several service operations as data contracts, which the WCF
 * DataContractSerializer writes as XML elements in the namespace named on each class. Every body
 * starts with the two shared header objects, datiOperatore and datiApplicativo, and then adds the
 * values for its own operation. The Order on each member sets the element sequence on the wire.
 * Callers either use the full constructor, which copies every argument into the field of the same
 * name, or create an empty body and assign the public fields afterwards. Every field is a
 * reference type marked EmitDefaultValue=false, so a field left null is left out of the message
 * rather than sent as a nil element. Nothing here checks or converts a value: each string is sent
 * exactly as set.
 */
namespace PridaLix.CVPServiceDemat_old {
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setAnnullaPrescrizioneRequestBody {
        
        /// <summary>
        /// datiOperatore is Order 0 in every body in this namespace, so it is always the first
        /// child element when present; a null value drops the whole element and its nested members
        /// from the request.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo;
        
        /// <summary>
        /// The identifier is sent as plain text with no format check. Null leaves the element out
        /// entirely, but an empty string is not the default value, so it still produces an empty
        /// element.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string identificativoPrescrizione;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string versione;
        
        /// <summary>
        /// Leaves all four fields null; serializing the body before any are assigned produces an
        /// element with no children, because every member is suppressed by EmitDefaultValue=false.
        /// </summary>
        public setAnnullaPrescrizioneRequestBody() {
        }
        
        /// <summary>
        /// Assigns each argument to its matching field without validation, so null is accepted for
        /// any of them and only removes that element from the serialized request.
        /// </summary>
        public setAnnullaPrescrizioneRequestBody(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string identificativoPrescrizione, string versione) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.identificativoPrescrizione = identificativoPrescrizione;
            this.versione = versione;
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setCambioStatoPrescrizioneRequestBody {
        
        /// <summary>
        /// Orders 0 through 8 fix the exact element sequence for this body. Changing one value
        /// reorders the XML, and the DataContractSerializer expects elements in that sequence when
        /// it reads a message back.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string codStrutturaErogatrice;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string codNazionaleAziendaCup;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string codStatoPrescrizione;
        
        /// <summary>
        /// dataRiferimento is a string, not a DateTime, so the caller has to format the date;
        /// nothing in this class parses or normalizes it.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string dataRiferimento;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string identificativoPrescrizione;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string codiceFiscale;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string versione;
        
        public setCambioStatoPrescrizioneRequestBody() {
        }
        
        /// <summary>
        /// Parameters follow the same sequence as the Order values, so argument position matches
        /// element position. Seven of the nine parameters are strings, so swapping two of them
        /// still compiles but sends each value under the wrong element.
        /// </summary>
        public setCambioStatoPrescrizioneRequestBody(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string codStrutturaErogatrice, string codNazionaleAziendaCup, string codStatoPrescrizione, string dataRiferimento, string identificativoPrescrizione, string codiceFiscale, string versione) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.codStrutturaErogatrice = codStrutturaErogatrice;
            this.codNazionaleAziendaCup = codNazionaleAziendaCup;
            this.codStatoPrescrizione = codStatoPrescrizione;
            this.dataRiferimento = dataRiferimento;
            this.identificativoPrescrizione = identificativoPrescrizione;
            this.codiceFiscale = codiceFiscale;
            this.versione = versione;
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setRegistraAccettazioneRicoveroRequestBody {
        
        /// <summary>
        /// This body carries the most members in this namespace: thirteen, ordered 0 through 12,
        /// with two nested contract objects between the plain strings.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string nrNosologico;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string annoRicovero;
        
        /// <summary>
        /// istitutoRicoveroAmmissione is a nested contract written as a child element with its own
        /// members; a null reference omits that whole subtree.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public PridaLix.CVPServiceDemat_old.istitutoRicoveroAmmissione istitutoRicoveroAmmissione;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string origineRicovero;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string dataAccettazioneRic;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string regimeRicovero;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string codTipoRicoveroOrdinario;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string codMotivoRicovero;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string codTraumatismoIntossicazione;
        
        /// <summary>
        /// pesoNascita is carried as text, so a numeric weight must be converted to a string by the
        /// caller. An empty string still emits an empty element, while null emits nothing.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string pesoNascita;
        
        /// <summary>
        /// The last element (Order 12) holds a nested contract; the field is named
        /// prescrizioneRicovero, and that name, not the type name, is used for the element by
        /// default.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public PridaLix.CVPServiceDemat_old.prescrizioneAccettazioneRicovero prescrizioneRicovero;
        
        public setRegistraAccettazioneRicoveroRequestBody() {
        }
        
        /// <summary>
        /// Of the thirteen parameters, nine are strings, and their order mirrors the Order values;
        /// argument position is the only thing that ties each string to its element.
        /// </summary>
        public setRegistraAccettazioneRicoveroRequestBody(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string nrNosologico, string annoRicovero, PridaLix.CVPServiceDemat_old.istitutoRicoveroAmmissione istitutoRicoveroAmmissione, string origineRicovero, string dataAccettazioneRic, string regimeRicovero, string codTipoRicoveroOrdinario, string codMotivoRicovero, string codTraumatismoIntossicazione, string pesoNascita, PridaLix.CVPServiceDemat_old.prescrizioneAccettazioneRicovero prescrizioneRicovero) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.nrNosologico = nrNosologico;
            this.annoRicovero = annoRicovero;
            this.istitutoRicoveroAmmissione = istitutoRicoveroAmmissione;
            this.origineRicovero = origineRicovero;
            this.dataAccettazioneRic = dataAccettazioneRic;
            this.regimeRicovero = regimeRicovero;
            this.codTipoRicoveroOrdinario = codTipoRicoveroOrdinario;
            this.codMotivoRicovero = codMotivoRicovero;
            this.codTraumatismoIntossicazione = codTraumatismoIntossicazione;
            this.pesoNascita = pesoNascita;
            this.prescrizioneRicovero = prescrizioneRicovero;
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setRegistraErogazioneRicoveroRequestBody {
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo;
        
        /// <summary>
        /// Here the date comes before nrNosologico and annoRicovero (Order 2 versus 3 and 4),
        /// whereas the admission body puts those two at Order 2 and 3. The shared-looking fields
        /// therefore do not share positions across the two bodies.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string dataDimissione;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string nrNosologico;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string annoRicovero;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public PridaLix.CVPServiceDemat_old.repartoDimissioneErogazione repartoDimissione;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string modalitaDimissione;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string riscontroAutoptico;
        
        /// <summary>
        /// nrGiorniDH is a string, so a day count is sent as whatever text the caller supplies,
        /// with no numeric check.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string nrGiorniDH;
        
        /// <summary>
        /// assistito is the final element (Order 9); when it is null, the request carries no nested
        /// patient data.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public PridaLix.CVPServiceDemat_old.assistito assistito;
        
        public setRegistraErogazioneRicoveroRequestBody() {
        }
        
        /// <summary>
        /// Copies all ten arguments into fields in Order sequence with no checks; any null argument
        /// only omits its element.
        /// </summary>
        public setRegistraErogazioneRicoveroRequestBody(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string dataDimissione, string nrNosologico, string annoRicovero, PridaLix.CVPServiceDemat_old.repartoDimissioneErogazione repartoDimissione, string modalitaDimissione, string riscontroAutoptico, string nrGiorniDH, PridaLix.CVPServiceDemat_old.assistito assistito) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.dataDimissione = dataDimissione;
            this.nrNosologico = nrNosologico;
            this.annoRicovero = annoRicovero;
            this.repartoDimissione = repartoDimissione;
            this.modalitaDimissione = modalitaDimissione;
            this.riscontroAutoptico = riscontroAutoptico;
            this.nrGiorniDH = nrGiorniDH;
            this.assistito = assistito;
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setRegistraPrescrizioneRequestBody {
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo;
        
        /// <summary>
        /// The whole prescription is sent as a single string element. If that string contains
        /// markup, the serializer escapes it as text rather than nesting it as child elements.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string prescrizione;
        
        /// <summary>
        /// Every field starts null, so a body built this way sends only the members assigned
        /// afterwards.
        /// </summary>
        public setRegistraPrescrizioneRequestBody() {
        }
        
        /// <summary>
        /// Three arguments map to Orders 0, 1 and 2. This is the only body here with neither a
        /// tipoOperazione nor a versione member.
        /// </summary>
        public setRegistraPrescrizioneRequestBody(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string prescrizione) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.prescrizione = prescrizione;
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setRegistraErogazioneSpecRequestBody {
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo;
        
        /// <summary>
        /// erogazione is one string element, so any structured content inside it is escaped as text
        /// by the serializer.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string erogazione;
        
        /// <summary>
        /// tipoOperazione is free text; this class does not restrict which values are allowed.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string tipoOperazione;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string versione;
        
        /// <summary>
        /// Leaves erogazione, tipoOperazione and versione null until assigned, and null members are
        /// not written.
        /// </summary>
        public setRegistraErogazioneSpecRequestBody() {
        }
        
        /// <summary>
        /// Argument order matches Orders 0 to 4. The last three parameters are all strings, so
        /// their positions must not be swapped.
        /// </summary>
        public setRegistraErogazioneSpecRequestBody(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string erogazione, string tipoOperazione, string versione) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.erogazione = erogazione;
            this.tipoOperazione = tipoOperazione;
            this.versione = versione;
        }
    }
    
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class setRegistraErogazioneFarmRequestBody {
        
        /// <summary>
        /// Same members, Order values and constructor shape as
        /// setRegistraErogazioneSpecRequestBody, but a separate contract type, so an instance of
        /// one cannot be passed where the other is expected.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string erogazione;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string tipoOperazione;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string versione;
        
        public setRegistraErogazioneFarmRequestBody() {
        }
        
        /// <summary>
        /// Copies the five arguments into the fields of the same name with no validation; a null
        /// argument omits its element from the request.
        /// </summary>
        public setRegistraErogazioneFarmRequestBody(PridaLix.CVPServiceDemat_old.datiOperatore datiOperatore, PridaLix.CVPServiceDemat_old.datiApplicativo datiApplicativo, string erogazione, string tipoOperazione, string versione) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.erogazione = erogazione;
            this.tipoOperazione = tipoOperazione;
            this.versione = versione;
        }
    }
}
