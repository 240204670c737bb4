using IjGtmykMVUc3gdLBgSFm;
using MKTB0akrgtV1vNyqucEh;

namespace GarroRex.InvioDematDogeServiceReference
{
	[System.Xml.Serialization.XmlType(Namespace = "urn:hl7-org:v2xml", TypeName = "PD1.7.CONTENT")]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Serializable]
	public class PD17CONTENT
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

		public PD17CONTENT()
		{
			BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
			itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1939363474 ^ 1939462006);
			typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1320800736 >> 3 ^ -165113550);
			tableField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1517782117 ^ -1517684107);
			longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1539726821 >> 2 ^ -384832890);
		}
	}
}
