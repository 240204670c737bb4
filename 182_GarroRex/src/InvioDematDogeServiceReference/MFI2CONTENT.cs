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
	[XmlType(TypeName = "MFI.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[GeneratedCode("System.Xml", "4.7.2612.0")]
	public class MFI2CONTENT : HD
	{
		private string itemField;
		private string typeField;
		private string tableField;
		private string longNameField;
		public MFI2CONTENT()
		{
			RuntimeInitializer.Initialize();
			itemField = StringDecoder.Decode(-1517782117 ^ -1517802349);
			typeField = StringDecoder.Decode(1514111642 - 452928296 ^ 1061161920);
			tableField = StringDecoder.Decode(~2045895236 ^ -2045884159);
			longNameField = StringDecoder.Decode(-547087695 ^ -547074653);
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
	}
}
