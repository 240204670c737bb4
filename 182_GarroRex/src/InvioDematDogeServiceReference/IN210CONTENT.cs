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
	[XmlType(Namespace = "urn:hl7-org:v2xml", TypeName = "IN2.10.CONTENT")]
	[Serializable]
	[DebuggerStepThrough]
	public class IN210CONTENT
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

		public IN210CONTENT()
		{
			this.itemField = PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-561591851 ^ -1524380869 ^ 2074395146);
			this.typeField = PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-664528245 ^ -664512799);
			this.longNameField = PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1383386448 ^ 1383402942);
		}

		private string itemField;

		private string typeField;

		private string longNameField;

		private string valueField;
	}
}
