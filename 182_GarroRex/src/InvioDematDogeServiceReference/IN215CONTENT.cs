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
	[XmlType(Namespace = "urn:hl7-org:v2xml", TypeName = "IN2.15.CONTENT")]
	[Serializable]
	[DebuggerStepThrough]
	public class IN215CONTENT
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

		public IN215CONTENT()
		{
			this.itemField = PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1752551676 ^ -1752437064);
			this.typeField = PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-(1249861699)) ^ -1249850549);
			this.tableField = PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1325364367 ^ -1325315401);
			this.longNameField = PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1320800736 >> 3 ^ -165084132);
		}

		private string itemField;

		private string typeField;

		private string tableField;

		private string longNameField;

		private string valueField;
	}
}
