/*
 * Declares a barcode client contract, set up with an IP address and port, that stores and returns
 * barcodes by printer name, plus an enum listing function names.
 */
using System;

using Elvetia.Millewin.Contract;

namespace Barcode.Client
{
	public interface IBarcodeClient
	{
		void Init(string ipaddress, int port);
		void SetBarcode(string nomeStampante, string barcode, bool ordineinverso, out Int32 nErrore);
		string DammiBarcode(string nomeStampante, IMillewin millewin);
		string DammiBarcode(string nomeStampante, out bool ordineinverso, out Int32 nErrore);
		string ReadBarcode(string nomeStampante, out bool ordineinverso, out Int32 nErrore);
		bool CheckCodiceControllo(string bc, string checkcode);
	}

	/// <summary>
	/// Members take implicit values 0 to 3 in declaration order, so reordering or inserting members
	/// changes their numbers.
	/// </summary>
	public enum RPC_BarcodeFunction
	{
		SetBarcode,
		DammiBarcode,
		ReadBarcode,
		DammiLastError,
	}
}
