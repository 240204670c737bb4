/*
 * Declares a COM-visible interface with write-only logging settings and two entry points, each
 * taking two username/password pairs.
 */
using System.Runtime.InteropServices;

namespace Flussi59BisCom
{
    /// <summary>
    /// IDispatch-only means COM clients bind members by name at run time, not through a vtable.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    interface IFlussi59Bis
    {
        #region Interfaccia IFlussi59Bis

        bool Log { set; }
        bool Debug { set; }

        string LogDir { set; }
        #endregion

        #region Interfaccia per procedura di creazione del flussi
        void Start(string MwUsername, string MwPassword, string X1V1Username, string X1V1Password);
        void Start_StiliVita(string MwUsername, string MwPassword, string X1V1Username, string X1V1Password);
        #endregion
    }
}
