using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;
using Obfuscation.Runtime;
using Obfuscation.Strings;
namespace GarroRex.InvioDematDogeServiceReference
{
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(TypeName = "FHS.4.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[GeneratedCode("System.Xml", "4.7.2612.0")]
	public class FHS4CONTENT : HD
	{
		private string itemField;
		private string typeField;
		private string longNameField;
		public FHS4CONTENT()
		{
			RuntimeInitializer.Initialize();
			itemField = StringDecoder.Decode(-625291686 ^ -625305202);
			typeField = StringDecoder.Decode(unchecked(1214013740 + 1865348467) ^ -1215626707);
			longNameField = StringDecoder.Decode(-940139190 ^ -940127594);
		}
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
	}
}
