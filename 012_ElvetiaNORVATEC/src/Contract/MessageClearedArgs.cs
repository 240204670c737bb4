using System;

namespace Elvetia.NORVATEC.Contract
{
    /// <summary>Arguments of IMemoryMessage.BeforeClear.</summary>
    public class MessageClearedArgs : EventArgs
    {
    }
}
