using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace GarroRex.InvioDematDogeServiceReference
{
	[DebuggerStepThrough]
	[GeneratedCode("System.Xml", "4.7.2612.0")]
	[Serializable]
	[DesignerCategory("code")]
	[XmlType(TypeName = "RXE.35.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	public class RXE35CONTENT : CWE
	{
		private string itemField;

		private string typeField;

		private string tableField;

		private string longNameField;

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
		public string Table
		{
			get
			{
				return tableField;
			}
			set
			{
				tableField = value;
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

		public RXE35CONTENT()
		{
			InternalBag.ClassConstructor();
			itemField = StringDecryptor.Decrypt(-1320800736 >> 3 ^ -165135464);
			typeField = StringDecryptor.Decrypt(unchecked(-2033717007 - -1186520285) ^ -847234698);
			tableField = StringDecryptor.Decrypt(-1405555960 ^ -1405610656);
			longNameField = StringDecryptor.Decrypt(476848703 ^ 476896325);
		}
	}
}
