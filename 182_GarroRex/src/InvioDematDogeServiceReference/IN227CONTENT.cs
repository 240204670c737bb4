using MKTB0akrgtV1vNyqucEh;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace GarroRex.InvioDematDogeServiceReference
{
	[GeneratedCode("System.Xml", "4.7.2612.0")]
	[DesignerCategory("code")]
	[XmlType(Namespace = "urn:hl7-org:v2xml", TypeName = "IN2.27.CONTENT")]
	[Serializable]
	[DebuggerStepThrough]
	public class IN227CONTENT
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

		[XmlText]
		public string Value
		{
			get
			{
				return this.valueField;
			}
			set
			{
				this.valueField = value;
			}
		}

		public IN227CONTENT()
		{
			this.itemField = PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(717442482 << 4 ^ -1405806392);
			this.typeField = PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1730617444 >> 5 ^ 54095349);
			this.tableField = PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(320021360 >> 6 ^ 5083007);
			this.longNameField = PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-(-488478113)) ^ 488395173);
		}

		private string itemField;

		private string typeField;

		private string tableField;

		private string longNameField;

		private string valueField;
	}
}
