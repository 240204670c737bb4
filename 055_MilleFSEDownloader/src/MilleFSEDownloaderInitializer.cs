/*
 * Declares numeric download status codes and an IDispatch COM interface through which a client
 * shows or resets the downloader for a patient, passes document lists and status updates as JSON,
 * and reads back an action with its data.
 */
using System.Runtime.InteropServices;

namespace MilleFSEDownloader
{
    public enum DownloadStatus
    {
        RICEVUTO = 0,
        VISUALIZZATO = 1,
        MODIFICATO = 2,
        ELIMINATO = 3,
        ANNULLATO = 4,
        NON_ACQUISIBILE = 5,
        FALLITO = 6,
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IMilleFSEDownloader
    {
        void Show(string patientId, string jsonParams);
        void Reset(string patientId, string jsonParams);
        void LoadDocumentList(string json, string msg);
        void UpdateDocumentStatus(string json, string msg);
        void Close();

        string RequiredAction { get; set; }
        string ActionData { get; set; }
    }
}
