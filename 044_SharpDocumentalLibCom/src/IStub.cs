/*
 * Declares the contract that COM clients use for a document-storage stub. Credential and folder
 * state are exposed as properties. Methods check, create or select user and patient folders, and
 * store, fetch, delete and annotate documents. InitStub takes proxy settings and a user id.
 * RootFolderPath is the only property with a setter.
 */
using System;
using System.Runtime.InteropServices;
using log4net;
using log4net.Config;
using Microsoft.Win32;

namespace SharpDocumentalLibCom
{
	/// <summary>
	/// A dual interface lets COM callers bind either early through the vtable or late through
	/// IDispatch, so member order and signatures form the binary contract.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IStub
	{
		string UserName
		{
			get;
		}

		string UserPassword
		{
			get;
		}

		string CodiceFiscale
		{
			get;
		}

		string ClientUrl
		{
			get;
		}

		string Ticket
		{
			get;
		}

		string RootFolderPath
		{
			get;
			set;
		}

		string UserFolderId
		{
			get;
		}

		string PatientFolderId
		{
			get;
		}

		string WorkingDocumentalClass
		{
			get;
		}

		string GetLastError(string errore);

		void InitStub(bool proxyenabled, string proxyserver, string proxyusername, string proxypassword, string userid);

		bool IsMedicoAbilitato(string userName, string userPassword, string codiceFiscale);

		bool checkUserFolder(string userName, string userPassword, string codiceFiscale);

		string SetNewUserFolder(string userName, string userPassword, string codiceFiscale);

		/// <summary>
		/// Compilers warn callers of this member to use checkUserFolder followed by
		/// SetNewUserFolder instead.
		/// </summary>
		[Obsolete("Usare checkUserfolder + SetNewUserFolder: adesso se non esiste la cartella, si chiede se crearla")]
		string SetUserFolder(string userName, string userPassword, string codiceFiscale);

		string SetPatientFolder(string codiceFiscale);

		string SetExistingUserFolder(string userName, string userPassword, string codiceFiscale);

		string GetOrSetPatientFolder(string codiceFiscale);

		byte[] GetDocumentBytes(string documentId);

		bool SetWorkingDocumentalClass(string documentalClassName);

		int GetUserMaxBufferSize(string user, string pass);

		string PutDocument(string codice, string rowid, string userid, string indirizzo);

		string PutDocumentEx(string codice, string rowid, string userid, string indirizzo, string nome, string nota);

		bool GetDocument(string documentId, string indirizzo);

		bool DeleteDocument(string documentId);

		int GetMaxBufferSize(string t);

		/// <summary>
		/// The signature allows creationDate to be null.
		/// </summary>
		string PutDocumentByte(string codice, string rowid, string userid, byte[] bytes, string file_name_with_ext, string titolo, string nota, string cfTitolare, DateTime? creationDate);

		/// <summary>
		/// Both sizes are returned through out parameters, separate from the bool result.
		/// </summary>
		bool GetSpaceLeft(out long occupiedSpace, out long freeSpace);

		bool UpdateNota(string documentId, string newNota);

		bool UpdateTitolo(string documentId, string newTitolo);
	}
}
