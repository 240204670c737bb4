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
	[XmlType(TypeName = "FHS.5.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[GeneratedCode("System.Xml", "4.7.2612.0")]
	public class FHS5CONTENT : HD
	{
		private string itemField;
		private string typeField;
		private string longNameField;
		public FHS5CONTENT()
		{
			RuntimeInitializer.Initialize();
			itemField = StringDecoder.Decode(-1517782117 ^ -1517802481);
			typeField = StringDecoder.Decode(1321985494 ^ 1321972068);
			longNameField = StringDecoder.Decode(1368448071 ^ 1368427483);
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
