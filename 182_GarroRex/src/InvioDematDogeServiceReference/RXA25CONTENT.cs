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
	[XmlType(TypeName = "RXA.25.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	public class RXA25CONTENT : CWE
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

		public RXA25CONTENT()
		{
			InternalBag.ClassConstructor();
			itemField = StringDecryptor.Decrypt(unchecked(-1804436813 - -329157722) ^ -1475217169);
			typeField = StringDecryptor.Decrypt(unchecked(-(274007063)) ^ -274067631);
			longNameField = StringDecryptor.Decrypt(unchecked(1722217085 + -1176789227) ^ 545418876);
		}
	}
}
