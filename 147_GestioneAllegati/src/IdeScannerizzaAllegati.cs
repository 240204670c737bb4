/*
 * Runs one scan session while being constructed and leaves the path of the encrypted saved file in
 * FileScannedCrypted. The driver value chooses the dialog: 1 opens the WIA form, 2 opens the TWAIN
 * form in legacy mode, and any other value opens it without legacy mode. A single acquired image
 * is copied to a bitmap and saved; several images are saved together by the same logic call.
 * Whether or not the scan is confirmed, the dialog's scanner settings are written back for the
 * user from the initial properties. Errors are logged, and Dispose does nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GestioneAllegatiLib;
using GestioneAllegatiLib.Tipi;
using log4net;

namespace GestioneAllegati
{
    class IdeScannerizzaAllegati : IDisposable
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(IdeScannerizzaAllegati));
        private LogicAggiunta aggiuntaLogica;
        private ScanProperties scanProp = null;
        /// <summary>
        /// Stays null when the dialog is cancelled, no image is acquired or saving throws; callers
        /// test it with IsNullOrEmpty.
        /// </summary>
        public string FileScannedCrypted;

        /// <summary>
        /// The modal scan dialog is shown from inside this constructor, so the object exists only
        /// after the user has closed it.
        /// </summary>
        public IdeScannerizzaAllegati(int usaTwain, LogicAggiunta agg, ScanProperties props)
        {
            aggiuntaLogica = agg;
            scanProp = props;
            if (usaTwain == 1)
            {
                wiaScan();
            }
            else if(usaTwain == 2)
            {
                twainScan(true);
            }
            else
            {
                twainScan(false);
            }
        }
        private void twainScan(bool legacyMode)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("GestioneAllegati.IdeScannerizzaAllegati.twainScan");
            }
            try
            {
                ScanProperties lastScanSettings = null;
                using (var frmScan2 = new frmScan(scanProp,legacyMode))
                {
                    if (frmScan2.ShowDialog() == DialogResult.OK)
                    {
                        Image[] imgAcquisitiOld = frmScan2.ImmagineAcquisita;
                        Image imgAcquisita = null;
                        // Exactly one image goes through the bitmap save path; clearing the array
                        // keeps the multi-image branch below from also running.
                        if (imgAcquisitiOld != null && imgAcquisitiOld.Length == 1)
                        {
                            imgAcquisita = imgAcquisitiOld[0];
                            imgAcquisitiOld = null;
                        }
                        
                        ScanningFormat formato = frmScan2.FormatoSalvataggio;


                        lastScanSettings = frmScan2.ScannerProperties;
                        if (imgAcquisita != null)
                        {
                            SaveImageScannerizzata(imgAcquisita, formato);
                        }
                        else if (imgAcquisitiOld != null && imgAcquisitiOld.Length > 0)
                        {                        
                            FileScannedCrypted = aggiuntaLogica.SalvaAllegatoInImmagini(imgAcquisitiOld, formato, true);
                        }                      
                    }
                    else
                    {
                        // A cancelled dialog still hands back its settings, so changes the user
                        // made are saved even without a scan.
                        lastScanSettings = frmScan2.ScannerProperties;
                    }
                }
                if (lastScanSettings != null)
                {
                    // The user id comes from the properties loaded at the start, so the settings
                    // are saved under the same user; scanProp must therefore be non-null here.
                    lastScanSettings.Userid = scanProp.Userid;
                    SetNewScanProperties(lastScanSettings);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
        private void wiaScan()
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("GestioneAllegati.IdeScannerizzaAllegati.wiaScan");
            }
            try
            {             
                Image imgAcquisita = null;
                Image[] imgAcquisitiOld = null;
                ScanningFormat formato = ScanningFormat.NessunoScelto;
                ScanProperties lastScanSettings = null;
                using (frmWIAScan frmScan2 = new frmWIAScan(scanProp))
                {
                    if (frmScan2.ShowDialog() == DialogResult.OK)
                    {
                        imgAcquisitiOld = frmScan2.ImmagineAcquisita;
                        // There are three cases: exactly one image, more than one, or none or
                        // null. Only the first two lead to a saved file below.
                        if (imgAcquisitiOld != null && imgAcquisitiOld.Length == 1)
                        {
                            imgAcquisita = imgAcquisitiOld[0];
                            imgAcquisitiOld = null;
                        }
                        else if (imgAcquisitiOld != null && imgAcquisitiOld.Length > 1)
                        {
                            imgAcquisita = null;
                        }
                        else
                        {
                            imgAcquisita = null;
                            imgAcquisitiOld = null;
                        }                    
                        formato = frmScan2.FormatoSalvataggio;
                        lastScanSettings = frmScan2.ScannerProperties;
                        lastScanSettings.Userid = scanProp.Userid;
                    }
                    else
                    {
                        lastScanSettings = frmScan2.ScannerProperties;
                    }
                }
                // In the WIA path the images are saved after the dialog has been disposed, whereas
                // the TWAIN path saves them inside its using block.
                if (imgAcquisita != null)
                {
                    SaveImageScannerizzata(imgAcquisita, formato);
                }
                else if (imgAcquisitiOld != null && imgAcquisitiOld.Length > 0)
                {                   
                    FileScannedCrypted = aggiuntaLogica.SalvaAllegatoInImmagini(imgAcquisitiOld, formato, true);
                }                
                if (lastScanSettings != null)
                {
                    lastScanSettings.Userid = scanProp.Userid;
                    SetNewScanProperties(lastScanSettings);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private void SaveImageScannerizzata(Image imageScanned, ScanningFormat formato)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("GestioneAllegati.IdeScannerizzaAllegati.SaveImageScannerizzata");
            }
            if (imageScanned != null)
            {
                // The scanned image is copied into a new Bitmap before saving, and the copy is
                // disposed when the call returns.
                using (Bitmap bm = new Bitmap(imageScanned))
                {
                    FileScannedCrypted = aggiuntaLogica.SalvaAllegatoInImmagini(bm, formato, true);
                }
            }
        }

        /// <summary>
        /// Has its own try, so a failure to save the settings is logged without losing the scanned
        /// file path already stored.
        /// </summary>
        private void SetNewScanProperties(ScanProperties sp)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("GestioneAllegati.IdeScannerizzaAllegati.SetNewScanProperties");
            }
            try
            {
                if (sp != null)
                {
                    aggiuntaLogica.SetOpzioniScanner(sp, sp.Userid);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Has no body, so a caller's using statement releases nothing here.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
