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
	[XmlType(TypeName = "SAC.15.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	public class SAC15CONTENT : CE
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

		public SAC15CONTENT()
		{
			IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
			this.itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1207509265 ^ 1207546517);
			this.typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(761216926 << 6 ^ 1473208468);
			this.longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1730617444 >> 5 ^ 54110867);
		}

		private string itemField;

		private string typeField;

		private string longNameField;
	}
}
