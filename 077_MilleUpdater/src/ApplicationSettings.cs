/*
 * Builds the day-count limits the updater uses, starting from built-in defaults and overwriting
 * them with values downloaded from a license web service; the update interval instead comes from
 * local user settings. The constructor stores the proxy and then loads everything at once, so the
 * properties hold their final values as soon as construction returns. Any value the service omits,
 * returns unparseable or fails to deliver keeps its default.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Net;
using LicenseManager.Services.License;

namespace MilleUpdater
{
    class ApplicationSettings
    {
        /// <summary>
        /// The defaults below apply whenever the remote configuration is unavailable or lacks the
        /// matching key.
        /// </summary>
        private int _days_global = 600;

        public int days_global
        {
            get { return _days_global; }
            set { _days_global = value; }
        }

        private int _days_license_check = 60;

        public int days_license_check
        {
            get { return _days_license_check; }
            set { _days_license_check = value; }
        }

        private int _days_license_invalid = 15;

        public int days_license_invalid
        {
            get { return _days_license_invalid; }
            set { _days_license_invalid = value; }
        }

        private int _days_notify_before_inv = 3;

        public int days_notify_before_inv
        {
            get { return _days_notify_before_inv; }
            set { _days_notify_before_inv = value; }
        }

        /// <summary>
        /// Overwritten during loading by the local UpdateInterval setting, whose declared default
        /// is 120.
        /// </summary>
        private int _update_interval = 0;

        public int update_interval
        {
            get { return _update_interval; }
            set { _update_interval = value; }
        }

        private WebProxy _proxy = null;

        public ApplicationSettings(String url, WebProxy proxy)
        {
            // The proxy must be stored before loading, because the service client created there
            // takes it from this field.
            _proxy = proxy;
            _load_settings(url);
        }

        /// <summary>
        /// Returns the valore of the first parameter whose codice equals key_name exactly,
        /// case-sensitive, or an empty string when none matches; int.TryParse rejects that empty
        /// string, so the default survives.
        /// </summary>
        private String _findKey(configParam[] config_param, String key_name)
        {
            List<configParam> pl = new List<configParam>();
            pl.AddRange(config_param);

            // A null config_param array makes AddRange throw, which the caller's catch absorbs,
            // leaving every default unchanged.
            configParam p = pl.Find(x => x.codice == key_name);
            if (p != null)
                return p.valore;
            else
                return String.Empty;
        }

        private void _load_settings(String url)
        {
            try
            {
                // Update Interval is readed from local settings
                _update_interval = MilleUpdater.Properties.Settings.Default.UpdateInterval;

                // Download other settings from the license service
                LicenseManager.Services.License.LicenseManagerService licenseManager = new LicenseManager.Services.License.LicenseManagerService();
                licenseManager.Url = url;
                licenseManager.Proxy = _proxy;
                int intValue = 0;
                try
                {
                    infoConfig config = licenseManager.getAppConfig();
                    // Each key is parsed on its own: if days_global comes back as "abc" it stays
                    // 600, while a valid days_license_check of "90" still replaces 60. Any status
                    // other than SUCCESS leaves all four defaults in place.
                    if (config.status == status.SUCCESS)
                    {
                        if (int.TryParse(_findKey(config.parametri, "days_global"), out intValue))
                            _days_global = intValue;
                        if (int.TryParse(_findKey(config.parametri, "days_license_check"), out intValue))
                            _days_license_check = intValue;
                        if (int.TryParse(_findKey(config.parametri, "days_license_invalid"), out intValue))
                            _days_license_invalid = intValue;
                        if (int.TryParse(_findKey(config.parametri, "days_notify_before_inv"), out intValue))
                            _days_notify_before_inv = intValue;
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
