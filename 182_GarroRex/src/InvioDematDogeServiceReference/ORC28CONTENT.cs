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
	[XmlType(TypeName = "ORC.28.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	public class ORC28CONTENT : CWE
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

		public ORC28CONTENT()
		{
			InternalBag.ClassConstructor();
			itemField = StringDecryptor.Decrypt(1120268137 ^ 1120202391);
			typeField = StringDecryptor.Decrypt(-1320800736 >> 3 ^ -165138052);
			tableField = StringDecryptor.Decrypt(-597673454 ^ -597608422);
			longNameField = StringDecryptor.Decrypt(1600495248 ^ 1600429194);
		}
	}
}
