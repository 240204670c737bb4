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
	[XmlType(TypeName = "RXD.29.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	public class RXD29CONTENT : CWE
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

		public RXD29CONTENT()
		{
			InternalBag.ClassConstructor();
			itemField = StringDecryptor.Decrypt(191565381 ^ 1991405821 ^ 2111406464);
			typeField = StringDecryptor.Decrypt(-1067325023 ^ -1067377383);
			longNameField = StringDecryptor.Decrypt(-1429335843 ^ -1429278823);
		}
	}
}
