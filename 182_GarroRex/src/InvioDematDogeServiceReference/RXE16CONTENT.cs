using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace GarroRex.InvioDematDogeServiceReference
{
	[GeneratedCode("System.Xml", "4.7.2612.0")]
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(TypeName = "RXE.16.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	public class RXE16CONTENT
	{
		private string itemField;

		private string typeField;

		private string longNameField;

		private string valueField;

		[XmlAttribute]
		public string Item
		{
			get
			{
				return itemField;
			}
			set
			{
				itemField = value;
			}
		}

		[XmlAttribute]
		public string Type
		{
			get
			{
				return typeField;
			}
			set
			{
				typeField = value;
			}
		}

		[XmlAttribute]
		public string LongName
		{
			get
			{
				return longNameField;
			}
			set
			{
				longNameField = value;
			}
		}

		[XmlText]
		public string Value
		{
			get
			{
				return valueField;
			}
			set
			{
				valueField = value;
			}
		}

		public RXE16CONTENT()
		{
			itemField = "RXE.16";
			typeField = "CQ";
			longNameField = "Dose";
		}
	}
}
