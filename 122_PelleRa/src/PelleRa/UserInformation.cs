using System;

namespace PelleRa
{
    /// <summary>
    /// Class UserInformation.
    /// </summary>
    public class UserInformation
    {
        /// <summary>
        /// Gets or sets the prodotto cme.
        /// </summary>
        /// <value>The prodotto cme.</value>
        public string ProdottoCME { get; set; }
        /// <summary>
        /// Gets or sets the versione add on.
        /// </summary>
        /// <value>The versione add on.</value>
        public string VersioneAddOn { get; set; }
        /// <summary>
        /// Gets or sets the versione cme.
        /// </summary>
        /// <value>The versione cme.</value>
        public string VersioneCME { get; set; }
        /// <summary>
        /// Gets or sets the versione cr.
        /// </summary>
        /// <value>The versione cr.</value>
        public string VersioneCR { get; set; }
        /// <summary>
        /// Gets or sets the cf titolare.
        /// </summary>
        /// <value>The cf titolare.</value>
        public string CFTitolare { get; set; }
        /// <summary>
        /// Gets or sets the os.
        /// </summary>
        /// <value>The os.</value>
        public string OS { get; set; }
        /// <summary>
        /// Gets or sets the name of the os.
        /// </summary>
        /// <value>The name of the os.</value>
        public string OSName { get; set; }
        /// <summary>
        /// Gets or sets the device identifier.
        /// </summary>
        /// <value>The device identifier.</value>
        public string DeviceId { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserInformation"/> class.
        /// </summary>
        /// <param name="cfTitolare">The cf titolare.</param>
        public UserInformation(string cfTitolare)
        {
            ProdottoCME = "FGV_SaR";

            // This lookup runs outside the try blocks, so a failure here throws out of the
            // constructor.
            Utility.DBConnectionParams dBConnectionParams = Utility.GenericUtils.GetParamsFromMillePs_dsn(Utility.GenericUtils.MilleDbCnnString());

            try
            {
                String rel = (String)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("SAR", "REL");
                VersioneCME = rel;

                //Leggo la release add on
                rel = (String)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("SAR", "RELSF");
                // When RELSF is missing or empty, the add-on version defaults to "1.5".
                if (string.IsNullOrEmpty(rel))
                { rel = "1.5"; }
                VersioneAddOn = rel;                                
            }
            catch (Exception ex)
            {

            }
             
            try
            {
                // When PELLERA/VERS can be read, it replaces the SAR/REL value in VersioneCME.
                // Errors in either block are ignored, and the earlier value is kept.
                String rel = (String)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("PELLERA", "VERS");
                VersioneCME = rel;
            }
            catch (Exception ex)
            {

            }            

            using (MilleBridge.MilleDbStorage dBConnection = new MilleBridge.MilleDbStorage(dBConnectionParams))
            {                
                VersioneCR = dBConnection.getVersionCatalogo();
                // Removes the "CR " prefix; for example, "CR 2.3" becomes "2.3".
                VersioneCR = VersioneCR.Replace("CR ", string.Empty);
            }

            CFTitolare = cfTitolare;

            OperatingSystem os = Environment.OSVersion;
            OS = os.Version.ToString();
            OSName = os.VersionString.ToString();
            DeviceId = Eu.Teltaza.MilleCommons.Utility.MilleUtils.GetMacAddress();
        }

        /// <summary>
        /// Gets the user agent.
        /// </summary>
        /// <returns>System.String.</returns>
        public string GetUserAgent()
        {
            // The fields are joined with '|' in a fixed order: product, CME version, OS name, OS
            // version, holder's fiscal code, device id.
            return ProdottoCME + "|" + VersioneCME + "|" + OSName + "|" + OS + "|" + CFTitolare + "|" + DeviceId;
        }
    }
}
