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
	[XmlType(TypeName = "EVN.7.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[GeneratedCode("System.Xml", "4.7.2612.0")]
	public class EVN7CONTENT : HD
	{
		private string itemField;
		private string typeField;
		private string longNameField;
		public EVN7CONTENT()
		{
			RuntimeInitializer.Initialize();
			itemField = StringDecoder.Decode(338688656 ^ 338666198);
			typeField = StringDecoder.Decode(-1804436813 - -329157722 ^ -1475259457);
			longNameField = StringDecoder.Decode(-1222792739 ^ -1222774385);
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
