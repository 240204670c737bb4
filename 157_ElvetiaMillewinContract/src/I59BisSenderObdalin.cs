/*
 * Declares one send operation over Assistito59Bis items, a user, IMillewin and a date range.
 */
using System;
using System.Collections.Generic;

namespace Elvetia.Millewin.Contract
{
    public interface I59BisSenderObdalin
    {
        void send(List<Beans.Assistito59Bis> assistiti, Beans.User User, IMillewin Millewin, DateTime DataDa, DateTime DataA);
    }
}
