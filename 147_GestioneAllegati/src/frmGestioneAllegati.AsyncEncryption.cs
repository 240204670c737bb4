/*
 * Encrypts every attachment returned for the logged-in user, after a free-space check and a zip
 * backup. The attachment list is loaded once from the database and then used three times: to total
 * the sizes, for the backup, and for the bulk encryption. Two marker files under the main path
 * control the flow: one skips the backup when present, and the other is written with a timestamp
 * after a successful encryption. Any exception from these steps stops the run, shows a topmost
 * warning to the user and is logged.
 */
using GestioneAllegatiLib;
using GestioneAllegatiLib.Allegati;
using GestioneAllegatiLib.Tipi;
using log4net;
using PelvaFen;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.IO.Pipes;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace GestioneAllegati
{
    public partial class frmGestioneAllegati : Form
    {
        #region Attributi privati
        private void AvviaCifraturaAsincrona()
        {
            try
            {
                logger.Info("CIFRATURA: Avvio cifratura asincrona"); logger.Info("CIFRATURA: id utente " + medicoLoggato?.IdMw?.IdStr);
                // This list is passed unchanged to both the backup and the encryption, so items
                // fixed up in the loop below reach both with their refreshed data.
                List<ExtendedAttachment> _allegattiUtente = letturaDaDbLogica.GetAllegatiMedico(medicoLoggato.IdMw.IdStr);

                long _totalfileSize = 0;
                foreach (var item1 in _allegattiUtente)
                {
                    // The per-item try lets the loop carry on past a failing item; that item then
                    // adds nothing to the total.
                    try
                    {
                        ExtendedAttachment item = item1;

                        //se allegato ha dato mancante reperisco dato              
                        if (string.IsNullOrEmpty(item.AllegatoOriginario.FullPathName))
                        {
                            // When the path is missing, the attachment data is reloaded. Its size
                            // is read from the file on disk only if the reloaded path is
                            // non-empty, so an item still without a path counts as 0 bytes.
                            var extData = letturaDaDbLogica.getExtData(item.AllegatoOriginario);
                            item.AllegatoOriginario = extData.AllegatoOriginario;
                            if (!string.IsNullOrEmpty(item.AllegatoOriginario.FullPathName))
                            {
                                _totalfileSize += GetFileSize(item.AllegatoOriginario.FullPathName);
                            }
                        }
                        else
                        {
                            // Items that already have a path use the stored FileSize rather than
                            // touching the disk.
                            _totalfileSize += item.FileSize;
                        }
                    }
                    catch (Exception ae)
                    {

                    }

                }
                logger.Info($"CIFRATURA: dimensione allegati {_totalfileSize}");

                //CONTROLLO DIMENSIONE FILE DA CIFRARE
                var mainPath = logicUtils.GetMainPath();
                // For a share path such as \\server\dir, IsUnc is true and the whole space check
                // is skipped.
                var isUncPath = new Uri(mainPath).IsUnc;
                if (isUncPath)
                {
                    logger.Info("Il percorso è una condivisione di rete, non è possibile determinare lo spazio disponibile.");
                }
                else
                {
                    // For a main path like C:\Data, the root is C:\ and the first two characters
                    // give C:.
                    string driveLetter = Path.GetPathRoot(mainPath)?.Substring(0, 2);
                    logger.Info("CIFRATURA: lettera disco allegati: " + driveLetter);

                    DriveInfo driveInfo = new DriveInfo(driveLetter);

                    long AvailableSpace = 0;
                    if (driveInfo != null)
                    {
                        long TotalSpace = driveInfo.AvailableFreeSpace;
                        AvailableSpace = driveInfo.AvailableFreeSpace;
                    }


                    // Throwing here jumps to the catch below, so neither the backup nor the
                    // encryption runs when space is short.
                    if (_totalfileSize > AvailableSpace)
                    {
                        throw new Exception($"Dimensione totale allegati ({_totalfileSize} bytes) maggiore dello spazio disponibile ({AvailableSpace} bytes) sul disco.");
                    }
                }

                //backup su zip degli allegati e dei csv
                logger.Info($"CIFRATURA: backup su zip - numero allegati: {_allegattiUtente.Count}");

                // If this marker file exists, the backup is skipped and encryption goes ahead
                // without a new zip.
                if (!File.Exists(Path.Combine(logicUtils.GetMainPath(), "Gestore_Allegati_Cifratura_Backup.txt")))
                {
                    BackupAllegatiPrimaDellaCifratura(_allegattiUtente);
                    logger.Info("CIFRATURA: fine backup su zip");
                }

                logger.Info("CIFRATURA: cifratura massiva"); //cifratura allegati
                // The completion marker is written only when the bulk encryption reports true.
                if (CriptMassivoAllegati(_allegattiUtente))
                {
                    File.WriteAllText(Path.Combine(logicUtils.GetMainPath(), "Gestore_Allegati_Cifratura.txt"), DateTime.Now.ToString());
                }

                logger.Info("CIFRATURA: fine");
            }
            catch (Exception ae)
            {
                StringBuilder _messaggio = new StringBuilder(280);
                _messaggio.AppendLine("ATTENZIONE");
                _messaggio.AppendLine("");
                _messaggio.AppendLine("Il processo di cifratura degli allegati non è andato a buon fine.");
                _messaggio.AppendLine("");
                _messaggio.AppendLine("Errore: " + ae.Message);
                _messaggio.AppendLine("");
                // Because the completion marker was not written, the message promises that the
                // process will run again on the next visit to the form.
                _messaggio.AppendLine("Al fine di garantire la tutela dei dati degli assistiti, il processo verrà avviato nuovamente al prossimo accesso nella maschera Allegati.");
                Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(_messaggio.ToString(), "Attenzione!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                logger.Error("CIFRATURA: " + ae?.ToString()); logger.Error(ae);
            }
        }
        #endregion
    }
}
