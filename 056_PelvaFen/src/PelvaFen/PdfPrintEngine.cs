/*
 * Lists printers and their paper bins, counts PDF pages and sends PDF documents to a named printer
 * through a PDFLibrary object. The constructor creates the library object and calls Init, which
 * must succeed before anything else: it unlocks the library, then caches the printer list and the
 * default printer name. Printing a file loads it, saves it to bytes and hands them to the
 * byte-array Print overload. That overload loads the bytes again, can rearrange the pages with
 * DeletePageAndDraw, applies paper, orientation and tray settings, then prints a page range. The
 * print, bin and page-count methods check the unlock state first, and failures surface as
 * PdfPrintEngineException carrying an error code.
 */
using System;
using System.Collections.Generic;
using ElvaTor;
using System.Security.Cryptography;

namespace PelvaFen
{
	public class PdfPrintEngine : IDisposable
	{
        /// <summary>
        /// Created in the constructor and used by every method; DisposeLibrary sets it to null, and
        /// any later call then fails on it.
        /// </summary>
        private PDFLibrary _PdfLibrary;
		private string _LicInfo;
		private string _Version;
		private string _DefaultPrinterName;
		/// <summary>
		/// Starts empty and is replaced by Init; InstalledPrinters returns this same list object,
		/// not a copy.
		/// </summary>
		private List<string> _PrinterList;

		public List<string> InstalledPrinters
		{
			get
			{
				return _PrinterList;
			}
		}

		public string DefaultPrinterName
		{
			get
			{
				return _DefaultPrinterName;
			}
		}
        
		public PdfPrintEngine()
		{
            _LicInfo = string.Empty;
            _Version = string.Empty;
            _DefaultPrinterName = string.Empty;
            _PrinterList = new List<string>();
            _PdfLibrary = new PDFLibrary("<pdf library path>");
			// A missing or locked library makes the constructor throw, so a constructed engine has
			// always passed Init once.
			Init();
		}

		/// <summary>
		/// Public, so calling it again reloads the printer list and the default printer name. The
		/// unlock key is applied only when LibraryLoaded is true; otherwise ERR_LOCATE_LIB is
		/// thrown.
		/// </summary>
		public void Init()
		{
			
			if (_PdfLibrary.LibraryLoaded())
			{
				_PdfLibrary.UnlockKey("<license key>");
				
				// Only 0 is rejected here, while the other methods go on only when Unlocked
				// returns exactly 1.
				if (_PdfLibrary.Unlocked() == 0)
				{
					throw new PdfPrintEngineException(PdfPrintEngineErrorCode.ERR_UNLOCK_LIB, "<unreadable>");
				}
				
				_Version = _PdfLibrary.LibraryVersion();
				_LicInfo = _PdfLibrary.LicenseInfo();
				_PrinterList = GetAvailablePrinterList();
				_DefaultPrinterName = _PdfLibrary.GetDefaultPrinterName();
				return;
			}
			throw new PdfPrintEngineException(PdfPrintEngineErrorCode.ERR_LOCATE_LIB, "<unreadable>");
		}

		private List<string> GetAvailablePrinterList()
		{
			List<string> list = new List<string>();
			if (_PdfLibrary.Unlocked() == 1)
			{
				 string printerNames;
				printerNames = _PdfLibrary.GetPrinterNames();
				// Names are comma-separated, and RemoveEmptyEntries drops blanks, so "A,,B,"
				// yields just "A" and "B".
				string[] array = printerNames.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				string[] array2 = array;
				for (int i = 0; i < array2.Length; i++)
				{
					 string item;
					item = array2[i];
					list.Add(item.Replace("<unreadable>", ""));
				}
			}
			else
			{
				throw new PdfPrintEngineException(PdfPrintEngineErrorCode.ERR_UNLOCK_LIB, "<unreadable>");
			}
			return list;
		}

		/// <summary>
		/// Parses the library's bin list for one printer into PrinterBin objects; throws
		/// ERR_UNLOCK_LIB when the library is not unlocked.
		/// </summary>
		public List<PrinterBin> GetPrinterBins(string printer_name)
		{
			List<PrinterBin> list = new List<PrinterBin>();
			if (_PdfLibrary.Unlocked() == 1)
			{
				 string printerBins;
				printerBins = _PdfLibrary.GetPrinterBins(printer_name);
				char[] lineBreaks = new char[2];
				lineBreaks[0] = '\r';
				lineBreaks[1] = '\n';
				// Splitting on both CR and LF while dropping empty entries keeps "\r\n" pairs from
				// producing blank lines.
				string[] binLines = printerBins.Split(lineBreaks, StringSplitOptions.RemoveEmptyEntries);
				string[] array3 = binLines;
				for (int i = 0; i < array3.Length; i++)
				{
					 string binLine;
					binLine = array3[i];
					char[] separator = new char[] { ',' };
					 string[] binFields;
					binFields = binLine.Split(separator, StringSplitOptions.RemoveEmptyEntries);
					// A line must split into exactly two fields, and the name must still hold text
					// after the removal and Trim. "15,Upper tray" becomes bin 15 named "Upper
					// tray"; a name that itself contains a comma gives three fields and is
					// skipped.
					if (binFields.Length == 2 && binFields[1].Replace("<unreadable>", "").Trim() != string.Empty)
					{
						 PrinterBin item;
						// Convert.ToInt32 throws on a non-numeric first field, and nothing in this
						// method catches it.
						item = new PrinterBin(System.Convert.ToInt32(binFields[0]), binFields[1].Replace("<unreadable>", "").Trim());
						list.Add(item);
					}
				}
			}
			else
			{
				throw new PdfPrintEngineException(PdfPrintEngineErrorCode.ERR_UNLOCK_LIB, "<unreadable>");
			}
			return list;
		}

		/// <summary>
		/// Returns without doing anything when the library is not unlocked. Any exception inside
		/// the try, including the ERR_LOADING_FILE one thrown below, is rethrown as ERR_GENERIC
		/// with the original message.
		/// </summary>
		public void Print(string printerName, string fileName, string password, PaperSize paper_size, PageOrientation orientaton, int tray_source, int pageScaling)
		{
			if (_PdfLibrary.Unlocked() == 1)
			{
				try
				{
					 int loadResult;
					loadResult = _PdfLibrary.LoadFromFile(fileName, password);
					if (loadResult == 1)
					{
						 int startPage;
						startPage = 1;
						 int pageCount;
						pageCount = _PdfLibrary.PageCount();
						_PdfLibrary.RemoveDocument(loadResult);
						_PdfLibrary.SetOrigin(1);
						 byte[] source;
						source = _PdfLibrary.SaveToString();
						// Prints pages 1 through the page count read above, with the A4-to-A5
						// transform turned off.
						Print(printerName, fileName, source, password, paper_size, orientaton, tray_source, startPage, pageCount, pageScaling, false);
						return;
					}
					throw new PdfPrintEngineException(PdfPrintEngineErrorCode.ERR_LOADING_FILE, "<unreadable>" + fileName + "<unreadable>");
				}
				catch (Exception ex)
				{
					throw new PdfPrintEngineException(PdfPrintEngineErrorCode.ERR_GENERIC, ex.Message);
				}
			}
		}

		/// <summary>
		/// Works on the currently selected document, so it must run right after a load. It builds a
		/// new document from copied page ranges and removes its first page. It then adds two pages
		/// and copies the top and bottom bands of page 1 onto pages 2 and 3.
		/// </summary>
		private void DeletePageAndDraw()
		{
			 int sourceDocumentId;
			sourceDocumentId = _PdfLibrary.SelectedDocument();
			_PdfLibrary.NewDocument();
			_PdfLibrary.CopyPageRanges(sourceDocumentId, "<unreadable>");
			_PdfLibrary.SetOrigin(1);
			_PdfLibrary.SetMeasurementUnits(1);
			_PdfLibrary.CopyPageRanges(sourceDocumentId, "<unreadable>");
			_PdfLibrary.SetOrigin(1);
			_PdfLibrary.SetMeasurementUnits(1);
			_PdfLibrary.DeletePages(1, 1);
			_PdfLibrary.NewPage();
			_PdfLibrary.SetPageSize("<unreadable>");
			_PdfLibrary.SetOrigin(1);
			_PdfLibrary.SetMeasurementUnits(1);
			_PdfLibrary.NewPage();
			_PdfLibrary.SetPageSize("<unreadable>");
			_PdfLibrary.SetOrigin(1);
			_PdfLibrary.SetMeasurementUnits(1);
			_PdfLibrary.SelectPage(1);
			// The box covers x from 0 to 210 and y from 0 with height 148, so only the top band of
			// page 1 is captured.
			_PdfLibrary.SetPageBox(2, 0d, 0d, 210d, 148d);
			 int topHalfCaptureId;
			topHalfCaptureId = _PdfLibrary.CapturePageEx(_PdfLibrary.SelectedPage(), 1);
			_PdfLibrary.SelectPage(2);
			_PdfLibrary.DrawCapturedPage(topHalfCaptureId, 0d, 0d, 210d, 148d);
			_PdfLibrary.SelectPage(1);
			// Moves the box 148 units down to capture the other half, then draws it onto page 3
			// the same way.
			_PdfLibrary.SetPageBox(2, 0d, 148d, 210d, 148d);
			 int bottomHalfCaptureId;
			bottomHalfCaptureId = _PdfLibrary.CapturePageEx(_PdfLibrary.SelectedPage(), 1);
			_PdfLibrary.SelectPage(3);
			_PdfLibrary.DrawCapturedPage(bottomHalfCaptureId, 0d, 0d, 210d, 148d);
		}

		/// <summary>
		/// Returns silently when the library is not unlocked. A load result of 0 means failure; any
		/// exception, the ERR_LOADING_STREAM one included, becomes ERR_GENERIC.
		/// </summary>
		public void Print(string printerName, string title, byte[] source, string password, PaperSize paper_size, PageOrientation orientaton, int tray_source, int StartPage, int EndPage, int pageScaling, bool transformA4toA5)
		{
			if (_PdfLibrary.Unlocked() == 1)
			{
				try
				{
					 int loadResult;
					loadResult = _PdfLibrary.LoadFromString(source, password);
					checked
					{
						if (loadResult == 0)
						{
							throw new PdfPrintEngineException(PdfPrintEngineErrorCode.ERR_LOADING_STREAM, "<unreadable>");
						}
						if (transformA4toA5)
						{
							DeletePageAndDraw();
						}
						 int verboseFailure;
						verboseFailure = 0;
						 string jobTitleName;
						jobTitleName = title;
						 string printerHandle;
						printerHandle = _PdfLibrary.NewCustomPrinter(printerName);
						// Each setting is sent only when the caller gives a value, so Default
						// values leave the printer's own setting as it is.
						if (paper_size != PaperSize.Default)
						{
							_PdfLibrary.SetupCustomPrinter(printerHandle, 1, (int)paper_size);
						}
						if (orientaton != PageOrientation.Default)
						{
							_PdfLibrary.SetupCustomPrinter(printerHandle, 11, (int)orientaton);
						}
						// Any tray_source of -1 or lower leaves the tray unchanged; 0 and above
						// are passed as given.
						if (tray_source > -1)
						{
							_PdfLibrary.SetupCustomPrinter(printerHandle, 9, tray_source);
						}
						 int printOptions;
						printOptions = _PdfLibrary.PrintOptions(pageScaling, verboseFailure, jobTitleName);
						_PdfLibrary.PrintDocument(printerHandle, StartPage, EndPage, printOptions);
						// The loaded document is removed only after printing succeeds; when an
						// exception is thrown, this line is skipped.
						_PdfLibrary.RemoveDocument(loadResult);
					}
				}
				catch (Exception source2)
				{
					throw new PdfPrintEngineException(PdfPrintEngineErrorCode.ERR_GENERIC, source2.Message);
				}
			}
		}

		/// <summary>
		/// Loads the bytes, reads the page count, then removes the selected document before
		/// returning the count.
		/// </summary>
		public int getPageCount(byte[] source, string password)
		{
			if (_PdfLibrary.Unlocked() == 1)
			{
				if (_PdfLibrary.LoadFromString(source, password) == 0)
				{
					throw new PdfPrintEngineException(PdfPrintEngineErrorCode.ERR_LOADING_STREAM, "<unreadable>");
				}
				// The document is removed after counting.
				int pageCount = _PdfLibrary.PageCount();
				_PdfLibrary.RemoveDocument(_PdfLibrary.SelectedDocument());
				return pageCount;
			}
			else
			{
				throw new PdfPrintEngineException(PdfPrintEngineErrorCode.ERR_UNLOCK_LIB, "<unreadable>");
			}
		}

		public void Dispose()
		{
			DisposeLibrary();
		}

		/// <summary>
		/// Clears the library reference only while it reports unlocked. A second call finds the
		/// field null, so the NullReferenceException is rethrown as ERR_DISPOSE_LIB.
		/// </summary>
		private void DisposeLibrary()
		{
			try
			{
				if (_PdfLibrary.Unlocked() == 1)
				{
					_PdfLibrary = null;
				}
			}
			catch (Exception ex)
			{
				throw new PdfPrintEngineException(PdfPrintEngineErrorCode.ERR_DISPOSE_LIB, ex.Message);
			}
		}
	}

}
