/*
 * Offers the printers installed on the machine as the exclusive choices for a property, read once
 * when the converter is constructed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;

namespace Elvetia.NORVATEC.Contract
{
	public class PrintersTypeConverter : TypeConverter
	{
		List<String> m_list = new List<String>();
		public PrintersTypeConverter()
		{
			// A snapshot: printers added or removed afterwards only show up in a new converter
			// instance, and with none installed the list is empty.
			foreach (string printer in PrinterSettings.InstalledPrinters)
			{
				m_list.Add(printer);
			}
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		StandardValuesCollection GetValues()
		{
			return new StandardValuesCollection(m_list);
		}

		protected void SetList(List<string> list)
		{
			m_list = list;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return this.GetValues();
		}
	}
}
