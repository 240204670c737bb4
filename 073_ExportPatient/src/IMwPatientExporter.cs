/*
 * Declares the patient exporter contract as a dispatch-only COM interface, so late-bound COM
 * clients call its export, import and info methods by name; every method returns a string.
 */
using System.Runtime.InteropServices;

namespace ExportPatient
{
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch),]
	public interface IMwPatientExporter
	{
		/// <summary>
		/// The trailing ifprivacy is marked Optional, so COM callers of the P variants may leave it
		/// out.
		/// </summary>
		string ExportWithAttachmentsP(string codici, string hexuserid, string exfilenamepath, bool ifdel, [Optional] bool ifprivacy);

		string ExportP(string codici, string hexuserid, string exfilenamepath, bool ifdel, [Optional] bool ifprivacy);

		// esporta dati del paziente NON allegati
		string Export(string codici, string hexuserid, string exfilenamepath, bool ifdel);

		// esporta dati del paziente e allegati
		string ExportWithAttachments(string codici, string hexuserid, string exfilenamepath, bool ifdel);

		string Import(string hexuserid, string filenamepath);
		string GetInfo(string filenamepath);
	}
}
