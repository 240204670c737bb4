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
	[XmlType(TypeName = "SAC.30.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	public class SAC30CONTENT : CE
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
		public string Table
		{
			get
			{
				return this.tableField;
			}
			set
			{
				this.tableField = value;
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

		public SAC30CONTENT()
		{
			IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
			this.itemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1752551676 ^ -1752515282);
			this.typeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(595002760 ^ 595034780);
			this.tableField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1521350827 ^ -832567789 ^ -1798476658);
			this.longNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(960355711 ^ -486084179 ^ -633618790);
		}

		private string itemField;

		private string typeField;

		private string tableField;

		private string longNameField;
	}
}
