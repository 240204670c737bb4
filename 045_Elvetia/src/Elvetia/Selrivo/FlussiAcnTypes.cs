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
        public bool SincronizzaObservation { get; set; } = true;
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

namespace Elvetia.Selrivo
{
    /// <summary>
    /// A row of the detail grid of frmFlussi (shown as columns Item1..Item8); System.Tuple's eighth
    /// value must itself be a tuple.
    /// </summary>
    public class Tuple<T1, T2, T3, T4, T5, T6, T7, T8>
    {
        public Tuple(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6, T7 item7, T8 item8)
        {
            Item1 = item1; Item2 = item2; Item3 = item3; Item4 = item4; Item5 = item5; Item6 = item6; Item7 = item7; Item8 = item8;
        }

        public T1 Item1 { get; }
        public T2 Item2 { get; }
        public T3 Item3 { get; }
        public T4 Item4 { get; }
        public T5 Item5 { get; }
        public T6 Item6 { get; }
        public T7 Item7 { get; }
        public T8 Item8 { get; }
    }

    /// <summary>
    /// A row of the detail grid of frmFlussi: thirteen values, shown as columns Item1..Item13.
    /// </summary>
    public class Tuple<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11, T12, T13>
    {
        public Tuple(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 item6, T7 item7, T8 item8, T9 item9, T10 item10, T11 item11, T12 item12, T13 item13)
        {
            Item1 = item1; Item2 = item2; Item3 = item3; Item4 = item4; Item5 = item5; Item6 = item6; Item7 = item7;
            Item8 = item8; Item9 = item9; Item10 = item10; Item11 = item11; Item12 = item12; Item13 = item13;
        }

        public T1 Item1 { get; }
        public T2 Item2 { get; }
        public T3 Item3 { get; }
        public T4 Item4 { get; }
        public T5 Item5 { get; }
        public T6 Item6 { get; }
        public T7 Item7 { get; }
        public T8 Item8 { get; }
        public T9 Item9 { get; }
        public T10 Item10 { get; }
        public T11 Item11 { get; }
        public T12 Item12 { get; }
        public T13 Item13 { get; }
    }

    /// <summary>
    /// An entry of the group-practice list of frmMGI (ValueMember "codice", DisplayMember
    /// "descrizione"); two entries with the same pair are equal, so Distinct drops repeats.
    /// </summary>
    public class h<TCodice, TDescrizione>
    {
        public h(TCodice codice, TDescrizione descrizione)
        {
            this.codice = codice;
            this.descrizione = descrizione;
        }

        public TCodice codice { get; }
        public TDescrizione descrizione { get; }

        public override bool Equals(object obj) => obj is h<TCodice, TDescrizione> o && Equals(codice, o.codice) && Equals(descrizione, o.descrizione);

        public override int GetHashCode() => (codice?.GetHashCode() ?? 0) * 31 + (descrizione?.GetHashCode() ?? 0);
    }
}
