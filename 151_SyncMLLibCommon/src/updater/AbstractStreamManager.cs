using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using log4net;
using Utility.IniFiles.Light;
using SyncMLContract;
using Utility;

namespace SyncMLLibCommon.updater
{
    /// <summary>
    /// chiusura template bing stream file
    /// </summary>
    public abstract class AbstractStreamManager : AbstractUpdaterManager
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(AbstractStreamManager));

        /// <summary>
        /// file name of record list
        /// </summary>
        protected IniFileLight FileIni;

        /// <summary>
        /// get from properties file name the tag
        /// </summary>
        /// <returns></returns>
        protected abstract string GetDatabaseList();

        /// <summary>
        /// calss constructor
        /// </summary>
        /// <param name="FileIniInstall"></param>
        public AbstractStreamManager(IniFileLight FileIniInstall)
        {
            // Tables are read in the constructor, so the general section must already be present
            // in the ini file.
            this.FileIni = FileIniInstall;
            // Called from the base constructor, before any derived constructor body has run.
            this.tablesToRead();
        }
        
        /// <summary>
        /// from ini file get database params
        /// </summary>
        /// <param name="source">key of data base</param>
        /// <returns></returns>
        protected override DBConnectionParams DetectDatabaseInfo(string source)
        {
            // Default port; note TryParse below overwrites it with 0 when PortNumber is missing or
            // not numeric, so 5432 is never kept.
            int portNumber = 5432;
            // Section name is the resource name followed by the source key, for example resource
            // "X/" and source "0" gives section "X/0".
            string hostName = FileIni.Sections[GetResourceName() + source]["HostName"];
            string databaseName = FileIni.Sections[GetResourceName() + source]["DatabaseName"];
            string portString = FileIni.Sections[GetResourceName() + source]["PortNumber"];
            string userName = FileIni.Sections[GetResourceName() + source]["UserName"];
            string userPassword = FileIni.Sections[GetResourceName() + source]["UserPassword"];
            string providerString = string.Empty;
            // Provider is optional; when it is absent or empty the default of DBConnectionParams
            // is left untouched.
            if (this.FileIni.Sections[GetResourceName() + source].ContainsKey("Provider"))
            {
                providerString = this.FileIni.Sections[GetResourceName() + source]["Provider"];
            }
            DBConnectionParams paramsInfo = new DBConnectionParams();
            paramsInfo.HostName = hostName;
            paramsInfo.DataBaseName = databaseName;
            Int32.TryParse(portString, out portNumber);
            paramsInfo.PortNumber = portNumber;
            paramsInfo.UserName = userName;
            paramsInfo.UserPassword = userPassword;
            if (!string.IsNullOrEmpty(providerString))
            {
                paramsInfo.Provider = providerString;
            }
            return paramsInfo;
        }

        /// <summary>
        /// find out how many destination must update
        /// </summary>
        /// <returns>count of database</returns>
        protected override int DestinationCounter()
        {
            // The key to read comes from the subclass; the value must be a whole number of
            // destinations.
            string destinationString = FileIni.Sections["general"][GetDatabaseList()];
            if (string.IsNullOrEmpty(destinationString))
            {
                logger.Error("File di properties non formattato correttamente, inserire il tag SrcName nella sezione general.");
                throw new Exception("File di properties non formattato correttamente, inserire il tag SrcName nella sezione general.");
            }
            // Throws FormatException for non-numeric text; zero means Execute updates nothing.
            return Convert.ToInt32(destinationString);
        }

        /// <summary>
        /// get option true/false of input section if agent or gateway
        /// </summary>
        /// <returns>true or false</returns>
        protected override bool UpdateTranscode()
        {
            // Throws if the key holds anything other than true or false text.
            return System.Convert.ToBoolean(this.FileIni.Sections["general"]["UpdateTranscodeMillelight"]);
        }

        /// <summary>
        /// from file ini init semple log stream
        /// </summary>
        private void tablesToRead()
        {
            int indexTable = 0;
            Dictionary<string, string> logSection = this.FileIni.Sections["general"];
            string typeTableJson = "";
            // Reads table_0, table_1 and so on, stopping at the first missing index, so a gap
            // hides every later entry.
            while (logSection.TryGetValue("table_" + indexTable.ToString(), out typeTableJson))
            {//find all occurrences of parametric tables
                OptionSync optionSync = JsonConvert.DeserializeObject<OptionSync>(typeTableJson);
                // Ordinary tables get the "_ctlg" suffix as their type, for example "foo" becomes
                // "foo_ctlg"; the two list tables keep their own name.
                if (!optionSync.TableName.Equals("tables") && !optionSync.TableName.Equals("elenco_tabelle"))
                {
                    optionSync.SetType(optionSync.TableName + "_ctlg");
                }
                else
                {
                    optionSync.SetType(optionSync.TableName);
                }
                this.Tables.Add(optionSync); indexTable++;
            }
        }
    }//..end of class..//
}
