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
	[XmlType(TypeName = "SAC.39.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	public class SAC39CONTENT : CE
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

		public SAC39CONTENT()
		{
			IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
			this.itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1720964360 ^ 1720927320);
			this.typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-1804436813 - -329157722) ^ -1475248103);
			this.longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1023816369 ^ 1023845357);
		}

		private string itemField;

		private string typeField;

		private string longNameField;
	}
}
