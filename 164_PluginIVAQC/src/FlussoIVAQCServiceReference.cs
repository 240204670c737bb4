// The data types of the Veneto IVAQC flow service (urn:rve:flussoIVAQC), whose generated proxy is not in the
// repo: the request FlussoIVAQC the preview builds and sends, and the receipt it reads back, written from those callers.
using System.Xml.Serialization;

namespace Plugin_IVAQC.FlussoIVAQCServiceReference
{
    [XmlRoot(Namespace = "urn:rve:flussoIVAQC")]
    public class FlussoIVAQC
    {
        public AnagraficaMedicoType AnagraficaMedico { get; set; }
        public string DataCalcolo { get; set; }
        public ParametriType Parametri { get; set; }
        public IXRIVEXType IVAQC { get; set; }
    }

    public class AnagraficaMedicoType
    {
        public string CFmedico { get; set; }
        public string CodiceRegionale { get; set; }
        public string Cognome { get; set; }
        public string Nome { get; set; }
        public string CodSpecializzazione { get; set; }
        public string NumeroAssistiti { get; set; }
    }

    public class ParametriType
    {
        public string AttesoEcg40 { get; set; }
        public string AttesoFumoBpco { get; set; }
        public string AttesoGli { get; set; }
        public string AttesoMicroalb { get; set; }
        public string AttesoPres { get; set; }
        public string AttesoSpiro { get; set; }
        public string AttesoPesoSco { get; set; }
        public string LapIgen { get; set; }
        public string PrevAttesaBpco40 { get; set; }
        public string PrevAttesaDiab { get; set; }
        public string PrevAttesaIper { get; set; }
        public string PrevAttesaOnco { get; set; }
        public string PrevAttesaSco { get; set; }
    }

    /// <summary>An indicator: its value (attribute) and the parts it is computed from.</summary>
    public abstract class IndicatoreType
    {
        [XmlAttribute]
        public string value { get; set; }
    }

    public class IXRIVEXType : IndicatoreType { public IgenType Igen { get; set; } public IprobType Iprob { get; set; } public IprevType Iprev { get; set; } public IpdtaType Ipdta { get; set; } }
    public class IgenType : IndicatoreType { public AlcolType Alcol { get; set; } public FumoType Fumo { get; set; } public HType H { get; set; } public PesoType Peso { get; set; } public PressIgenType Press { get; set; } public RevType Rcv { get; set; } }
    public class AlcolType : IndicatoreType { public string Paz18 { get; set; } public string TotAlcol { get; set; } }
    public class FumoType : IndicatoreType { public string Paz18 { get; set; } public string TotFumo { get; set; } }
    public class HType : IndicatoreType { public string Paz18 { get; set; } public string TotH { get; set; } }
    public class PesoType : IndicatoreType { public string Paz18 { get; set; } public string TotPeso { get; set; } }
    public class PressIgenType : IndicatoreType { public string Paz18 { get; set; } public string TotPress { get; set; } }
    public class RevType : IndicatoreType { public string PazRcv { get; set; } public string TotRcv { get; set; } }
    public class IprobType : IndicatoreType { public RegAccType RegAcc { get; set; } public RegProbType RegProb { get; set; } public RegTerapType RegTerap { get; set; } }
    public class RegAccType : IndicatoreType { public string ProbAcc { get; set; } public string TotAcc { get; set; } }
    public class RegProbType : IndicatoreType { public string TotEsenz { get; set; } public string TotProb { get; set; } }
    public class RegTerapType : IndicatoreType { public string ProbTerap { get; set; } public string TotTerap { get; set; } }
    public class IprevType : IndicatoreType { public CompDiabType CompDiab { get; set; } public CompBpco40Type CompBpco40 { get; set; } public CompIperType CompIper { get; set; } public CompScoType CompSco { get; set; } public CompOncoType CompOnco { get; set; } }
    public class CompDiabType : IndicatoreType { public PrevDiabType PrevDiab { get; set; } }
    public class PrevDiabType : IndicatoreType { public string Paz14 { get; set; } public string PazDiab { get; set; } }
    public class CompBpco40Type : IndicatoreType { public PrevBpco40Type PrevBpco40 { get; set; } }
    public class PrevBpco40Type : IndicatoreType { public string PazBpco40 { get; set; } public string Paz40 { get; set; } }
    public class CompIperType : IndicatoreType { public PrevIperType PrevIper { get; set; } }
    public class PrevIperType : IndicatoreType { public string Paz18 { get; set; } public string PazIper { get; set; } }
    public class CompScoType : IndicatoreType { public PrevScoType PrevSco { get; set; } }
    public class PrevScoType : IndicatoreType { public string Paz18 { get; set; } public string PazSco { get; set; } }
    public class CompOncoType : IndicatoreType { public PrevOncoType PrevOnco { get; set; } }
    public class PrevOncoType : IndicatoreType { public string Paz18 { get; set; } public string PazOnco { get; set; } }
    public class IpdtaType : IndicatoreType { public PdtaDiabType PdtaDiab { get; set; } public PdtaBpcoType PdtaBpco { get; set; } public PdtaIperType PdtaIper { get; set; } public PdtaScoType PdtaSco { get; set; } }
    public class PdtaDiabType : IndicatoreType { public GlicataType Glicata { get; set; } public MicroalbType Microalb { get; set; } }
    public class GlicataType : IndicatoreType { public PrevGliType PrevGli { get; set; } }
    public class PrevGliType : IndicatoreType { public string PazDiab { get; set; } public string RegGli { get; set; } }
    public class MicroalbType : IndicatoreType { public PrevMicroalbType PrevMicroalb { get; set; } }
    public class PrevMicroalbType : IndicatoreType { public string PazDiab { get; set; } public string RegMicroalb { get; set; } }
    public class PdtaBpcoType : IndicatoreType { public SpiroType Spiro { get; set; } public FumoBpcoType FumoBpco { get; set; } }
    public class SpiroType : IndicatoreType { public PrevSpiroType PrevSpiro { get; set; } }
    public class PrevSpiroType : IndicatoreType { public string PazBpco { get; set; } public string RegSpiro { get; set; } }
    public class FumoBpcoType : IndicatoreType { public PrevFumoBpcoType PrevFumoBpco { get; set; } }
    public class PrevFumoBpcoType : IndicatoreType { public string PazBpco { get; set; } public string RegFumoBpco { get; set; } }
    public class PdtaIperType : IndicatoreType { public PressPdtaIperType Press { get; set; } }
    public class PressPdtaIperType : IndicatoreType { public PrevPressType PrevPress { get; set; } }
    public class PrevPressType : IndicatoreType { public string PazIper { get; set; } public string RegPress { get; set; } }
    public class PdtaScoType : IndicatoreType { public Ecg40Type Ecg40 { get; set; } public PesoScoType PesoSco { get; set; } }
    public class Ecg40Type : IndicatoreType { public PrevEcg40Type PrevEcg40 { get; set; } }
    public class PrevEcg40Type : IndicatoreType { public string PazSco40 { get; set; } public string RegEcg40 { get; set; } }
    public class PesoScoType : IndicatoreType { public PrevPesoScoType PrevPesoSco { get; set; } }
    public class PrevPesoScoType : IndicatoreType { public string PazSco { get; set; } public string RegPesoSco { get; set; } }

    /// <summary>The service's receipt: outcome code, notices and errors.</summary>
    [XmlRoot(Namespace = "urn:rve:flussoIVAQC")]
    public class FlussoIVAQCRicevuta
    {
        public string codEsito { get; set; }
        [XmlArrayItem("comunicazione")]
        public comunicazioneType[] ElencoComunicazioni { get; set; } = new comunicazioneType[0];
        [XmlArrayItem("errore")]
        public ErroreFlussoType[] ElencoErrori { get; set; } = new ErroreFlussoType[0];
    }

    public class comunicazioneType
    {
        public string codice { get; set; }
        public string messaggio { get; set; }
    }

    public class ErroreFlussoType
    {
        public string codEsito { get; set; }
        public string esito { get; set; }
        public string tipoErrore { get; set; }
    }
}
