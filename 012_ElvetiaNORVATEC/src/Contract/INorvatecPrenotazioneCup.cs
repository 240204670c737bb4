/*
 * Set up once through Init with an IMillewin host, then called per QueueRow: Manager returns
 * print_promemoria and app_msg as out parameters, and Cancellation returns a bool.
 */
using Elvetia.Millewin.Contract;
using System.Collections.Generic;
using Beans;

namespace Elvetia.NORVATEC.Contract
{
    public interface INorvatecPrenotazioneCup
    {
        void Init(IMillewin millewin);
        void Manager(QueueRow prescription_row, out bool print_promemoria, out string app_msg);

        //for compatibility with PRESCR_8
        void Manager(QueueRow prescription_row, List<QueueRow> prescrizioniSelezionate, out bool print_promemoria, out string app_msg);
        bool Cancellation(QueueRow prescription_row);
    }
}
