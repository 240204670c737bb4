/*
 * Supplies a fixed, exclusive dropdown of three orientation choices for a property edited through
 * a TypeConverter-aware editor such as a property grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Elvetia.NORVATEC.Contract
{
	public class PaperOrientationTypeConverter : TypeConverter
	{
		List<String> m_list = new List<String>();
		public PaperOrientationTypeConverter()
		{
			m_list.Add("Automatico");
			m_list.Add("Orizzontale");
			m_list.Add("Verticale");
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		/// <summary>
		/// Wraps whatever list m_list holds at call time, so a list given to SetList replaces the
		/// defaults for later calls.
		/// </summary>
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
