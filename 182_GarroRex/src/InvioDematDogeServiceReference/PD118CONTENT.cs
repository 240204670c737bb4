using IjGtmykMVUc3gdLBgSFm;
using MKTB0akrgtV1vNyqucEh;

namespace GarroRex.InvioDematDogeServiceReference
{
	[System.Xml.Serialization.XmlType(Namespace = "urn:hl7-org:v2xml", TypeName = "PD1.18.CONTENT")]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Serializable]
	public class PD118CONTENT
	{
		private string itemField;

		private string typeField;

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

		public PD118CONTENT()
		{
			BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
			itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(1098783163 - -25725360) ^ 1124554503);
			typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-869914479 ^ -869829877);
			longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(2113968887 + 327524910) ^ -1853372067);
		}
	}
}
