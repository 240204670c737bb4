using System;
using Utility;
using Elvetia.Millewin.Contract;

namespace Elvetia.NORVATEC.Contract
{
    /// <summary>
    /// Plug-in contract for a dematerialization project; Init supplies the same three project
    /// values exposed by the properties, plus the GateParameters for database access.
    /// </summary>
    public interface IDemat : IDisposable
    {
        /// <summary>
        /// The IUP's id(8 digit).
        /// </summary>
        String projectId { get; set; }

        /// <summary>
        /// The IUP file name.
        /// </summary>
        String projectFilename { get; set; }

        /// <summary>
        /// the IUP assemlbly name (assembly in which is contained all IUP source code)
        /// </summary>
        String projectAssemblyName { get; set; }

        /// <summary>
        /// Takes the IMillewin host per call, since the contract keeps no host reference of its
        /// own.
        /// </summary>
        String DematVisualization(string parameter, IMillewin millewin);

        /// <param name="prescription">prescription data</param>
        void Main(Elvetia.NORVATEC.Model.QueueRow prescription);

        /// <summary>
        /// init controller:
        /// - id procol - to retrive the protocol file name
        ///  - glb_parameters ojbect - to comunicate with data base
        /// </summary>
        void Init(String projectId, String fileName, string assemblyName, GateParameters glb_params);

        /// <summary>
        /// Close sits alongside Dispose from IDisposable; the contract does not say which one
        /// releases resources.
        /// </summary>
        void Close ();
    }
}
