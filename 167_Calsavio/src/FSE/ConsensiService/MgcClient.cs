namespace Calsavio.FSE.ConsensiService
{

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MgcClient : System.ServiceModel.ClientBase<Mgc>, Mgc
    {
        public MgcClient()
        {
            ProtectionRuntime.Bootstrap.Initialize();
        }
        
        public MgcClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
            ProtectionRuntime.Bootstrap.Initialize();
        }
        
        public MgcClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
            ProtectionRuntime.Bootstrap.Initialize();
        }
        
        public MgcClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
            ProtectionRuntime.Bootstrap.Initialize();
        }

        public MgcClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
            ProtectionRuntime.Bootstrap.Initialize();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConsensiService.statoConsensoResponse ConsensiService.Mgc.statoConsenso(ConsensiService.statoConsensoRequest request)
        {
            return base.Channel.statoConsenso(request);
        }
        
        public Calsavio.FSE.ConsensiService.resultBean statoConsenso(Calsavio.FSE.ConsensiService.inpuntBean arg0)
        {
            Calsavio.FSE.ConsensiService.statoConsensoRequest inValue = new Calsavio.FSE.ConsensiService.statoConsensoRequest();
            inValue.arg0 = arg0;
            Calsavio.FSE.ConsensiService.statoConsensoResponse retVal = ((Calsavio.FSE.ConsensiService.Mgc)(this)).statoConsenso(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConsensiService.ricercaConsensiResponse ConsensiService.Mgc.ricercaConsensi(ConsensiService.ricercaConsensiRequest request)
        {
            return base.Channel.ricercaConsensi(request);
        }
        
        public Calsavio.FSE.ConsensiService.resultBean ricercaConsensi(Calsavio.FSE.ConsensiService.inpuntBean arg0)
        {
            Calsavio.FSE.ConsensiService.ricercaConsensiRequest inValue = new Calsavio.FSE.ConsensiService.ricercaConsensiRequest();
            inValue.arg0 = arg0;
            Calsavio.FSE.ConsensiService.ricercaConsensiResponse retVal = ((Calsavio.FSE.ConsensiService.Mgc)(this)).ricercaConsensi(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConsensiService.creazioneCDAResponse ConsensiService.Mgc.creazioneCDA(ConsensiService.creazioneCDARequest request)
        {
            return base.Channel.creazioneCDA(request);
        }
        
        public Calsavio.FSE.ConsensiService.resultBean creazioneCDA(Calsavio.FSE.ConsensiService.inpuntBean arg0)
        {
            Calsavio.FSE.ConsensiService.creazioneCDARequest inValue = new Calsavio.FSE.ConsensiService.creazioneCDARequest();
            inValue.arg0 = arg0;
            Calsavio.FSE.ConsensiService.creazioneCDAResponse retVal = ((Calsavio.FSE.ConsensiService.Mgc)(this)).creazioneCDA(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConsensiService.aquisisciVisibilitaResponse ConsensiService.Mgc.aquisisciVisibilita(ConsensiService.aquisisciVisibilitaRequest request)
        {
            return base.Channel.aquisisciVisibilita(request);
        }
        
        public Calsavio.FSE.ConsensiService.resultBean aquisisciVisibilita(Calsavio.FSE.ConsensiService.inpuntBean arg0)
        {
            Calsavio.FSE.ConsensiService.aquisisciVisibilitaRequest inValue = new Calsavio.FSE.ConsensiService.aquisisciVisibilitaRequest();
            inValue.arg0 = arg0;
            Calsavio.FSE.ConsensiService.aquisisciVisibilitaResponse retVal = ((Calsavio.FSE.ConsensiService.Mgc)(this)).aquisisciVisibilita(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConsensiService.oscuraOggettoResponse ConsensiService.Mgc.oscuraOggetto(ConsensiService.oscuraOggettoRequest request)
        {
            return base.Channel.oscuraOggetto(request);
        }
        
        public Calsavio.FSE.ConsensiService.resultBean oscuraOggetto(Calsavio.FSE.ConsensiService.inpuntBean arg0)
        {
            Calsavio.FSE.ConsensiService.oscuraOggettoRequest inValue = new Calsavio.FSE.ConsensiService.oscuraOggettoRequest();
            inValue.arg0 = arg0;
            Calsavio.FSE.ConsensiService.oscuraOggettoResponse retVal = ((Calsavio.FSE.ConsensiService.Mgc)(this)).oscuraOggetto(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConsensiService.copiaConsensiResponse ConsensiService.Mgc.copiaConsensi(ConsensiService.copiaConsensiRequest request)
        {
            return base.Channel.copiaConsensi(request);
        }
        
        public Calsavio.FSE.ConsensiService.resultBean copiaConsensi(Calsavio.FSE.ConsensiService.inpuntBean arg0)
        {
            Calsavio.FSE.ConsensiService.copiaConsensiRequest inValue = new Calsavio.FSE.ConsensiService.copiaConsensiRequest();
            inValue.arg0 = arg0;
            Calsavio.FSE.ConsensiService.copiaConsensiResponse retVal = ((Calsavio.FSE.ConsensiService.Mgc)(this)).copiaConsensi(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConsensiService.registraDocumentoFirmatoResponse ConsensiService.Mgc.registraDocumentoFirmato(ConsensiService.registraDocumentoFirmatoRequest request)
        {
            return base.Channel.registraDocumentoFirmato(request);
        }
        
        public Calsavio.FSE.ConsensiService.resultBean registraDocumentoFirmato(Calsavio.FSE.ConsensiService.inpuntBean arg0)
        {
            Calsavio.FSE.ConsensiService.registraDocumentoFirmatoRequest inValue = new Calsavio.FSE.ConsensiService.registraDocumentoFirmatoRequest();
            inValue.arg0 = arg0;
            Calsavio.FSE.ConsensiService.registraDocumentoFirmatoResponse retVal = ((Calsavio.FSE.ConsensiService.Mgc)(this)).registraDocumentoFirmato(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConsensiService.aggiornaConsensoSingoloResponse ConsensiService.Mgc.aggiornaConsensoSingolo(ConsensiService.aggiornaConsensoSingoloRequest request)
        {
            return base.Channel.aggiornaConsensoSingolo(request);
        }
        

        
        public Calsavio.FSE.ConsensiService.resultBean aggiornaConsensoSingolo(Calsavio.FSE.ConsensiService.inpuntBean arg0)
        {
            Calsavio.FSE.ConsensiService.aggiornaConsensoSingoloRequest inValue = new Calsavio.FSE.ConsensiService.aggiornaConsensoSingoloRequest();
            inValue.arg0 = arg0;
            Calsavio.FSE.ConsensiService.aggiornaConsensoSingoloResponse retVal = ((Calsavio.FSE.ConsensiService.Mgc)(this)).aggiornaConsensoSingolo(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConsensiService.annullaOscuramentoResponse ConsensiService.Mgc.annullaOscuramento(ConsensiService.annullaOscuramentoRequest request)
        {
            return base.Channel.annullaOscuramento(request);
        }

        public Calsavio.FSE.ConsensiService.resultBean annullaOscuramento(Calsavio.FSE.ConsensiService.inpuntBean arg0)
        {
            Calsavio.FSE.ConsensiService.annullaOscuramentoRequest inValue = new Calsavio.FSE.ConsensiService.annullaOscuramentoRequest();
            inValue.arg0 = arg0;
            Calsavio.FSE.ConsensiService.annullaOscuramentoResponse retVal = ((Calsavio.FSE.ConsensiService.Mgc)(this)).annullaOscuramento(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConsensiService.restituisciContenutoResponse ConsensiService.Mgc.restituisciContenuto(ConsensiService.restituisciContenutoRequest request)
        {
            return base.Channel.restituisciContenuto(request);
        }

        public Calsavio.FSE.ConsensiService.resultBean restituisciContenuto(Calsavio.FSE.ConsensiService.inpuntBean arg0)
        {
            Calsavio.FSE.ConsensiService.restituisciContenutoRequest inValue = new Calsavio.FSE.ConsensiService.restituisciContenutoRequest();
            inValue.arg0 = arg0;
            Calsavio.FSE.ConsensiService.restituisciContenutoResponse retVal = ((Calsavio.FSE.ConsensiService.Mgc)(this)).restituisciContenuto(inValue);
            return retVal.@return;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ConsensiService.AggiornaConsensoINIResponse ConsensiService.Mgc.AggiornaConsensoINI(ConsensiService.AggiornaConsensoINIRequest request)
        {
            return base.Channel.AggiornaConsensoINI(request);
        }
        
        public Calsavio.FSE.ConsensiService.resultBean AggiornaConsensoINI(Calsavio.FSE.ConsensiService.inputAggiornaConsensiIniBean arg0)
        {
            Calsavio.FSE.ConsensiService.AggiornaConsensoINIRequest inValue = new Calsavio.FSE.ConsensiService.AggiornaConsensoINIRequest();
            inValue.arg0 = arg0;
            Calsavio.FSE.ConsensiService.AggiornaConsensoINIResponse retVal = ((Calsavio.FSE.ConsensiService.Mgc)(this)).AggiornaConsensoINI(inValue);
            return retVal.@return;
        }
    }
}
