/*
 * An exception that pairs a PdfRenderEngineErrorCode with its message, so callers can branch on
 * the code.
 */
using System;

namespace PelvaFen
{
	public class PdfRenderEngineException : Exception
	{
		private PdfRenderEngineErrorCode _code;

		public PdfRenderEngineErrorCode Code
		{
			get
			{
				return _code;
			}
			// The code stays writable after construction; the message passed to base cannot
			// change.
			set
			{
				_code = value;
			}
		}

		public PdfRenderEngineException(PdfRenderEngineErrorCode code, string message) : base(message)
		{
			_code = code;
		}
	}
}
