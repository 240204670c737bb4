/*
 * Declares the start modes as a plain enum with no explicit values.
 */
using System.Windows.Forms;
using Utility;


namespace ControlManager
{
    public enum UtilMgrStartMode
    {
   
        /// <summary>
        /// First member has value 0, so it is also the default of any unassigned UtilMgrStartMode.
        /// </summary>
        nuovoRRSLocalSybase,
        nuovoRRSLocalSqlite,        
        migrazioneRRSLocal,
        backupCompleto,
        backupCompletoConAllegati,
        backupSoloTesti,
        backupPazientiUtente,
        restore,
        restoreAllegati,
        integrityCheck,
        tabelleDaInternet,
        /// <summary>
        /// Values count up by one in declaration order, ending at 11 here, so reordering members
        /// changes their numbers.
        /// </summary>
        prontuarioDaInternet
    }
}
