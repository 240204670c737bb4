using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Elvetia.NORVATEC.Contract
{
    /// <summary>
    /// The printers chosen by each user (GlobalsNorvatec.PrinterSettings), kept in an XML file:
    /// one NorvatecUserPrinterSettings per user (UserId = IdMw text), or per user and colleague
    /// (AssociatedId), and the print margins each user measured on a device.
    /// </summary>
    public class PrintersInfo
    {
        public List<NorvatecUserPrinterSettings> UserSelectedPrinters { get; set; } = new List<NorvatecUserPrinterSettings>();

        /// <summary>The devices measured per user: Name is the device, with its margins.</summary>
        public List<NorvatecPrinterSettings> Printers { get; set; } = new List<NorvatecPrinterSettings>();

        [XmlIgnore]
        public string FileName { get; set; }

        /// <summary>The settings of the user; a user whose InheritedUserSettings names another user gets that user's; a user with none gets empty settings.</summary>
        public NorvatecUserPrinterSettings UserSelectedPrinter_get(Beans.Interface.IIdMw user)
        {
            var own = UserSelectedPrinters.FirstOrDefault(x => x.UserId == user?.IdStr && string.IsNullOrEmpty(x.AssociatedId));
            if (own != null && !string.IsNullOrEmpty(own.InheritedUserSettings))
                return UserSelectedPrinters.FirstOrDefault(x => x.UserId == own.InheritedUserSettings && string.IsNullOrEmpty(x.AssociatedId)) ?? own;
            return own ?? new NorvatecUserPrinterSettings();
        }

        /// <summary>The settings the receiver keeps for prints sent by the sender; null when there are none.</summary>
        public NorvatecUserPrinterSettings UserSelectedPrinter_get(Beans.Interface.IIdMw receiver, Beans.Interface.IIdMw sender)
        {
            return UserSelectedPrinters.FirstOrDefault(x => x.UserId == receiver?.IdStr && x.AssociatedId == sender?.IdStr);
        }

        /// <summary>The margins the user measured on the device; null when there are none.</summary>
        public NorvatecPrinterSettings Printer_get(string device, Beans.Interface.IIdMw user)
        {
            return Printers.FirstOrDefault(p => p.UserId == user?.IdStr && p.Name == device);
        }

        /// <summary>Saves the margins of the user on the device (replacing earlier ones), and the file when it has a name.</summary>
        public void Printer_set(Beans.Interface.IIdMw user, string device, string marginL, string marginT, string stampaNomeBasso)
        {
            Printers.RemoveAll(p => p.UserId == user.IdStr && p.Name == device);
            Printers.Add(new NorvatecPrinterSettings(user.IdStr, device, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, stampaNomeBasso) { ML = marginL, MT = marginT });
            if (!string.IsNullOrEmpty(FileName))
                SaveXml(FileName);
        }

        public void SaveXml(string fileName)
        {
            using (var writer = new StreamWriter(fileName))
                new XmlSerializer(typeof(PrintersInfo)).Serialize(writer, this);
        }

        /// <summary>Reads the file; a missing file gives empty settings that will be saved under its name.</summary>
        public static PrintersInfo LoadXml(string fileName)
        {
            PrintersInfo info = new PrintersInfo();
            if (File.Exists(fileName))
                using (var reader = new StreamReader(fileName))
                    info = (PrintersInfo)new XmlSerializer(typeof(PrintersInfo)).Deserialize(reader);
            info.FileName = fileName;
            return info;
        }
    }
}
