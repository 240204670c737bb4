/*
 * Coordinates license renewal: it asks the license web service for newer keys and writes them into
 * the local project manager through GestoreProgetti. Update walks the projects of each Titolare
 * user, chooses between the renewal lookup and the changed-expiry lookup from each project's
 * Status, installs any key returned, and gathers per-project server errors into one exception. The
 * private lookups change the ProjectInfo objects they are given, so Status and ExpiredDate in the
 * caller's lists are updated in place. The Url and Proxy properties must be set before use,
 * because each lookup creates a new LicenseManagerService from them.
 */
using System;
using System.Collections.Generic;
using System.Net;
using LicenseManager.Services.License;
using log4net;

namespace LicenseManager.Services
{

    public class LicenseManagerApi
    {
        WebProxy _proxy;
        String url;
        public string Url
        {
            get { return url; }
            set { url = value; }
        }
        public WebProxy Proxy
        {
            get { return _proxy; }
            set { _proxy = value; }
        }

        private static readonly ILog Logger = LogManager.GetLogger(typeof(LicenseManagerApi));

        public LicenseManagerApi() { }

        /// <summary>
        /// Same as the three-argument overload with checkUpdatedExpire false, so only Due and
        /// Expired projects are looked at.
        /// </summary>
        public Boolean Update(List<User> users, out String infoMessage)
        {
            return Update(users, out infoMessage, false);
        }

        /// <summary>
        /// Returns true if at least one key was installed. infoMessage is set only on normal
        /// return; when any expired project had a server error, the method throws with the gathered
        /// message instead. An exception from a lookup is rethrown and stops processing for all
        /// remaining users and projects.
        /// </summary>
        public Boolean Update(List<User> users,  out String infoMessage,Boolean checkUpdatedExpire)
        {
            Boolean bRet = false;
            Boolean bErr = false;
            String okMessage = "I codici di licenza sono stati aggiornati";
            // Starts as a header, gets one line per failing expired project, and is used only when
            // bErr is set.
            String errMessage = "ATTENZIONE! sono disponibili i nuovi codici di licenza d'uso che il sistema non ha acquisito automaticamente per i seguenti progetti:\r\n";
            Logger.Debug("Check license availability");
            foreach (User user in users)
            {
                // Only Titolare users are processed; users of the other types are skipped
                // entirely.
                if (user.Tipo == TipoUtente_LM.Titolare)
                {
                    Logger.Debug("Check license availability for user:" + user.Username);
                    foreach (ProjectInfo proj_info in user.ProgettiInfo)
                    {
                        string err = string.Empty;
                        if (proj_info.Status == ProjectStatus.Due || proj_info.Status == ProjectStatus.Expired)
                        {
                            // Returns a key only when the server's expiry is later than the stored
                            // one. In that case it also marks proj_info Active, so later checks in
                            // this loop see the new state.
                            String licenseKey = getLicenseKey(user.CodiceFiscale, proj_info,ref err);
                            if (!String.IsNullOrEmpty(licenseKey))
                            {
                                // The return value is ignored, and GestoreProgetti swallows COM
                                // errors, so a failed installation still counts as success here.
                                setLicenseKey(user.CodiceFiscale, licenseKey);
                                try
                                {
                                    LicenseManagerService lic = new LicenseManagerService();
                                    lic.Proxy = _proxy;
                                    lic.setLicenzaUpdated(user.CodiceFiscale, proj_info.Code);
                                }
                                catch (TimeoutException err_timeout)
                                {
                                    Logger.Error("Timeout Error while invoke setLicenzaUpdated web services", err_timeout);
                                }
                                catch (Exception ex)
                                {
                                    Logger.Error("Error while invoke setLicenzaUpdated web services", ex);
                                }
                                bRet = true;
                            }
                            else if (proj_info.Status != ProjectStatus.Expired)
                            {
                                Logger.Debug("progetto privo di nuova licenza: " + proj_info.Name);
                            }
                            else if(!string.IsNullOrEmpty(err))
                            {
                                errMessage = errMessage + proj_info.Name + ", errore: " + err + "\r\n";
                                Logger.Error(errMessage + "verificata licenza per utente - progetto: " + user.CodiceFiscale + " - " + proj_info.Code + System.Environment.NewLine
                                    + "con scadenza - DayAfterOrBeforeExpiderDate: " + proj_info.ExpiredDate.ToString() + " - " + proj_info.DayAfterOrBeforeExpiderDate.ToString());
                                bErr = true;
                            }
                        }
                        else if(checkUpdatedExpire)
                        {
                            String licenseKey = getUpdatedExpireLicenseKey(user.CodiceFiscale, proj_info, ref err);
                            if (!String.IsNullOrEmpty(licenseKey))
                            {
                                setLicenseKey(user.CodiceFiscale, licenseKey);
                                bRet = true;
                            }
                        }
                    }
                    Logger.Debug("License availability for user:" + user.Username + " checked");

                }
            }
            // The closing sentence is appended even when there is no error, but the text reaches
            // the user only through the exception below.
            errMessage += "La invitiamo ad inserirlo manualmente da Gestore Progetti XDE";
            Logger.Debug("License availability checked");
            if (bErr)
            {
                throw new Exception(errMessage);
            }
            else
            {
                infoMessage = okMessage;
            }
                
            return bRet;
        }

        /// <summary>
        /// Returns the server's key only when its expiry date is later than
        /// project_info.ExpiredDate; in that case it also moves the project to Active with the new
        /// date. For example, a server date one day later is accepted, while an equal date returns
        /// an empty string. On a FAILURE reply err receives the server message. Exceptions are
        /// logged and rethrown.
        /// </summary>
        private String getLicenseKey(string codicefiscale, ProjectInfo project_info,ref String err)
        {

            String license = String.Empty;
            try
            {
                Logger.Debug("Get license key for this CF:" + codicefiscale + " with ProjectInfo reference");
                infoLicenza jsonLicense = CallSrvLicenseKey(codicefiscale, project_info);
                if (jsonLicense.status == status.SUCCESS)
                {
                    if (jsonLicense.licenza.datascadenza > project_info.ExpiredDate)
                    {
                        project_info.ExpiredDate = jsonLicense.licenza.datascadenza;
                        project_info.Expired = false;
                        project_info.Status = ProjectStatus.Active;
                        Logger.Debug("License key for this CF:" + codicefiscale + " retreived");
                        return jsonLicense.licenza.codice;
                    }
                    err = string.Empty;
                }
                else
                {
                    err = jsonLicense.errorMessage;
                }


            }
            catch (TimeoutException err_timeout)
            {
                Logger.Error("Timeout Error while try to get license key for this CF:" + codicefiscale, err_timeout);
                throw err_timeout;

            }
            catch (Exception ex)
            {
                 Logger.Error("Error while try to get license key for this CF:" + codicefiscale, ex);
                throw ex;
            }
            return license;
        }

        /// <summary>
        /// Unlike getLicenseKey, it accepts any server date that differs from the stored one,
        /// earlier or later. It updates only ExpiredDate, leaving Status and Expired unchanged, and
        /// it leaves err untouched on a FAILURE reply.
        /// </summary>
        private String getUpdatedExpireLicenseKey(string codicefiscale, ProjectInfo project_info, ref String err)
        {
            String license = String.Empty;
            try
            {
                Logger.Debug("Get Anticipate expire license key for this CF:" + codicefiscale + " with ProjectInfo reference");
                infoLicenza jsonLicense = CallSrvLicenseKey(codicefiscale, project_info);
                if (jsonLicense.status == status.SUCCESS)
                {
                    if (jsonLicense.licenza.datascadenza != project_info.ExpiredDate)
                    {
                        project_info.ExpiredDate = jsonLicense.licenza.datascadenza;
                        Logger.Debug("Anticipate License key for this CF:" + codicefiscale + " retreived");
                        return jsonLicense.licenza.codice;
                    }
                    err = string.Empty;
                }
            }
            catch (TimeoutException err_timeout)
            {
                Logger.Error("Timeout Error while try to get license key for this CF:" + codicefiscale, err_timeout);
                throw err_timeout;
            }
            catch (Exception ex)
            {
                Logger.Error("Error while try to get license key for this CF:" + codicefiscale, ex);
                throw ex;
            }
            return license;
        }

        /// <summary>
        /// Creates a new service for each call from the current url and proxy, and sends the
        /// project code as the progetto value.
        /// </summary>
        private infoLicenza CallSrvLicenseKey(string codicefiscale, ProjectInfo project_info)
        {
            infoLicenza jsonLicense = new infoLicenza();

            try
            {
                LicenseManagerService lic = new LicenseManagerService();
                lic.Url = url;
                lic.Proxy = _proxy;
                jsonLicense = lic.getLicenza(codicefiscale, project_info.Code);


            }
            catch (Exception ex)
            {
                throw ex;
            }
            return jsonLicense;
        }

        /// <summary>
        /// Public lookup by project code. It returns the key only when the server's date is later
        /// than expired_date, and null in every other case. A FAILURE reply is turned into an
        /// exception that is logged here and not rethrown, so callers cannot tell an error from a
        /// missing key.
        /// </summary>
        public String getLicenseKey(string codicefiscale, string project_code, DateTime expired_date)
        {
            try
            {
                Logger.Debug("Get license key for this CF:" + codicefiscale + " with Project code reference");
                LicenseManagerService lic = new LicenseManagerService();
                lic.Url = url;
                lic.Proxy = _proxy;

                infoLicenza jsonLicense = lic.getLicenza(codicefiscale, project_code);
                if (jsonLicense.status == status.SUCCESS)
                {
                    if (jsonLicense.licenza.datascadenza > expired_date)
                    {
                        Logger.Debug("License key for this CF:" + codicefiscale + " retreived");
                        return jsonLicense.licenza.codice;
                    }
                }
                else
                {
                    throw new Exception(jsonLicense.errorMessage);
                }
            }
            catch (TimeoutException err_timeout)
            {
                Logger.Error("Timeout Error while try to get license key for this CF:" + codicefiscale, err_timeout);
            }
            catch (Exception ex)
            {
                Logger.Error("Error while try to get license key for this CF:" + codicefiscale, ex);
            }

            return null;
        }


        /// <summary>
        /// Opens and disposes a fresh COM wrapper for each key. Because the wrapper swallows COM
        /// errors, the catch here mostly sees failures that occur outside the COM call.
        /// </summary>
        public String setLicenseKey(string codicefiscale, string codice_licenza)
        {
            Logger.Debug("Set license key for this CF:" + codicefiscale);
            String ret = string.Empty;
            try
            {
                using (GestoreProgetti gestoreProgetti = new GestoreProgetti())
                {
                    ret = gestoreProgetti.setLicenseKey(codicefiscale, codice_licenza);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Error while try to update license key for this CF:" + codicefiscale, ex);
                throw ex;
            }
            Logger.Debug("License key updated without error");
            return ret;
        }

        public void setLicenzaUpdated( string codicefiscale,  string codice_licenza)
        {
            LicenseManagerService lic = new LicenseManagerService();
            lic.Url = url;
            lic.Proxy = _proxy;

            lic.setLicenzaUpdated(codicefiscale, codice_licenza);

        }

    }

    /// <summary>
    /// Holds proxy server and credentials as read-only strings set through the constructor; the
    /// parameterless constructor leaves all three empty.
    /// </summary>
    public class Proxy
    {
        string _server = string.Empty;
        string _user_name = string.Empty;
        string _user_password = string.Empty;

        public Proxy()
        { }

        public Proxy(string server, string user, string password)
        {
            _server = server;
            _user_name = user;
            _user_password = password;
        }

        public string Server
        {
            get { return _server; }
        }

        public string User
        {
            get { return _user_name; }
        }

        public string Password
        {
            get { return _user_password; }
        }

    }
}
