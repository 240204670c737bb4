/*
 * Five XML-serializable classes carry the data of a web service exchange.
 * inputAggiornaConsensiIniBean holds seven strings that are sent out. resultBean is the response
 * root: it holds a code, a byte template, an optional integer and arrays of resultConsensiBean and
 * resultOggettoBean, and each resultConsensiBean holds an array of resultDatoAccessorioBean. Every
 * public property wraps a private backing field, and its setter stores the value and then raises
 * PropertyChanged with a name returned by oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB. The
 * Order values fix the element sequence XmlSerializer writes, and the two Specified flags decide
 * whether their value-type elements appear at all.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Calsavio.FSE.ConsensiService
{
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [global::System.SerializableAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="it.insielmercato.mgc.ws.action")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class inputAggiornaConsensiIniBean : object, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Backing field for idPaziente, null until assigned. The attribute sets no IsNullable, so
        /// XmlSerializer leaves a null string element out of the output instead of writing it as
        /// nil.
        /// </summary>
        private string idPazienteField;
        
        private string strutturaField;
        
        private string operatorIdField;
        
        private string requestorIdField;
        
        private string subjectRoleField;
        
        private string idDisclosureField;
        
        /// <summary>
        /// tokenField carries Order=6, so its element is written after the six other request
        /// elements.
        /// </summary>
        private string tokenField;
        
        /// <summary>
        /// Head of the subscriber delegate chain; null means no handler is attached. Delegates are
        /// immutable, so the add and remove accessors replace this reference with a new chain
        /// rather than altering the existing one.
        /// </summary>
        private global::System.ComponentModel.PropertyChangedEventHandler propertyChangedField;

        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string idPaziente {
            // The getter returns the stored reference as is, with no default substituted, so an
            // unassigned property reads as null.
            get {
                return this.idPazienteField;
            }
            set {
                // There is no equality check. Assigning the same value again still raises
                // PropertyChanged, and deserialization calls this setter once per element it
                // reads, which does nothing while no handler is attached.
                this.idPazienteField = value;
                // The notification comes after the store, so a handler that reads idPaziente
                // inside the callback already sees the new value.
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(1025859553 << 4 ^ -766137178));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string struttura {
            get {
                return this.strutturaField;
            }
            set {
                this.strutturaField = value;
                // Each setter passes its own argument to JEMpfXBQAB and uses the result as the
                // PropertyChangedEventArgs name. A handler that filters on the property name
                // therefore depends on what that call returns for this setter.
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(-1335162221 ^ -1335140787));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string operatorId {
            get {
                return this.operatorIdField;
            }
            set {
                this.operatorIdField = value;
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(-850467757 ^ -850480403));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public string requestorId {
            get {
                return this.requestorIdField;
            }
            set {
                this.requestorIdField = value;
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(~1484829133 ^ -1484842298));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        public string subjectRole {
            get {
                return this.subjectRoleField;
            }
            set {
                this.subjectRoleField = value;
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(~-1008623108 ^ 1008601869));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=5)]
        public string idDisclosure {
            get {
                return this.idDisclosureField;
            }
            set {
                this.idDisclosureField = value;
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(1899955656 ^ 1899974922));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=6)]
        public string token {
            get {
                return this.tokenField;
            }
            set {
                this.tokenField = value;
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(unchecked(-1002048685 + 315276347) ^ -686752848));
            }
        }
        
        /// <summary>
        /// Custom accessors replace the compiler's default event field so that concurrent subscribe
        /// and unsubscribe calls cannot overwrite each other's handlers, and no lock object is
        /// needed.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                // Snapshot of the current chain. If another thread replaces the field before the
                // CompareExchange below, this snapshot is stale and the loop tries again.
                global::System.ComponentModel.PropertyChangedEventHandler c = this.propertyChangedField;
                global::System.ComponentModel.PropertyChangedEventHandler d;
                do {
                    d = c;
                    // Delegate.Combine with a null d returns value itself, so the first subscriber
                    // becomes the whole chain.
                    global::System.ComponentModel.PropertyChangedEventHandler e = ((global::System.ComponentModel.PropertyChangedEventHandler)(global::System.Delegate.Combine(d, value)));
                    // CompareExchange installs e only if the field still equals d, and it returns
                    // what the field held. Example: threads A and B both read chain X. A installs
                    // X+a first. B's exchange then returns X+a, which differs from its d of X, so
                    // B loops and builds X+a+b instead of discarding A's handler.
                    c = global::System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, e, d);
                }
                while ((object.ReferenceEquals(c, d) == false));
            }
            // Removal uses the same retry loop. Removing a handler that was never attached
            // produces an unchanged chain, and the single exchange succeeds.
            remove {
                global::System.ComponentModel.PropertyChangedEventHandler c = this.propertyChangedField;
                global::System.ComponentModel.PropertyChangedEventHandler d;
                do {
                    d = c;
                    // Delegate.Remove drops the last occurrence of value. Removing the only
                    // handler yields null, which restores the state RaisePropertyChanged treats as
                    // no subscribers.
                    global::System.ComponentModel.PropertyChangedEventHandler e = ((global::System.ComponentModel.PropertyChangedEventHandler)(global::System.Delegate.Remove(d, value)));
                    c = global::System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, e, d);
                }
                while ((object.ReferenceEquals(c, d) == false));
            }
        }
        
        /// <summary>
        /// Protected, so a derived class can raise the event for its own members. Every setter here
        /// calls it right after writing its field.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            // The field is copied to a local before the null test. A concurrent remove that sets
            // the field to null after the test therefore cannot cause a NullReferenceException,
            // though a handler removed in that window may still run once.
            global::System.ComponentModel.PropertyChangedEventHandler c = this.propertyChangedField;
            if ((c != null)) {
                // Handlers run synchronously on the setter's thread. An exception from a handler
                // propagates out of the setter after the new value has already been stored.
                c(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [global::System.SerializableAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="it.insielmercato.mgc.ws.action")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class resultOggettoBean : object, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// The three fields of resultOggettoBean map to elements with Order 0 to 2. Serialization
        /// writes them in that sequence.
        /// </summary>
        private string idOggettoField;
        
        private string tipoOggettoField;
        
        private string codeField;
        
        /// <summary>
        /// Subscriber chain for this object only; each result object keeps its own independent list
        /// of handlers.
        /// </summary>
        private global::System.ComponentModel.PropertyChangedEventHandler propertyChangedField;
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string idOggetto {
            get {
                // Returns whatever was deserialized or assigned, including an empty string, with
                // no trimming or validation.
                return this.idOggettoField;
            }
            set {
                // Any string, null included, is accepted and announced; nothing checks its
                // content.
                this.idOggettoField = value;
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(2001503782 ^ 2001523878));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string tipoOggetto {
            get {
                return this.tipoOggettoField;
            }
            set {
                this.tipoOggettoField = value;
                // The name passed here comes from its own JEMpfXBQAB argument, separate from the
                // one used by idOggetto.
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(1280366778 ^ 1280347102));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(949382549 ^ 949369667));
            }
        }
        
        /// <summary>
        /// Same compare-and-swap accessors as the request class. Without contention each loop body
        /// runs exactly once, because the exchange returns the value just read.
        /// </summary>
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                global::System.ComponentModel.PropertyChangedEventHandler c = this.propertyChangedField;
                global::System.ComponentModel.PropertyChangedEventHandler d;
                do {
                    d = c;
                    // Combine appends value at the end of the chain, so handlers run in
                    // subscription order when the event is raised.
                    global::System.ComponentModel.PropertyChangedEventHandler e = ((global::System.ComponentModel.PropertyChangedEventHandler)(global::System.Delegate.Combine(d, value)));
                    c = global::System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, e, d);
                }
                while ((object.ReferenceEquals(c, d) == false));
            }
            remove {
                global::System.ComponentModel.PropertyChangedEventHandler c = this.propertyChangedField;
                global::System.ComponentModel.PropertyChangedEventHandler d;
                do {
                    d = c;
                    // If value appears more than once in the chain, one call removes only one
                    // occurrence; the handler keeps firing until it is removed as often as it was
                    // added.
                    global::System.ComponentModel.PropertyChangedEventHandler e = ((global::System.ComponentModel.PropertyChangedEventHandler)(global::System.Delegate.Remove(d, value)));
                    c = global::System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, e, d);
                }
                while ((object.ReferenceEquals(c, d) == false));
            }
        }
        
        /// <summary>
        /// Protected helper used by the three setters above. It creates a new
        /// PropertyChangedEventArgs only when at least one handler is attached.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler c = this.propertyChangedField;
            if ((c != null)) {
                c(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [global::System.SerializableAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="it.insielmercato.mgc.ws.action")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class resultDatoAccessorioBean : object, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// The three strings of resultDatoAccessorioBean are written in declaration order, matching
        /// Order 0 to 2. These items reach callers through the datiAccessori array of
        /// resultConsensiBean.
        /// </summary>
        private string idDatoAccessorioField;
        
        private string valoreDatoAccessorioField;
        
        private string descrDatoAccessorioField;
        
        /// <summary>
        /// Per-instance chain, so subscribing to a resultConsensiBean does not report changes made
        /// to the items inside its datiAccessori array.
        /// </summary>
        private global::System.ComponentModel.PropertyChangedEventHandler propertyChangedField;
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string idDatoAccessorio {
            get {
                return this.idDatoAccessorioField;
            }
            set {
                this.idDatoAccessorioField = value;
                // The property-changed name is computed on each assignment rather than cached in a
                // field.
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(-203156624 >> 2 ^ -50769346));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string valoreDatoAccessorio {
            get {
                return this.valoreDatoAccessorioField;
            }
            set {
                // The value is stored before notification, like every setter in this file.
                this.valoreDatoAccessorioField = value;
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(-302844782 ^ -1860772131 ^ 2095349065));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string descrDatoAccessorio {
            get {
                return this.descrDatoAccessorioField;
            }
            set {
                this.descrDatoAccessorioField = value;
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(536509673 ^ 536488923));
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                global::System.ComponentModel.PropertyChangedEventHandler c = this.propertyChangedField;
                global::System.ComponentModel.PropertyChangedEventHandler d;
                do {
                    d = c;
                    global::System.ComponentModel.PropertyChangedEventHandler e = ((global::System.ComponentModel.PropertyChangedEventHandler)(global::System.Delegate.Combine(d, value)));
                    c = global::System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, e, d);
                }
                while ((object.ReferenceEquals(c, d) == false));
            }
            remove {
                // The removal loop retries only when another thread changed the chain between the
                // read and the exchange.
                global::System.ComponentModel.PropertyChangedEventHandler c = this.propertyChangedField;
                global::System.ComponentModel.PropertyChangedEventHandler d;
                do {
                    d = c;
                    global::System.ComponentModel.PropertyChangedEventHandler e = ((global::System.ComponentModel.PropertyChangedEventHandler)(global::System.Delegate.Remove(d, value)));
                    c = global::System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, e, d);
                }
                while ((object.ReferenceEquals(c, d) == false));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler c = this.propertyChangedField;
            if ((c != null)) {
                // Handlers get this instance as sender, so one handler attached to several
                // accessory items can tell them apart.
                c(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [global::System.SerializableAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="it.insielmercato.mgc.ws.action")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class resultConsensiBean : object, global::System.ComponentModel.INotifyPropertyChanged {
        
        private string codiceDichField;
        
        private string descBreveDichField;
        
        private string descrizioneTipoField;
        
        private string dichiaranteField;
        
        /// <summary>
        /// fineValiditaField is a value type and cannot be null. When the element is absent it
        /// keeps default(DateTime), which is DateTime.MinValue.
        /// </summary>
        private System.DateTime fineValiditaField;
        
        /// <summary>
        /// Companion flag. XmlSerializer uses a bool member with the Specified suffix to tell a
        /// missing fineValidita from a present one.
        /// </summary>
        private bool fineValiditaFieldSpecified;
        
        /// <summary>
        /// modificabileField and oscurabileTipoField are strings rather than bools, so their text
        /// is kept exactly as received, with no parsing.
        /// </summary>
        private string modificabileField;
        
        private string noteField;
        
        private string oscurabileTipoField;
        
        private string tipoField;
        
        private string valoreField;
        
        /// <summary>
        /// Null when the response contained no datiAccessori elements; otherwise it holds one entry
        /// per element read.
        /// </summary>
        private resultDatoAccessorioBean[] datiAccessoriField;
        
        private global::System.ComponentModel.PropertyChangedEventHandler propertyChangedField;
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string codiceDich {
            get {
                return this.codiceDichField;
            }
            set {
                this.codiceDichField = value;
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(1849264124 ^ 1849282720));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string descBreveDich {
            get {
                return this.descBreveDichField;
            }
            set {
                this.descBreveDichField = value;
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(-850467757 ^ -850480345));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=2)]
        public string descrizioneTipo {
            get {
                return this.descrizioneTipoField;
            }
            set {
                this.descrizioneTipoField = value;
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(-943806563 ^ -943788017));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public string dichiarante {
            get {
                return this.dichiaranteField;
            }
            set {
                this.dichiaranteField = value;
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(1025859553 << 4 ^ -766136860));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=4)]
        public System.DateTime fineValidita {
            // Reading fineValidita without checking fineValiditaSpecified can return
            // DateTime.MinValue for an entry that lacked the element.
            get {
                return this.fineValiditaField;
            }
            // Setting the date does not set fineValiditaSpecified. Code that builds an object for
            // serialization must set both, or the date is left out of the XML.
            set {
                this.fineValiditaField = value;
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(-974768601 ^ -974757485));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fineValiditaSpecified {
            // XmlIgnore keeps this flag out of the XML itself. XmlSerializer sets it to true when
            // it reads a fineValidita element.
            get {
                return this.fineValiditaFieldSpecified;
            }
            set {
                // Changing only the flag raises its own PropertyChanged, separate from the date's
                // notification.
                this.fineValiditaFieldSpecified = value;
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(unchecked(-246433141 - 1070602570) ^ -1317013871));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=5)]
        public string modificabile {
            get {
                return this.modificabileField;
            }
            set {
                this.modificabileField = value;
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(-974768601 ^ -974756553));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=6)]
        public string note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(2062159632 ^ 2062178542));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=7)]
        public string oscurabileTipo {
            get {
                return this.oscurabileTipoField;
            }
            set {
                this.oscurabileTipoField = value;
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(-302844782 ^ -1860772131 ^ 2095346245));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=8)]
        public string tipo {
            get {
                return this.tipoField;
            }
            set {
                this.tipoField = value;
                // Like the other string members, tipo is stored without checking its content
                // against any fixed set of values.
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(unchecked(-1903411692 + -1915475727) ^ 476069679));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=9)]
        public string valore {
            get {
                return this.valoreField;
            }
            set {
                this.valoreField = value;
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(unchecked(-(-1203313597)) ^ 1203318747));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute("datiAccessori", Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=10)]
        public resultDatoAccessorioBean[] datiAccessori {
            get {
                // Returns the live array, not a copy. Changing an item through it goes unnoticed
                // by PropertyChanged subscribers.
                return this.datiAccessoriField;
            }
            set {
                // Each item becomes its own datiAccessori element directly under this one, with no
                // wrapper, because XmlElement rather than XmlArray is applied. IsNullable=true
                // writes a null item as an element marked xsi:nil instead of skipping it.
                this.datiAccessoriField = value;
                // Only replacing the whole array raises the event; assigning into an index of the
                // existing array does not pass through this setter.
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(407814287 << 6 ^ 330332110));
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                global::System.ComponentModel.PropertyChangedEventHandler c = this.propertyChangedField;
                global::System.ComponentModel.PropertyChangedEventHandler d;
                do {
                    d = c;
                    global::System.ComponentModel.PropertyChangedEventHandler e = ((global::System.ComponentModel.PropertyChangedEventHandler)(global::System.Delegate.Combine(d, value)));
                    c = global::System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, e, d);
                }
                while ((object.ReferenceEquals(c, d) == false));
            }
            remove {
                global::System.ComponentModel.PropertyChangedEventHandler c = this.propertyChangedField;
                global::System.ComponentModel.PropertyChangedEventHandler d;
                do {
                    d = c;
                    global::System.ComponentModel.PropertyChangedEventHandler e = ((global::System.ComponentModel.PropertyChangedEventHandler)(global::System.Delegate.Remove(d, value)));
                    c = global::System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, e, d);
                }
                while ((object.ReferenceEquals(c, d) == false));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler c = this.propertyChangedField;
            if ((c != null)) {
                // Synchronous call; a slow handler delays the setter, and during deserialization
                // it delays the reader as well.
                c(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [global::System.SerializableAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace="it.insielmercato.mgc.ws.action")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class resultBean : object, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// codeField is the first element of resultBean (Order=0), ahead of the consensi array.
        /// </summary>
        private string codeField;
        
        private resultConsensiBean[] consensiField;
        
        /// <summary>
        /// Raw bytes of template; null when the element is absent.
        /// </summary>
        private byte[] templateField;
        
        /// <summary>
        /// Value type that defaults to 0 when the element is absent. valueSpecified is what tells a
        /// 0 sent by the service apart from a missing element.
        /// </summary>
        private int valueField;
        
        private bool valueFieldSpecified;
        
        /// <summary>
        /// Like consensi, each array item is written as a sibling oggetto element with no wrapper.
        /// </summary>
        private resultOggettoBean[] oggettoField;
        
        private string disclosuresIdCurrentField;
        
        private string disclosuresIdPastField;
        
        private global::System.ComponentModel.PropertyChangedEventHandler propertyChangedField;
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(1837434598 ^ 1837453360));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute("consensi", Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=1)]
        public resultConsensiBean[] consensi {
            get {
                return this.consensiField;
            }
            set {
                this.consensiField = value;
                // Replacing consensi raises the event once, however many entries the new array
                // has.
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(-2085672043 ^ 525743483 ^ -1661385000));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="base64Binary", Order=2)]
        public byte[] template {
            // Returns the same byte array reference. A caller that edits the bytes changes this
            // object without raising PropertyChanged.
            get {
                return this.templateField;
            }
            set {
                // Because DataType is base64Binary, XmlSerializer writes the bytes as base64 text
                // and decodes that text on read; for example, the bytes 1, 2, 3 appear as AQID.
                this.templateField = value;
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(unchecked(1729012540 - 479873729) ^ 1249116209));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=3)]
        public int value {
            get {
                return this.valueField;
            }
            set {
                // As with fineValidita, valueSpecified must also be set to true, or the integer is
                // omitted when serialized.
                this.valueField = value;
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(unchecked(1211614279 + -1885110069) ^ -673505972));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool valueSpecified {
            // XmlIgnore keeps this flag out of the XML. It turns true only when a value element
            // was read or the caller sets it.
            get {
                return this.valueFieldSpecified;
            }
            set {
                this.valueFieldSpecified = value;
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(-449152420 ^ -449174992));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute("oggetto", Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=4)]
        public resultOggettoBean[] oggetto {
            get {
                return this.oggettoField;
            }
            // Receives the oggetto array built by the deserializer. Null items come from elements
            // marked xsi:nil, because IsNullable=true.
            set {
                this.oggettoField = value;
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(95303042 ^ 95314350));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=5)]
        public string disclosuresIdCurrent {
            // disclosuresIdCurrent and disclosuresIdPast are plain strings placed after all the
            // arrays, at Order 5 and 6.
            get {
                return this.disclosuresIdCurrentField;
            }
            set {
                this.disclosuresIdCurrentField = value;
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(-755761876 ^ -755784288));
            }
        }
        
        /// <remarks/>
        [global::System.Xml.Serialization.XmlElementAttribute(Form=global::System.Xml.Schema.XmlSchemaForm.Unqualified, Order=6)]
        public string disclosuresIdPast {
            get {
                return this.disclosuresIdPastField;
            }
            set {
                this.disclosuresIdPastField = value;
                // The last member in element order; its notification behaves like every other
                // setter.
                this.RaisePropertyChanged(oDKw6OfO2QIiTAKHxFP.c5dOsQfNnSBZHGDVAqu.JEMpfXBQAB(-1555356203 ^ -1555333779));
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                global::System.ComponentModel.PropertyChangedEventHandler c = this.propertyChangedField;
                global::System.ComponentModel.PropertyChangedEventHandler d;
                do {
                    d = c;
                    global::System.ComponentModel.PropertyChangedEventHandler e = ((global::System.ComponentModel.PropertyChangedEventHandler)(global::System.Delegate.Combine(d, value)));
                    // The loop ends only when the exchange confirms that e replaced exactly the
                    // chain that was combined into it.
                    c = global::System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, e, d);
                }
                while ((object.ReferenceEquals(c, d) == false));
            }
            remove {
                global::System.ComponentModel.PropertyChangedEventHandler c = this.propertyChangedField;
                global::System.ComponentModel.PropertyChangedEventHandler d;
                do {
                    d = c;
                    global::System.ComponentModel.PropertyChangedEventHandler e = ((global::System.ComponentModel.PropertyChangedEventHandler)(global::System.Delegate.Remove(d, value)));
                    c = global::System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, e, d);
                }
                while ((object.ReferenceEquals(c, d) == false));
            }
        }
        
        /// <summary>
        /// Protected raiser shared by the seven setters of resultBean.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler c = this.propertyChangedField;
            // Testing the local copy, not the field, keeps the check and the call consistent even
            // if another thread removes handlers concurrently.
            if ((c != null)) {
                c(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
