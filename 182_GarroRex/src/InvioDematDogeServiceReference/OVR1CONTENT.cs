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
	[XmlType(TypeName = "OVR.1.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	public class OVR1CONTENT : CWE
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

		public OVR1CONTENT()
		{
			InternalBag.ClassConstructor();
			itemField = StringDecryptor.Decrypt(unchecked(832492463 + 458768998) ^ 1291196175);
			typeField = StringDecryptor.Decrypt(-1029809575 << 2 ^ 175742428);
			tableField = StringDecryptor.Decrypt(~1144934876 ^ -1145000187);
			longNameField = StringDecryptor.Decrypt(839566011 ^ 631686413 ^ 397215374);
		}
	}
}
