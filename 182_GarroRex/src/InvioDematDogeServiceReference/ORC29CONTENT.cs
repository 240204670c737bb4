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
	[XmlType(TypeName = "ORC.29.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	public class ORC29CONTENT : CWE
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

		public ORC29CONTENT()
		{
			InternalBag.ClassConstructor();
			itemField = StringDecryptor.Decrypt(1207509265 ^ 1207443673);
			typeField = StringDecryptor.Decrypt(949435763 ^ 949471691);
			tableField = StringDecryptor.Decrypt(unchecked(115471793 - 1249879829) ^ -1134342328);
			longNameField = StringDecryptor.Decrypt(-262268352 ^ -262202458);
		}
	}
}
