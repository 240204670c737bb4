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
	[XmlType(TypeName = "RXD.30.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	public class RXD30CONTENT : CWE
	{
		private string itemField;

		private string typeField;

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

		public RXD30CONTENT()
		{
			InternalBag.ClassConstructor();
			itemField = StringDecryptor.Decrypt(-1912339286 ^ -1912276054);
			typeField = StringDecryptor.Decrypt(121016912 << 2 ^ 484097528);
			longNameField = StringDecryptor.Decrypt(1622887991 ^ 1622913339);
		}
	}
}
