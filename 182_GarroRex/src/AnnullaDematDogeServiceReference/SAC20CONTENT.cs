using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace GarroRex.AnnullaDematDogeServiceReference
{
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[GeneratedCode("System.Xml", "4.7.2556.0")]
	[XmlType(TypeName = "SAC.20.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	public class SAC20CONTENT : CE
	{
		[XmlAttribute]
		public string Item
		{
			get
			{
				return this.itemField;
			}
			set
			{
				this.itemField = value;
			}
		}

		[XmlAttribute]
		public string Type
		{
			get
			{
				return this.typeField;
			}
			set
			{
				this.typeField = value;
			}
		}

		[XmlAttribute]
		public string LongName
		{
			get
			{
				return this.longNameField;
			}
			set
			{
				this.longNameField = value;
			}
		}

		public SAC20CONTENT()
		{
			IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
			this.itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-942680934 ^ -942717008);
			this.typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(~1144934876 ^ -1144968905);
			this.longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-(43470166)) ^ -43507300);
		}

		private string itemField;

		private string typeField;

		private string longNameField;
	}
}
