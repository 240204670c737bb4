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
	[XmlType(Namespace = "urn:hl7-org:v2xml", TypeName = "IN2.14.CONTENT")]
	[Serializable]
	[DebuggerStepThrough]
	public class IN214CONTENT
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

		public IN214CONTENT()
		{
			this.itemField = PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1008694028 ^ -1008644728);
			this.typeField = PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1810711400 << 1 ^ -673525210);
			this.tableField = PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1815020000 ^ 1815003238);
			this.longNameField = PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1429335843 ^ -1429221051);
		}

		private string itemField;

		private string typeField;

		private string tableField;

		private string longNameField;

		private string valueField;
	}
}
