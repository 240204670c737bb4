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
	[XmlType(TypeName = "RXD.33.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	public class RXD33CONTENT : CWE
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

		public RXD33CONTENT()
		{
			InternalBag.ClassConstructor();
			itemField = StringDecryptor.Decrypt(1194208489 ^ 1194250797);
			typeField = StringDecryptor.Decrypt(unchecked(-1136909187 + 1715672920) ^ 578801517);
			tableField = StringDecryptor.Decrypt(~2045895236 ^ -2045844629);
			longNameField = StringDecryptor.Decrypt(~-1289273261 ^ 1289240910);
		}
	}
}
