using IjGtmykMVUc3gdLBgSFm;
using MKTB0akrgtV1vNyqucEh;

namespace GarroRex.InvioDematDogeServiceReference
{
	[System.Xml.Serialization.XmlType(Namespace = "urn:hl7-org:v2xml", TypeName = "PD1.13.CONTENT")]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Serializable]
	public class PD113CONTENT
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

		public PD113CONTENT()
		{
			BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
			itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1584403135 ^ -1584521705);
			typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(1214013740 + 1865348467) ^ -1215689467);
			longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(338288877 + 447394986) ^ 785737461);
		}
	}
}
