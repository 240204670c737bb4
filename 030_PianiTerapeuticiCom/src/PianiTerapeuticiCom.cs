/*
 * Declares two interfaces for the same five operations: InviaPT (InviaPiano on the service side),
 * AnnullaPT, InterrompiPT, ElencoPT and VisualizzaPT. The COM-facing one takes string identifiers
 * and returns strings. The service one takes IUser and IPaziente objects plus an XmlDocument, and
 * returns an XmlDocument. Only the COM side adds Base64 helpers.
 */
using System;
using System.Xml;
using System.Security.Cryptography;
using System.Xml.Xsl;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Beans;

namespace PianiTerapeuticiCom
{
    #region EVENTI IServiceManager
    /// <summary>
    /// COM clients reach this through IDispatch late binding, so renaming or reordering members can
    /// break existing callers.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPianiTerapeutici
    {
        string InviaPT(string userId, string patientId, string tipoPiano, string protocollo, string tipoScheda, string xmlData, string xmlDatiAggiuntivi);
        string AnnullaPT(string userId, string patientId, string protocollo);
        string InterrompiPT(string userId, string patientId, string protocollo);
        /// <summary>
        /// Both date bounds are nullable, so a caller may leave either one unset.
        /// </summary>
        string ElencoPT(string userId, string patientId, string tipoPiano, string listaPiani, DateTime? dataDa, DateTime? dataA);
        string VisualizzaPT(string userId, string patientId, string protocollo);
        string EncodeBase64(string value);
        void DecodeBase64ToFile(string value, string fileName);
    }
    #endregion

    #region IServiceManager
    /// <summary>
    /// Every method must assign lockCredenziali on each normal return, because it is an out
    /// parameter.
    /// </summary>
    public interface IServiceManager
    {
        XmlDocument InviaPiano(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string tipoPiano, string protocollo, string tipoScheda, string xmlData, string xmlDatiAggiuntivi, out bool lockCredenziali);
        XmlDocument ElencoPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string tipoPiano, string listaPiani, DateTime? dataDa, DateTime? dataA, out bool lockCredenziali);
        XmlDocument VisualizzaPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string protocollo, out bool lockCredenziali);
        XmlDocument AnnullaPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string protocollo, out bool lockCredenziali);
        XmlDocument InterrompiPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string protocollo, out bool lockCredenziali);
    }
    #endregion
}
