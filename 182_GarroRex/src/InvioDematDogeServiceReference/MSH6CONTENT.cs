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
	[XmlType(TypeName = "MSH.6.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[GeneratedCode("System.Xml", "4.7.2612.0")]
	public class MSH6CONTENT : HD
	{
		private string itemField;
		private string typeField;
		private string tableField;
		private string longNameField;
		public MSH6CONTENT()
		{
			RuntimeInitializer.Initialize();
			itemField = StringDecoder.Decode(-706131214 << 5 ^ -1121379316);
			typeField = StringDecoder.Decode(-306234857 ^ -1848068021 ^ 2087180014);
			tableField = StringDecoder.Decode(-1912339286 ^ -1912319274);
			longNameField = StringDecoder.Decode(1514111642 - 452928296 ^ 1061161468);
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
