using System;
using System.Runtime.InteropServices;

namespace FSEINI
{
    /// <summary>
    /// COM interface of FSEINICom (Core's [ComDefaultInterface]): the operations the host calls,
    /// each taking the request XML (Parameters) and answering the result XML.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IFseDocumentService
    {
        void Init(String input);

        String RecuperoInformativa(string xmlRequest);

        String ComunicazioneConsensi(string xmlRequest);

        String StatoConsensi(string xmlRequest);

        String RicercaDocumenti(string xmlRequest);

        String RecuperoDocumento(string xmlRequest);

        String ComunicazioneMetadati(string xmlRequest);
    }
}
