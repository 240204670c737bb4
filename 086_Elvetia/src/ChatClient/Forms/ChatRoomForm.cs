/*
 * Handles the chat room form's tray menu actions and its startup and shutdown work. At startup a
 * helper executable is launched when the core service is not running, and the user's identifiers
 * are posted to a local HTTP endpoint when that executable is version 1.144.2 or later. The
 * prescription and monitor windows run on their own STA threads, and their native handles are
 * tracked through HandleCreated and HandleDestroyed so a click does not build a second copy while
 * one is open. Cloud prescription events from the prescription form are forwarded to other
 * methods, and license settings come from the registry and a license web service, followed by a
 * warning about expiring projects. ExitApplication tears down the queue client, tray, forms,
 * framework and services in a fixed order before calling Application.Exit.
 */
#pragma warning disable 1591
#pragma warning disable 0108

namespace ChatClient.Forms
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using System.IO;
    using System.Drawing.Printing;

    using QueueConsumerClient;
    using HttpServer;

    internal partial class ChatRoomForm : System.Windows.Forms.Form, Elvetia.NORVATEC.ThinChatClient.IChatRoomView
    {
        /// <summary>
        /// Runs in one pass: resolve the executable path, read its version, start it if the core
        /// service is down, then post the user data when the version is high enough. Every failure
        /// is logged and swallowed, so the form keeps running without the service.
        /// </summary>
        private void CheckClientVersion()
        {
            // Joins the startup folder, a subfolder name and a file name, both looked up from
            // StringDecoder.DecodedStrings.
            string exePath = System.IO.Path.Combine(System.IO.Path.Combine(Application.StartupPath, StringDecoder.DecodedStrings.Get(-1237955038 ^ -1237950296)), StringDecoder.DecodedStrings.Get(unchecked(-(-1872644777)) ^ 1872651279));
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            try
            {
                // GetVersionInfo throws FileNotFoundException when the file is absent, so the
                // outer catch is reached before anything is started or posted.
                System.Diagnostics.FileVersionInfo versionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(exePath);
                if (!IsCoreServiceRunning())
                {
                    // With UseShellExecute set, the operating system opens the file the same way
                    // it would from the shell, rather than starting it as a bare process.
                    process.StartInfo.UseShellExecute = true;
                    process.StartInfo.FileName = exePath;
                    process.Start();
                    // This waits until the service reports running or the started process exits,
                    // so a service that dies at start does not block the UI thread.
                    while (!IsCoreServiceRunning() && !process.HasExited)
                    {
                        System.Threading.Thread.Sleep(10);
                    }
                    // A fixed 50 ms pause follows the loop, whichever of the two conditions ended
                    // it.
                    System.Threading.Thread.Sleep(50);
                    logger.Debug(StringDecoder.DecodedStrings.Get(1836210866 ^ 1836217774));
                }

#pragma warning disable 612, 618
                System.Version version = new System.Version(versionInfo.FileVersion);
#pragma warning restore 612, 618
                if (version.CompareTo(new System.Version(1, 144, 2)) >= 0)
                {
                    // The helper is built with a looked-up host string, port 10200 and false, and
                    // is shared by both posts below.
                    Elvetia.NORVATEC.Framework.NorvatecHttHelper httpHelper = new Elvetia.NORVATEC.Framework.NorvatecHttHelper(StringDecoder.DecodedStrings.Get(-653190875 ^ -653191613), 10200, false);
                    try
                    {
                        // Posts the user's CodiceFiscale with 1000 as the last argument. Its own
                        // try lets the second post run even when this one fails.
                        httpHelper.PostData(StringDecoder.DecodedStrings.Get(-1513634877 ^ -1513624423), norvatecFramework.DataManager.Base.User.CodiceFiscale, 1000);
                    }
                    catch (Exception ex)
                    {
                        logger.Error(StringDecoder.DecodedStrings.Get(-822401774 ^ -822408556), ex);
                    }
                    try
                    {
                        // The second payload is CodiceFiscale, a looked-up separator and
                        // IdMw.IdEsa, joined in that order.
                        httpHelper.PostData(StringDecoder.DecodedStrings.Get(unchecked(-1178116652 - -372043953) ^ -806060415), norvatecFramework.DataManager.Base.User.CodiceFiscale + StringDecoder.DecodedStrings.Get(413793288 ^ 413781028) + norvatecFramework.DataManager.Base.User.IdMw.IdEsa, 1000);
                    }
                    catch (Exception ex)
                    {
                        logger.Error(StringDecoder.DecodedStrings.Get(~-1688676770 ^ 1688672659), ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // Reached on a missing file, an unparsable version, or a failed process start; the
                // error is only logged.
                logger.Error(StringDecoder.DecodedStrings.Get(-428018003 >> 4 ^ -26738696), ex);
            }
        }

        /// <summary>
        /// Minimizing also removes the taskbar button before handing off to HideToTray.
        /// </summary>
        private void OnMinimizeClick(object sender, System.EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
            ShowInTaskbar = false;
            HideToTray();
        }

        /// <summary>
        /// Adds three tray items every time and a fourth only for one access level. If any step
        /// throws, the error is logged and items already inserted stay in the menu.
        /// </summary>
        private void BuildTrayMenu()
        {
            try
            {
                //new prescription
                AddTrayMenuItem(StringDecoder.DecodedStrings.Get(unchecked(1326431267 - -2133343590) ^ -835204763)
                        , StringDecoder.DecodedStrings.Get(-1587645796 ^ -1587657794)
                        , OnOpenPrescriptionClick
                        , Elvetia.NORVATEC.ThinChatClient.Properties.Resources.ricetta);
                //cloud configuration
                AddTrayMenuItem(StringDecoder.DecodedStrings.Get(unchecked(-(972171276)) ^ -972167488)
                        , StringDecoder.DecodedStrings.Get(-1814918349 ^ -1814906303)
                        , OnCloudConfigClick
                        , Elvetia.NORVATEC.ThinChatClient.Properties.Resources.cloud_reload_21);
                //health book
                AddTrayMenuItem(StringDecoder.DecodedStrings.Get(unchecked(-1178116652 - -372043953) ^ -806060271)
                        , StringDecoder.DecodedStrings.Get(1440251933 ^ 940941537 ^ 1842155826)
                        , OnOpenPridadexClick
                        , Elvetia.NORVATEC.ThinChatClient.Properties.Resources.icona_pridadex);

                // The user-management item is added only when accessLevel equals this looked-up
                // value.
                if (accessLevel.Equals(StringDecoder.DecodedStrings.Get(308541457 ^ -2119167521 ^ -1814833110)))
                {
                    //Gestione utenti
                    AddTrayMenuItem(StringDecoder.DecodedStrings.Get(-1471966443 ^ -1471962369)
                           , StringDecoder.DecodedStrings.Get(1371353229 ^ 1371341459)
                           , OnManageUsersClick
                           , Elvetia.NORVATEC.ThinChatClient.Properties.Resources.utenti);
                }

            }
            catch (Exception ex)
            {
                logger.Error(StringDecoder.DecodedStrings.Get(2026506849 ^ 2026518561), ex);
            }
        }

        /// <summary>
        /// Name becomes the item's key, which RemoveTrayMenuItems uses to find and remove it. The
        /// item is inserted at Count - 1, so the menu must already hold at least one item; on an
        /// empty menu the index is -1 and Insert throws.
        /// </summary>
        private void AddTrayMenuItem(string name, string text, EventHandler handler, System.Drawing.Image image = null)
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Name = name;
            item.Text = text;
            item.Click += handler;
            item.Image = image;
            // Example: with a menu of [Last], one call gives [A, Last] and a second gives [A, B,
            // Last], so items keep their call order and the final entry stays at the bottom.
            trayMenu.Items.Insert(trayMenu.Items.Count - 1, item);
        }

        /// <summary>
        /// Checks three keys through the string indexer, which returns null for an absent key, and
        /// removes an item only after that check finds it.
        /// </summary>
        private void RemoveTrayMenuItems()
        {
            if (this.trayMenu.Items[StringDecoder.DecodedStrings.Get(unchecked(1326431267 - -2133343590) ^ -835204763)] != null)
            {
                this.trayMenu.Items.RemoveByKey(StringDecoder.DecodedStrings.Get(-1108641150 ^ -1108653458));
            }
            if (this.trayMenu.Items[StringDecoder.DecodedStrings.Get(unchecked(842086595 + 991419149) ^ 1833509604)] != null)
            {
                this.trayMenu.Items.RemoveByKey(StringDecoder.DecodedStrings.Get(413793288 ^ 413781308));
            }
            if (this.trayMenu.Items[StringDecoder.DecodedStrings.Get(unchecked(2134193242 - 293636819) ^ 1840552045)] != null)
            {
                this.trayMenu.Items.RemoveByKey(StringDecoder.DecodedStrings.Get(-1792140988 ^ -1792137042));
            }
        }

        //Gestione Utenti
        private void OnManageUsersClick(object sender, EventArgs e)
        {
            // Opens user management through the framework object, passing false.
            norvatecFramework.ShowGestioneUtenti(false);
        }

        private void OnExitClick(object sender, EventArgs e)
        {
            ExitApplication();
        }

        /// <summary>
        /// The order matters: notify listeners, log out of the queue, stop polling, drop the tray,
        /// then dispose forms, framework and services. Each field is set to null after disposal, so
        /// a repeated call skips what was already released.
        /// </summary>
        private void ExitApplication()
        {
            try
            {
                try
                {
                    // Each notification is sent only when notificationCache holds its key, with
                    // two looked-up strings and an empty third argument. Any failure here is
                    // ignored so shutdown continues.
                    if (notificationCache.ContainsKey(StringDecoder.DecodedStrings.Get(413793288 ^ 413784110)))
                    {
                        notificationCache[StringDecoder.DecodedStrings.Get(159754980 ^ 159747778)].Notification(StringDecoder.DecodedStrings.Get(249599171 ^ 249597553), StringDecoder.DecodedStrings.Get(-428018003 >> 4 ^ -26739204), "");
                    }

                    if (notificationCache.ContainsKey(StringDecoder.DecodedStrings.Get(-583557835 << 1 ^ -1167122694)))
                    {
                        notificationCache[StringDecoder.DecodedStrings.Get(529548984 ^ 982546620 ^ 620763796)].Notification(StringDecoder.DecodedStrings.Get(unchecked(-(1592710168)) ^ -1592708202), StringDecoder.DecodedStrings.Get(-1321225232 >> 4 ^ -82589271), "");
                    }
                }
                catch (Exception)
                {
                    // Qui non devo fare nulla bisogna solo chiudere il client sket IO
                }

                try
                {
                    if (queueClient != null)
                    {
                        // Logs out with the current user's IdEsa, then disposes the client and
                        // clears the field. A failure is logged and the rest of shutdown proceeds.
                        queueClient.LogoutAsync(currentUser.IdEsa);
                        queueClient.Dispose();
                        queueClient = null;
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                }
                // These calls are outside the inner tries. If one throws, the remaining disposals
                // are skipped, but Application.Exit below still runs.
                StopPollingTasks();
                DisposeTrayIcon();
                RemoveTrayMenuItems();

                if (prescriptionForm != null)
                {
                    prescriptionForm.Dispose();
                    prescriptionForm = null;
                }

                if (norvatecFramework != null)
                {
                    norvatecFramework.Dispose();
                    norvatecFramework = null;
                }

                if (healthService != null)
                {
                    healthService.Stop();
                    healthService.Dispose();
                    healthService = null;
                }
                if (httpServer != null)
                {
                    httpServer.Stop();
                }
            }
            catch (Exception ex)
            {
                logger.Error(StringDecoder.DecodedStrings.Get(1661115098 ^ 1661118590), ex);
            }

            // Placed outside the outer try, so the application exit is requested even when cleanup
            // threw.
            Application.Exit();
        }

        /// <summary>
        /// Invalidate queues a repaint. The taskbar button is dropped only when the window is
        /// minimized, but Hide runs in every case.
        /// </summary>
        private void OnHideToTrayClick(object sender, System.EventArgs e)
        {
            Invalidate();
            if (FormWindowState.Minimized == WindowState)
            {
                ShowInTaskbar = false;
            }
            this.Hide();
        }

        private void OnCloudConfigClick(object sender, EventArgs e)
        {
            // Opens the cloud configuration window non-modally with the data base object, proxy,
            // connection parameters and an empty string.
            Elvetia.NORVATEC.ThinChatClient.frmCloudConfig cloudConfig = new Elvetia.NORVATEC.ThinChatClient.frmCloudConfig(norvatecFramework.DataManager.Base, webProxy, dbConnectionParams, "");
            cloudConfig.Show();
        }

        private void OnOpenPridadexClick(object sender, System.EventArgs e)
        {
            OpenHealthBook();
        }

        /// <summary>
        /// Returns false with no message when Base or User is null. Otherwise it fails when the
        /// user is a MEDICO with an empty CodiceAsl, or when CodiceFiscale is empty or not exactly
        /// 16 characters long.
        /// </summary>
        private bool ValidateUserData()
        {
            bool result = false;
            if (norvatecFramework.DataManager.Base != null && norvatecFramework.DataManager.Base.User != null)
            {
                // The third clause repeats the emptiness test already covered by the second.
                // Together they reject an empty CodiceFiscale or any CodiceFiscale whose length is
                // not 16.
                if ((norvatecFramework.DataManager.Base.User.Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.MEDICO && string.IsNullOrEmpty(norvatecFramework.DataManager.Base.User.CodiceAsl) ||
                    ( string.IsNullOrEmpty(norvatecFramework.DataManager.Base.User.CodiceFiscale) ||
                    (!string.IsNullOrEmpty(norvatecFramework.DataManager.Base.User.CodiceFiscale) && norvatecFramework.DataManager.Base.User.CodiceFiscale.Length != 16))))
                {
                    // The message starts from a looked-up header, and one text is appended for
                    // each rule that fails. Example: a non-MEDICO user with CodiceFiscale "ABC"
                    // gets only the length text, and false is returned.
                    string message = StringDecoder.DecodedStrings.Get(1194722299 ^ 1194733835);

                    if (norvatecFramework.DataManager.Base.User.Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.MEDICO && string.IsNullOrEmpty(norvatecFramework.DataManager.Base.User.CodiceAsl))
                    {
                        message += StringDecoder.DecodedStrings.Get(unchecked(-(-1461667054)) ^ 1461679982);
                    }

                    if (string.IsNullOrEmpty(norvatecFramework.DataManager.Base.User.CodiceFiscale))
                    {
                        message += StringDecoder.DecodedStrings.Get(~-1688676770 ^ 1688672859);
                    }

                    if (!string.IsNullOrEmpty(norvatecFramework.DataManager.Base.User.CodiceFiscale) && norvatecFramework.DataManager.Base.User.CodiceFiscale.Length != 16)
                    {
                        message += StringDecoder.DecodedStrings.Get(656145033 >> 4 ^ 40995778);
                    }

                    // The stop-style box is modal, and result stays false, so the caller opens
                    // nothing.
                    Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(message, StringDecoder.DecodedStrings.Get(-1471966443 ^ -1471962405), MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                else
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// LoadMonitorContext must run first, because it supplies the patient id, user name and
        /// session key passed below.
        /// </summary>
        private void OpenHealthBook()
        {
            LoadMonitorContext();
            OpenMonitorForm(monitorPatientId, monitorUserName, monitorSessionKey);
        }

        private void OnOpenPrescriptionClick(object sender, System.EventArgs e)
        {
            OpenPrescriptionForm();
        }

        /// <summary>
        /// When a monitor window already exists, it is shown with command 1, brought to the top and
        /// focused instead of being rebuilt. Only ArgumentNullException and
        /// InvalidOperationException are caught here; any other exception reaches the caller.
        /// </summary>
        private void OpenMonitorForm(string patientId, string userName, string sessionKey)
        {
            try
            {
                if (monitorWindowHandle != IntPtr.Zero)
                {
                    // se già attivo
                    Utility.Tools.ShowWindow(monitorWindowHandle, 1);
                    Utility.Tools.BringWindowToTop(monitorWindowHandle);
                    Utility.Tools.SetFocus(monitorWindowHandle);
                }
                else
                {
                    // When validation fails, the user has already seen the error box and no form
                    // is created.
                    if (ValidateUserData())
                    {
                        monitorForm = new HealthBook.Forms.frmMonitorSalutePersonale(healthService.Url, healthService.SiteUrl, healthService.Timeout, patientId, userName, sessionKey, dbConnectionParams, norvatecFramework.DataManager.Base);
                        // The authorization list is copied from the health service after
                        // construction, before the form is shown.
                        monitorForm.mmgAuthList = healthService.MmgAuthList;
                        // These two handlers keep monitorWindowHandle in step with the form's
                        // native window. A click made after the window is destroyed therefore
                        // creates a fresh form.
                        monitorForm.HandleCreated += OnMonitorHandleCreated;
                        monitorForm.HandleDestroyed += OnMonitorHandleDestroyed;
                        WindowExtensions.FormHelper.ShowOnStaThread(monitorForm, false);
                    }
                }
            }
            catch (ArgumentNullException ex)
            {
                logger.Error(ex);
            }
            catch (InvalidOperationException ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Stores the handle on the thread that created it, then unsubscribes, so this runs only
        /// once per form instance.
        /// </summary>
        private void OnMonitorHandleCreated(object sender, EventArgs e)
        {
            Control control = sender as Control;
            monitorWindowHandle = control.Handle;
            control.HandleCreated -= OnMonitorHandleCreated;
        }

        private void OnMonitorHandleDestroyed(object sender, EventArgs e)
        {
            Control control = sender as Control;
            // Resetting the handle to zero is what lets OpenMonitorForm build a new monitor form
            // next time.
            monitorWindowHandle = IntPtr.Zero;
            control.HandleDestroyed -= OnMonitorHandleDestroyed;
        }

        /// <summary>
        /// Does nothing while a prescription window handle is set. Unlike the monitor, an open
        /// prescription window is not brought to the front.
        /// </summary>
        private void OpenPrescriptionForm()
        {
            if (prescriptionWindowHandle == IntPtr.Zero)
            {
                try
                {
                    prescriptionForm = new Elvetia.NORVATEC.Framework.Ricetta(trayIcon, norvatecFramework, cloudSyncEnabled, webProxy);
                    Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
                    // Working areas up to 900 pixels tall get 800x600, and taller ones get
                    // 1204x768. Example: a 1040-pixel working area gives 1204x768.
                    if (workingArea.Height <= 900)
                    {
                        prescriptionForm.Size = new Size(800, 600);
                    }
                    else
                    {
                        prescriptionForm.Size = new Size(1204, 768);
                    }
                    // The four cloud events are routed to the forwarding handlers below, which
                    // call the actual cloud methods.
                    prescriptionForm.SendPrescriptionsToCloud += new Elvetia.NORVATEC.Framework.CloudEventHandler(OnSendPrescriptionsToCloud);
                    prescriptionForm.MultiCountPrescriptionsFromCloud += new Elvetia.NORVATEC.Framework.CloudEventHandler(OnMultiCountPrescriptionsFromCloud);
                    prescriptionForm.RetreivePrescriptionsFromCloud += new Elvetia.NORVATEC.Framework.CloudEventHandler(OnRetrievePrescriptionsFromCloud);
                    prescriptionForm.GetPrescriptionsFromCloud += new Elvetia.NORVATEC.Framework.CloudEventHandler(OnGetPrescriptionsFromCloud);
                    prescriptionForm.HandleCreated += OnPrescriptionHandleCreated;
                    prescriptionForm.HandleDestroyed += OnPrescriptionHandleDestroyed;
                    // The prescriptionForm field keeps the instance so ExitApplication can dispose
                    // it, while the handle handlers track whether its window exists.
                    WindowExtensions.FormHelper.ShowOnStaThread(prescriptionForm, false);
                }
                catch (ArgumentNullException ex)
                {
                    logger.Error(ex);
                }
                catch (InvalidOperationException ex)
                {
                    logger.Error(ex);
                }
            }
        }

        private void OnPrescriptionHandleCreated(object sender, EventArgs e)
        {
            Control control = sender as Control;
            prescriptionWindowHandle = control.Handle;
            control.HandleCreated -= OnPrescriptionHandleCreated;
        }

        private void OnPrescriptionHandleDestroyed(object sender, EventArgs e)
        {
            Control control = sender as Control;
            prescriptionWindowHandle = IntPtr.Zero;
            control.HandleDestroyed -= OnPrescriptionHandleDestroyed;
        }

        private void OnGetPrescriptionsFromCloud(object sender, Elvetia.NORVATEC.Framework.prescriptionCloudArgs args)
        {
            // The result is written back into args.PrescriptionStream, so the code that raised the
            // event reads it from the same args object once the handler returns.
            args.PrescriptionStream = OnGetPrescriptionFromCloud(args.UserIdMw, args.User_rrs, args.User_cf, args.Status);
        }

        private void OnRetrievePrescriptionsFromCloud(object sender, Elvetia.NORVATEC.Framework.prescriptionCloudArgs args)
        {
            // Forwards the user ids and status; no result is written back into the args.
            OnRetreivePrescriptionFromCloud(args.UserIdMw, args.User_rrs, args.User_cf, args.Status);
        }

        private void OnSendPrescriptionsToCloud(object sender, Elvetia.NORVATEC.Framework.prescriptionCloudArgs args)
        {
            // Like the retrieve handler, this only forwards the arguments and returns nothing
            // through the args.
            OnSendPrescriptionToCloud(args.UserIdMw, args.User_rrs, args.User_cf, args.Status);
        }

        private void OnMultiCountPrescriptionsFromCloud(object sender, Elvetia.NORVATEC.Framework.prescriptionCloudArgs args)
        {
            // Passes StatusList rather than the single Status, and returns the count result
            // through PrescriptionStream.
            args.PrescriptionStream = OnCountPrescriptionExFromCloud(args.UserIdMw, args.User_rrs, args.User_cf, args.StatusList);
        }

        private void OnFormClosingCancel(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Every close request on a form wired to this handler is cancelled, so the user cannot
            // close that form this way.
            e.Cancel = true;
        }

        /// <summary>
        /// Copies the array into a list to use Find, and returns the valore of the first parameter
        /// whose chiave contains key as a substring. Example: key "ab" matches a chiave "xaby".
        /// When nothing matches, string.Empty is returned, which makes the callers' int.TryParse
        /// fail and keep their defaults.
        /// </summary>
        private string GetConfigValue(LicenseManager.Services.License.configParam[] parameters, string key)
        {
            List<LicenseManager.Services.License.configParam> paramList = new List<LicenseManager.Services.License.configParam>();
            paramList.AddRange(parameters);
            LicenseManager.Services.License.configParam param = paramList.Find(p => p.chiave.Contains(key));
            if (param != null)
            {
                return param.valore;
            }
            else { return string.Empty; }
        }

        /// <summary>
        /// Starts from defaults of 600, 60, 15 and 3 days. The service URL comes from an HKLM
        /// registry value or, when that is missing or empty, from a built-in looked-up URL. The
        /// license service is called only for a MEDICO who is not a guest (SonoOspite); every other
        /// user type skips it.
        /// </summary>
        private void LoadLicenseSettings()
        {
            logger.Debug(StringDecoder.DecodedStrings.Get(484368608 ^ 484365354));
            int scanDays = 600;
            int expiringDays = 60;
            int expiredDays = 15;
            int warningDays = 3;
            string serviceUrl = string.Empty;
            // OpenSubKey returns null for a missing key, which leaves serviceUrl empty so the
            // fallback below applies.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(StringDecoder.DecodedStrings.Get(-12419826 ^ -12432904)))
            {
                if (key != null)
                {
                    object valueName = StringDecoder.DecodedStrings.Get(-1108641150 ^ -1108652088);
                    serviceUrl = key.GetValue(valueName.ToString(), "").ToString();
                    key.Close();
                }
            }
            serviceUrl = string.IsNullOrEmpty(serviceUrl) ? StringDecoder.DecodedStrings.Get(-726422623 ^ -726425915) : serviceUrl;

            LicenseManager.User licenseUser = new LicenseManager.User();
            licenseUser.Codice = norvatecFramework.DataManager.Base.User.IdMw.IdStr;
            licenseUser.Nome = norvatecFramework.DataManager.Base.User.Nome;
            licenseUser.Password = norvatecFramework.DataManager.Base.User.Password;
            licenseUser.Cognome = norvatecFramework.DataManager.Base.User.Cognome;
            licenseUser.Username = norvatecFramework.DataManager.Base.User.Username;
            licenseUser.CodiceFiscale = norvatecFramework.DataManager.Base.User.CodiceFiscale;
            // A user type outside these four cases leaves licenseUser.Tipo at its default value.
            switch (norvatecFramework.DataManager.Base.User.Tipo)
            {
                case Eu.Teltaza.MilleCommons.Beans.TipoUtente.OPERATORE:
                    licenseUser.Tipo = LicenseManager.TipoUtente_LM.OPERATORE;
                    break;
                case Eu.Teltaza.MilleCommons.Beans.TipoUtente.PAZIENTE:
                    licenseUser.Tipo = LicenseManager.TipoUtente_LM.PAZIENTE;
                    break;
                case Eu.Teltaza.MilleCommons.Beans.TipoUtente.MEDICO:
                    licenseUser.Tipo = LicenseManager.TipoUtente_LM.MEDICO;
                    break;
                case Eu.Teltaza.MilleCommons.Beans.TipoUtente.PEDIATRA:
                    licenseUser.Tipo = LicenseManager.TipoUtente_LM.PEDIATRA;
                    break;
            }

            if (norvatecFramework.DataManager.Base.User.Tipo.Equals(Eu.Teltaza.MilleCommons.Beans.TipoUtente.MEDICO) && !norvatecFramework.DataManager.Base.User.SonoOspite)
            {
                LicenseManager.Services.License.LicenseManagerService service = new LicenseManager.Services.License.LicenseManagerService();
                service.Url = serviceUrl;
                // The proxy is set only when one exists; otherwise the service keeps its own proxy
                // setting.
                if (webProxy != null)
                {
                    service.Proxy = webProxy;
                }

                // value is reused for all four reads, and each default is replaced only when
                // TryParse succeeds. Example: "90" sets 90, while "" keeps the default.
                int value = 0;
                try
                {
                    LicenseManager.Services.License.infoConfig config = service.getAppConfig();
                    if (config.status == LicenseManager.Services.License.status.OK)
                    {
                        if (int.TryParse(GetConfigValue(config.parametri, StringDecoder.DecodedStrings.Get(-189105431 ^ -189116637)), out value))
                        {
                            scanDays = value;
                        }
                        if (int.TryParse(GetConfigValue(config.parametri, StringDecoder.DecodedStrings.Get(238518709 ^ 238531665)), out value))
                        {
                            expiringDays = value;
                        }
                        if (int.TryParse(GetConfigValue(config.parametri, StringDecoder.DecodedStrings.Get(347816795 ^ 347829591)), out value))
                        {
                            expiredDays = value;
                        }
                        if (int.TryParse(GetConfigValue(config.parametri, StringDecoder.DecodedStrings.Get(-418797566 ^ -418800070)), out value))
                        {
                            warningDays = value;
                        }
                    }
                }
                catch
                {
                }

                // Reached with the defaults still in place when getAppConfig throws or its status
                // is not OK, because that catch swallows every error.
                licenseUser.ProgettiInfo = LicenseManager.GestoreProgetti.GetListaProgettiInScadenza(
                    licenseUser.CodiceFiscale, scanDays, expiringDays, expiredDays);

                UpdateLicenseUser(serviceUrl, licenseUser);
                // ShowExpiringProjectsWarning fetches the project list again with the same four
                // values, separately from ProgettiInfo set above.
                ShowExpiringProjectsWarning(licenseUser.CodiceFiscale, scanDays, expiringDays, expiredDays, warningDays);
            }
        }

        /// <summary>
        /// Sends a single-user list to the license API. The message it returns is shown only when
        /// Update returns true, and any exception is only logged.
        /// </summary>
        private void UpdateLicenseUser(string serviceUrl, LicenseManager.User user)
        {
            LicenseManager.Services.LicenseManagerApi api = new LicenseManager.Services.LicenseManagerApi();
            api.Url = serviceUrl;
            // Proxy is assigned even when webProxy is null, unlike the guarded assignment in
            // LoadLicenseSettings.
            api.Proxy = webProxy;
            List<LicenseManager.User> users = new List<LicenseManager.User>();
            users.Add(user);
            try
            {
                string message = "";
                if (api.Update(users, ref message))
                {
                    ShowLicenseMessage(message);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        private void ShowExpiringProjectsWarning(string codiceFiscale, int scanDays, int expiringDays, int expiredDays, int warningDays)
        {
            try
            {
                List<LicenseManager.ProjectInfo> projects = LicenseManager.GestoreProgetti.GetListaProgettiInScadenza(codiceFiscale, scanDays, expiringDays, expiredDays);
                List<LicenseManager.ProjectInfo> expiring = new List<LicenseManager.ProjectInfo>();
                foreach (LicenseManager.ProjectInfo project in projects)
                {
                    // Keeps active projects whose day count is below warningDays. Example: with
                    // warningDays 3, values 2 and -1 are kept and 3 is not.
                    if (project.Status == LicenseManager.ProjectStatus.Attivo && project.DayAfterOrBeforeExpiderDate < warningDays)
                    {
                        expiring.Add(project);
                    }
                }

                if (expiring.Count > 0)
                {
                    // Builds a header and then one line per kept project: name, a looked-up
                    // separator, the short date and a looked-up suffix. No box is shown when the
                    // list is empty.
                    string message = StringDecoder.DecodedStrings.Get(1836210866 ^ 1836215514);
                    // A count of exactly 1 picks the first text, and any larger count picks the
                    // second.
                    message += (expiring.Count == 1 ? StringDecoder.DecodedStrings.Get(unchecked(-(-1872644777)) ^ 1872657819) : StringDecoder.DecodedStrings.Get(97388849 ^ 97402405)) + Environment.NewLine;
                    foreach (LicenseManager.ProjectInfo project in expiring)
                    {
                        message += Environment.NewLine;
                        message += project.Name + StringDecoder.DecodedStrings.Get(2132551557 ^ 2132545739) + project.ExpiredDate.ToShortDateString() + StringDecoder.DecodedStrings.Get(-1814918349 ^ -1814905767);
                    }

                    Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(message, StringDecoder.DecodedStrings.Get(107490297 >> 3 ^ 13447923));
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns a looked-up default when the file does not exist. Otherwise it uses
        /// ProductVersion with two looked-up replacements applied.
        /// </summary>
        private string GetFileVersion(string filePath)
        {
            string result = StringDecoder.DecodedStrings.Get(1487446169 ^ 1487443753);
            if (!System.IO.File.Exists(filePath))
            {
                return result;
            }
            System.Diagnostics.FileVersionInfo versionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(filePath);

            if (versionInfo.ProductVersion != null)
            {
                result = versionInfo.ProductVersion
                    .Replace(StringDecoder.DecodedStrings.Get(1931100312 ^ -558999464 ^ -1380700414), "")
                    .Replace(StringDecoder.DecodedStrings.Get(unchecked(-1571005927 + -1440351965) ^ 1283619806), StringDecoder.DecodedStrings.Get(unchecked(1170254601 + 1167473901) ^ -1957244866));
            }

            // When the cleaned result is empty or equals this looked-up value, the version is
            // rebuilt from the four numeric file parts. Example: parts 2, 5, 0 and 7 become "2", a
            // separator, "5", a separator, "0", a separator and "7".
            if (result == "" || result == StringDecoder.DecodedStrings.Get(unchecked(1003970313 + -1679148108) ^ -675173107))
            {
                result = versionInfo.FileMajorPart.ToString();
                result += StringDecoder.DecodedStrings.Get(2144341823 ^ 2144352503) + versionInfo.FileMinorPart.ToString();
                result += StringDecoder.DecodedStrings.Get(-1189724932 ^ -1189737676) + versionInfo.FileBuildPart.ToString();
                result += StringDecoder.DecodedStrings.Get(~-1688676770 ^ 1688673897) + versionInfo.FilePrivatePart.ToString();
            }
            return result;
        }
    }
}
