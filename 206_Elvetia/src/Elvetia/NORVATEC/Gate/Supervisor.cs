/*
 * Declares a delegate for events that pass only a sender and EventArgs.
 */
namespace Elvetia.NORVATEC.Gate {
    using System;

	public delegate void supFinishEventHandler (object sender, EventArgs ea) ;
}
