using System.Runtime.InteropServices;

namespace Elvetia.Selrivo
{
    /// <summary>
    /// COM face of Flussi (ProgId "FlussiCom"): the calls the host program makes.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IFlussiAcn
    {
        string GetLotto(string CodiceMinsan, string codiceMwVaccino, string codiceAsl, string patientId, string userId);
        int SendPatientImmunizations(string mwXml, string patientId, string userId, string dataVaccinazione, string username, string password);
    }

    /// <summary>
    /// Run options of the flows, shown in the Shift+F10 property grid of frmFlussi.
    /// </summary>
    public class Settings
    {
        public bool ForzaReinvioDiTutto { get; set; }
        public bool IdMpiRandomSeVuoto { get; set; }
        public bool DisservizioSuSearch { get; set; }
        public bool AggiungiIndicatoreNonMGI { get; set; }
        public bool AggiungiIndicatoreERR { get; set; }
        public bool AggiungiIndicatoreTIME { get; set; }
        public bool AggiungiIndicatoreTIME2 { get; set; }
        public bool AggiungiIndicatore6999 { get; set; }
        public bool SincronizzaObservation { get; set; }
        public bool SincronizzaCarePlan { get; set; } = true;
        public bool SincronizzaMedico { get; set; } = true;
        public bool SincronizzaPaziente { get; set; } = true;
    }

    /// <summary>
    /// The data sets IDataRepository.GetData hands out.
    /// </summary>
    public enum myDataTypes
    {
        AdiAdp,
        Accessi,
        Vaccini,
        PattiAziendali,
        Ppip,
        VisiteDomiciliari,
        Ricoveri,
        BilanciSalute
    }

    /// <summary>
    /// A local code (rowid) and the regional code and text it is sent as.
    /// </summary>
    public class CodingElement
    {
        public string rowid { get; set; }
        public string code { get; set; }
        public string display { get; set; }
    }

    /// <summary>
    /// A procedure entry of Transcode: a CodingElement with its ICPC-2 group.
    /// </summary>
    public class Ppip : CodingElement
    {
        public string icpc2 { get; set; }
    }
}

namespace Beans.Exceptions
{
    /// <summary>A search that found nothing.</summary>
    public class NoResultsException : System.Exception
    {
    }

    /// <summary>The regional service did not answer: the data go to the send queue.</summary>
    public class SendToQueueException : System.Exception
    {
    }
}

namespace Elvetia.Selrivo
{
    /// <summary>
    /// One row of the flows grid of frmFlussi (bound by DataPropertyName).
    /// </summary>
    public class FlussiAcnView
    {
        public System.Drawing.Image StatoImg { get; set; }
        public string Nome { get; set; }
        public string CodiceFiscale { get; set; }
        public string TipoPaz { get; set; }
        public string Id { get; set; }
        public string Stato { get; set; }
        public string PatientId { get; set; }
        public string BundleUrl { get; set; }
        public System.Drawing.Image pdf { get; set; }
        public System.Drawing.Image info { get; set; }
        public System.Drawing.Image xml { get; set; }
        public bool DaInviare { get; set; }
        public System.Drawing.Image Elimina { get; set; }
        public bool InErrore { get; set; }
        public string Errore { get; set; }
    }
}

namespace FlussiAcnVeneto.Properties
{
    /// <summary>
    /// The button images of frmFlussi. The image files are not in the repository, so the buttons
    /// show their text only.
    /// </summary>
    internal static class Resources
    {
        internal static System.Drawing.Bitmap gear_view => null;
        internal static System.Drawing.Bitmap printer3 => null;
        internal static System.Drawing.Bitmap document_out => null;
    }
}
