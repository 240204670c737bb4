using IjGtmykMVUc3gdLBgSFm;
using MKTB0akrgtV1vNyqucEh;

namespace GarroRex.InvioDematDogeServiceReference
{
	[System.Xml.Serialization.XmlType(Namespace = "urn:hl7-org:v2xml", TypeName = "PD1.9.CONTENT")]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Serializable]
	public class PD19CONTENT
	{
		private string itemField;

		private string typeField;

		private string tableField;

		private string longNameField;

		private string valueField;

		[System.Xml.Serialization.XmlAttribute]
		public string Item
		{
			get
			{
				return itemField;
			}
			set
			{
				itemField = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public string Type
		{
			get
			{
				return typeField;
			}
			set
			{
				typeField = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public string Table
		{
			get
			{
				return tableField;
			}
			set
			{
				tableField = value;
			}
		}

		[System.Xml.Serialization.XmlAttribute]
		public string LongName
		{
			get
			{
				return longNameField;
			}
			set
			{
				longNameField = value;
			}
		}

		[System.Xml.Serialization.XmlText]
		public string Value
		{
			get
			{
				return valueField;
			}
			set
			{
				valueField = value;
			}
		}

		public PD19CONTENT()
		{
			BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
			itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(1959172098 - -552454034) ^ -1783255878);
			typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-625291686 ^ -625304814);
			tableField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-1136909187 + 1715672920) ^ 578813049);
			longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(452796813 ^ 452776629);
		}
	}
}
