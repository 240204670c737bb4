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
	[XmlType(TypeName = "MSH.5.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[GeneratedCode("System.Xml", "4.7.2612.0")]
	public class MSH5CONTENT : HD
	{
		private string itemField;
		private string typeField;
		private string tableField;
		private string longNameField;
		public MSH5CONTENT()
		{
			RuntimeInitializer.Initialize();
			itemField = StringDecoder.Decode(1720964360 ^ 1720948558);
			typeField = StringDecoder.Decode(-204419579 >> 3 ^ -25539214);
			tableField = StringDecoder.Decode(579292192 ^ 579279002);
			longNameField = StringDecoder.Decode(1064657163 ^ 1064646589);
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
