/*
 * An exception that carries a PdfPrintEngineErrorCode, which PdfPrintEngine sets to tell callers
 * which step failed.
 */
using System;

namespace PelvaFen
{
	public class PdfPrintEngineException : Exception
	{
		private PdfPrintEngineErrorCode _code;
		public PdfPrintEngineErrorCode Code
		{
			get
			{
				return _code;
			}
			// The code can be replaced after construction, unlike the message.
			set
			{
				_code = value;
			}
		}
		public PdfPrintEngineException(PdfPrintEngineErrorCode code, string message) : base(message)
		{
            _code = code;
		}
	}
}
