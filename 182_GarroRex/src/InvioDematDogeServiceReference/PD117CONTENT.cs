using IjGtmykMVUc3gdLBgSFm;
using MKTB0akrgtV1vNyqucEh;

namespace GarroRex.InvioDematDogeServiceReference
{
	[System.Xml.Serialization.XmlType(Namespace = "urn:hl7-org:v2xml", TypeName = "PD1.17.CONTENT")]
	[System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
	[System.Diagnostics.DebuggerStepThrough]
	[System.ComponentModel.DesignerCategory("code")]
	[System.Serializable]
	public class PD117CONTENT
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

		public PD117CONTENT()
		{
			BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
			itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1008694028 ^ -1008633614);
			typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1188341936 ^ -1188426550);
			longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-375067194 ^ 1049524833 ^ -685022283);
		}
	}
}
