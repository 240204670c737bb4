using System;

namespace Elvetia.NORVATEC.Contract
{
    /// <summary>
    /// A single string goes in and out; the structure of param is up to the implementation.
    /// </summary>
    public interface ISissBridge : IDisposable  
    {
        /// <summary>
        /// comunicazione con il bridge per norvatec da mpp e sissbatch
        /// </summary>
        string SendData(string param);
    }
}
