/*
 * Declares a disposable lookup with four code-tag selectors, a bool Seek by value, and Get by
 * field name.
 */
using System;

namespace Elvetia.Millewin.Contract
{
	public interface ITransCod : IDisposable
	{
		void SetTagCodiceMw();
		void SetTagCodiceEs();
		void SetTagCodiceBrancaEs();
		void SetTagCodiceBrancaMW();
        bool Seek(String value);
        String Get(String FieldName);
    }
}
