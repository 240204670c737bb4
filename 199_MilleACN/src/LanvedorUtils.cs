/*
 * Wraps calls to the Lanvedor gateway for illness certificates: creating the gateway from a DLL in
 * the application folder, logging it in, and sending or cancelling a certificate. Each send passes
 * the serialized certificate, reads back an XML receipt and stores its ids on the certificate. It
 * then renders the printable text and writes it to a temp file, returning the path so the caller
 * can mail, archive and delete it.
 */
using System;
using System.Reflection;
using System.IO;
using Elvetia.Millewin.Contract;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Contract;
using System.Text;
using System.Xml.Serialization;
using Beans.Commons;
using MilleBridge.Queue;
using Utility;

namespace MilleACN
{
  public class LanvedorUtils
  {
    /// <summary>
    /// Passes the arguments on to Login in a different order, with the PIN before the serial
    /// number.
    /// </summary>
    public static void InitializeInstance (string codiceFiscaleMedico, string codiceAsl, iNorvatecLanvedor lanvedorInstance, string serialNumber, string pin)
    {
       lanvedorInstance.Login (codiceFiscaleMedico, codiceAsl, pin, serialNumber);
    }
    /// <summary>
    /// Loads Lanvedor.Services.dll from the application folder at run time; any failure is logged
    /// and rethrown wrapped.
    /// </summary>
    public static iNorvatecLanvedor CreateInstance ()
    {
      try {
        // Checked first so that a missing DLL gives a clear message instead of a load error; both
        // cases end in the wrapped exception below.
        if ( !File.Exists (Path.Combine (AppDomain.CurrentDomain.BaseDirectory, "Lanvedor.Services.dll")) ) {
          throw new Exception ("Missing Lanvedor.Services.dll file in working directory");
        }

        iNorvatecLanvedor lanvedorInstance = (iNorvatecLanvedor)Activator.CreateInstance (
                    Assembly.LoadFile (Path.Combine (AppDomain.CurrentDomain.BaseDirectory,
                                "Lanvedor.Services.dll")).GetType (
                        "Elvetia.Lanvedor.Services.LanvedorNORVATEC"));


        // If the type name is not found, GetType returns null and Activator.CreateInstance throws,
        // which is also caught and wrapped below.
        if ( lanvedorInstance == null ) {
          throw new Exception ("Broken Lanvedor interface");
        }
        return lanvedorInstance;
      } catch (Exception ex) {
        global::DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Lanvedor_CreateIstance", ex.Message, LogLevel.Error);
        throw new Exception ( "Errore nell'attivazione dell'interfaccia Lanvedor.Services.Main", ex );
      }
    }

    /// <summary>
    /// Sends a new certificate and replaces cData.Receipt with the returned receipt. It then writes
    /// the printable text to certificato plus IdCertificato plus ".pdf" in the temp folder,
    /// overwriting any earlier file for the same id.
    /// </summary>
    public static string inviaCertificato(iNorvatecLanvedor lanvedorInstance, string codiceFiscale, IllnessCertificate.IllnessCertificateData cData)
    {
      string xml = lanvedorInstance.inviaMalattia (codiceFiscale, cData.Serialize ());

      IllnessCertificate.Receipt r;
      XmlSerializer s = new XmlSerializer (typeof(IllnessCertificate.Receipt));
      using (StringReader sr = new StringReader (xml))
      {
        r = (IllnessCertificate.Receipt)s.Deserialize (sr);
        sr.Close ();
      }
      cData.Receipt = r;
      string output = IllnessCertificate.MedicalCertificate.GetCertificateToPrint (cData, IllnessCertificate.TipoInvio.Creazione, (cData.TipoStampa == IllnessCertificate.TipoStampa.CopiaAssistito) ? true : false);
      string reportPath =  Path.Combine (Path.GetTempPath (), "certificato" + cData.Receipt.IdCertificato + ".pdf");
                // The rendered string is written as text in the system's default ANSI encoding.
                using (StreamWriter writer = new StreamWriter (reportPath, false, System.Text.Encoding.Default)) {
                    writer.Write (output);
                }
      return reportPath;
    }
    /// <summary>
    /// Cancels a certificate. Unlike inviaCertificato it keeps the existing receipt and copies only
    /// the reception date and cancellation id. cData.Receipt must therefore be non-null and hold
    /// the original IdCertificato, which names the output file and is later used to find the
    /// cancelled queue entry.
    /// </summary>
    public static string annullaCertificato(iNorvatecLanvedor lanvedorInstance, string codiceFiscale, IllnessCertificate.IllnessCertificateData cData)
    {
      string xml = lanvedorInstance.annullaMalattia (codiceFiscale, cData.Serialize ());


      IllnessCertificate.Receipt r;
      XmlSerializer s = new XmlSerializer (typeof(IllnessCertificate.Receipt));
      using (StringReader sr = new StringReader (xml))
      {
        r = (IllnessCertificate.Receipt)s.Deserialize (sr);
        sr.Close ();
      }
      cData.Receipt.DataRicezione = r.DataRicezione;
      cData.Receipt.IdAnnullamento = r.IdAnnullamento;

      string output = IllnessCertificate.MedicalCertificate.GetCertificateToPrint (cData, IllnessCertificate.TipoInvio.Annullamento, (cData.TipoStampa == IllnessCertificate.TipoStampa.CopiaAssistito) ? true : false);
      string reportPath = Path.Combine (Path.GetTempPath (), "ann_certificato" + cData.Receipt.IdCertificato + ".txt");
      using (StreamWriter writer = new StreamWriter (reportPath, false, Encoding.Default)) {
                    writer.Write (output);
                }
      return reportPath;
    }

    /// <summary>
    /// Saves the entry. When its saved status is "S" and its subtype is "M" or "D", it marks the
    /// queue entry of the replaced or cancelled certificate "X", using the same protocol choice as
    /// INPSMgr.
    /// </summary>
    private static void update_app_queue_info (QueueEntry entry, IllnessCertificate.IllnessCertificateData Data, DBConnectionParams Connection)
    {
      using (QueueConsumerDao dao = new QueueConsumerDao (Connection)) {
        entry = dao.Update (entry);
        if ( "S".Equals (entry.Status) ) {
          if ( "M".Equals (entry.Subtype) || "D".Equals (entry.Subtype) ) {
            string oldprotocol = "D".Equals (entry.Subtype) ? Data.Receipt.IdCertificato : Data.Receipt.IdVecchioCertificato;
            QueueEntry oldEntry = dao.GetByProtocol (oldprotocol);
            if ( oldEntry != null ) {
              oldEntry.Status = "X";
              dao.Update (oldEntry);
            }
          }
        }
      }
    }
  }
}
