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
	[XmlType(Namespace = "urn:hl7-org:v2xml", TypeName = "IN2.19.CONTENT")]
	[Serializable]
	[DebuggerStepThrough]
	public class IN219CONTENT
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

		public IN219CONTENT()
		{
			this.itemField = PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1383386448 ^ 1383403410);
			this.typeField = PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(409268429 ^ 409249157);
			this.tableField = PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1856886675 ^ 1856835647);
			this.longNameField = PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(338288877 + 447394986) ^ 785733467);
		}

		private string itemField;

		private string typeField;

		private string tableField;

		private string longNameField;

		private string valueField;
	}
}
