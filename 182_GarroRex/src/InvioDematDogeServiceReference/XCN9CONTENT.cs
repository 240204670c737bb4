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
	[XmlType(TypeName = "XCN.9.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[GeneratedCode("System.Xml", "4.7.2612.0")]
	public class XCN9CONTENT : HD
	{
		private string typeField;
		private string tableField;
		private string longNameField;
		public XCN9CONTENT()
		{
			RuntimeInitializer.Initialize();
			typeField = StringDecoder.Decode(unchecked(-1635816461 + -1104058721) ^ 1555072544);
			tableField = StringDecoder.Decode(-547087695 ^ -547077313);
			longNameField = StringDecoder.Decode(~-316391796 ^ 316381395);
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
