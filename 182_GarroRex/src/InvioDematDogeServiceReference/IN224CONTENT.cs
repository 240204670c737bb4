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
	[XmlType(Namespace = "urn:hl7-org:v2xml", TypeName = "IN2.24.CONTENT")]
	[Serializable]
	[DebuggerStepThrough]
	public class IN224CONTENT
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

		public IN224CONTENT()
		{
			this.itemField = PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-597673454 ^ -597558906);
			this.typeField = PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1229106182 ^ -1772517790 ^ 551846254);
			this.tableField = PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-547087695 ^ -546973393);
			this.longNameField = PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1405555960 ^ -1405540168);
		}

		private string itemField;

		private string typeField;

		private string tableField;

		private string longNameField;

		private string valueField;
	}
}
