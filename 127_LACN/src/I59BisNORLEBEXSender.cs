using System;
using System.Collections.Generic;
using Elvetia.Millewin.Contract;

namespace LACN
{
    /// <summary>
    /// The NORLEBEX art. 59-bis and lifestyle flow sender (PelleRa.Servizi implements it; the flow
    /// screens of 160 call it): send the flows and show their outcomes.
    /// </summary>
    public interface I59BisNORLEBEXSender
    {
        string InvioStiliVita(Dictionary<string, Beans.PazienteMW> assistiti, Beans.User user, IMillewin Millewin, DateTime DataDa, DateTime DataA);
        string InvioFlussi59Bis(List<Beans.Assistito59Bis> assistiti, Beans.User User, IMillewin Millewin, DateTime DataDa, DateTime DataA);
        void ShowEsitoFlussi59Bis(IMillewin Millewin, Utility.DBConnectionParams connectionParams);
        void ShowEsitoStiliVita(IMillewin Millewin, Utility.DBConnectionParams connectionParams);
    }
}
