/*
 * Lists the paper sources of the printer named in the NorvatecPrinterSettings being edited,
 * querying the printer anew each time the editor asks for values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;

namespace Elvetia.NORVATEC.Contract
{
	public class PrinterSourceTypeConverter : TypeConverter
	{
		NorvatecPrinterSettings settings;
		List<String> m_list = new List<String>();
		string printerName = String.Empty;
		public PrinterSourceTypeConverter()
		{

		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			// This captures the edited object for GetValues, so it must run first. A
			// context.Instance that is not a NorvatecPrinterSettings makes the cast throw.
			settings = (NorvatecPrinterSettings)context.Instance;
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		StandardValuesCollection GetValues()
		{
			// Cleared first so repeated requests don't pile up entries; a list given to SetList is
			// emptied and refilled here too.
			m_list.Clear();
			// The using block disposes the PrintDocument once the sources have been read.
			using (PrintDocument pd = new PrintDocument())
			{
				pd.PrinterSettings.PrinterName = settings.Name;
				foreach (PaperSource ps in pd.PrinterSettings.PaperSources)
				{
					// Sources with RawKind 1000 or above are left out.
					if (ps.RawKind < 1000)
					{
						m_list.Add(ps.SourceName);
					}
				}
				return new StandardValuesCollection(m_list);
			}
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
