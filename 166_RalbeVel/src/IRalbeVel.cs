/*
 * Exposes to COM clients, late-bound through IDispatch, one call that takes an algorithm id, JSON
 * parameters and a key and returns a string.
 */
using System.Runtime.InteropServices;
using RalbeVel.Algorithms;
using Newtonsoft.Json;
using System.Windows.Forms;

namespace RalbeVel
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRalbeVel
    {
        string ExecuteAlgorithm(string algorithmId, string jsonParameters, string apiKey);
    }
}
