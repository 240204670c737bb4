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
	[XmlType(TypeName = "RXE.37.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	public class RXE37CONTENT : CWE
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

		public RXE37CONTENT()
		{
			InternalBag.ClassConstructor();
			itemField = StringDecryptor.Decrypt(~1144934876 ^ -1144958937);
			typeField = StringDecryptor.Decrypt(1437722526 ^ 1437668134);
			longNameField = StringDecryptor.Decrypt(-1320800736 >> 3 ^ -165135404);
		}
	}
}
