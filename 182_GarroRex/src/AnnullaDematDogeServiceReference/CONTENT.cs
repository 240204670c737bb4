using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace GarroRex.AnnullaDematDogeServiceReference
{
	/// <remarks />
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(TypeName = "AIG.8.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[GeneratedCode("System.Xml", "4.7.2556.0")]
	public class AIG8CONTENT : TS
	{
		private string itemField;

		private string typeField;

		private string longNameField;

		public AIG8CONTENT()
		{
			itemField = "";
			typeField = "";
			longNameField = "";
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
	/// <remarks />
	[Serializable]
	[DesignerCategory("code")]
	[DebuggerStepThrough]
	[XmlType(TypeName = "ACC.1.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[GeneratedCode("System.Xml", "4.7.2556.0")]
	public class ACC1CONTENT : TS
	{
		private string itemField;

		private string typeField;

		private string longNameField;

		public ACC1CONTENT()
		{
			itemField = "";
			typeField = "";
			longNameField = "";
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
	/// <remarks />
	[Serializable]
	[DebuggerStepThrough]
	[XmlType(TypeName = "ABS.7.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[DesignerCategory("code")]
	[GeneratedCode("System.Xml", "4.7.2556.0")]
	public class ABS7CONTENT : TS
	{
		private string itemField;

		private string typeField;

		private string longNameField;

		public ABS7CONTENT()
		{
			itemField = "";
			typeField = "";
			longNameField = "";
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
	/// <remarks />
	[Serializable]
	[DesignerCategory("code")]
	[DebuggerStepThrough]
	[XmlType(TypeName = "ABS.4.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[GeneratedCode("System.Xml", "4.7.2556.0")]
	public class ABS4CONTENT : TS
	{
		private string itemField;

		private string typeField;

		private string longNameField;

		public ABS4CONTENT()
		{
			itemField = "";
			typeField = "";
			longNameField = "";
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
	/// <remarks />
	[Serializable]
	[DesignerCategory("code")]
	[XmlType(TypeName = "XPN.13.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[DebuggerStepThrough]
	[GeneratedCode("System.Xml", "4.7.2556.0")]
	public class XPN13CONTENT : TS
	{
		private string typeField;

		private string longNameField;

		public XPN13CONTENT()
		{
			typeField = "";
			longNameField = "";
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
	/// <remarks />
	[Serializable]
	[DebuggerStepThrough]
	[XmlType(TypeName = "XPN.12.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[DesignerCategory("code")]
	[GeneratedCode("System.Xml", "4.7.2556.0")]
	public class XPN12CONTENT : TS
	{
		private string typeField;

		private string longNameField;

		public XPN12CONTENT()
		{
			typeField = "";
			longNameField = "";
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
	/// <remarks />
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(TypeName = "XCN.20.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[GeneratedCode("System.Xml", "4.7.2556.0")]
	public class XCN20CONTENT : TS
	{
		private string typeField;

		private string longNameField;

		public XCN20CONTENT()
		{
			typeField = "";
			longNameField = "";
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
	/// <remarks />
	[Serializable]
	[DesignerCategory("code")]
	[XmlType(TypeName = "XCN.19.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[DebuggerStepThrough]
	[GeneratedCode("System.Xml", "4.7.2556.0")]
	public class XCN19CONTENT : TS
	{
		private string typeField;

		private string longNameField;

		public XCN19CONTENT()
		{
			typeField = "";
			longNameField = "";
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
	/// <remarks />
	[Serializable]
	[DesignerCategory("code")]
	[XmlType(TypeName = "XAD.14.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[GeneratedCode("System.Xml", "4.7.2556.0")]
	[DebuggerStepThrough]
	public class XAD14CONTENT : TS
	{
		private string typeField;

		private string longNameField;

		public XAD14CONTENT()
		{
			typeField = "";
			longNameField = "";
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
	/// <remarks />
	[Serializable]
	[DesignerCategory("code")]
	[XmlType(TypeName = "XAD.13.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[GeneratedCode("System.Xml", "4.7.2556.0")]
	[DebuggerStepThrough]
	public class XAD13CONTENT : TS
	{
		private string typeField;

		private string longNameField;

		public XAD13CONTENT()
		{
			typeField = "";
			longNameField = "";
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
	/// <remarks />
	[Serializable]
	[DebuggerStepThrough]
	[XmlType(TypeName = "TQ.5.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[DesignerCategory("code")]
	[GeneratedCode("System.Xml", "4.7.2556.0")]
	public class TQ5CONTENT : TS
	{
		private string typeField;

		private string longNameField;

		public TQ5CONTENT()
		{
			typeField = "";
			longNameField = "";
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
	/// <remarks />
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[GeneratedCode("System.Xml", "4.7.2556.0")]
	[XmlType(TypeName = "TQ.4.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	public class TQ4CONTENT : TS
	{
		private string typeField;

		private string longNameField;

		public TQ4CONTENT()
		{
			typeField = "";
			longNameField = "";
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
	/// <remarks />
	[Serializable]
	[DebuggerStepThrough]
	[XmlType(TypeName = "PPN.21.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[DesignerCategory("code")]
	[GeneratedCode("System.Xml", "4.7.2556.0")]
	public class PPN21CONTENT : TS
	{
		private string typeField;

		private string longNameField;

		public PPN21CONTENT()
		{
			typeField = "";
			longNameField = "";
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
	/// <remarks />
	[Serializable]
	[DesignerCategory("code")]
	[GeneratedCode("System.Xml", "4.7.2556.0")]
	[XmlType(TypeName = "PPN.20.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[DebuggerStepThrough]
	public class PPN20CONTENT : TS
	{
		private string typeField;

		private string longNameField;

		public PPN20CONTENT()
		{
			typeField = "";
			longNameField = "";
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
	/// <remarks />
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(TypeName = "PPN.15.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[GeneratedCode("System.Xml", "4.7.2556.0")]
	public class PPN15CONTENT : TS
	{
		private string typeField;

		private string longNameField;

		public PPN15CONTENT()
		{
			typeField = "";
			longNameField = "";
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
	/// <remarks />
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(TypeName = "NDL.3.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[GeneratedCode("System.Xml", "4.7.2556.0")]
	public class NDL3CONTENT : TS
	{
		private string typeField;

		private string longNameField;

		public NDL3CONTENT()
		{
			typeField = "";
			longNameField = "";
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
	/// <remarks />
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(TypeName = "NDL.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[GeneratedCode("System.Xml", "4.7.2556.0")]
	public class NDL2CONTENT : TS
	{
		private string typeField;

		private string longNameField;

		public NDL2CONTENT()
		{
			typeField = "";
			longNameField = "";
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
	/// <remarks />
	[Serializable]
	[DebuggerStepThrough]
	[XmlType(TypeName = "ICD.3.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[GeneratedCode("System.Xml", "4.7.2556.0")]
	[DesignerCategory("code")]
	public class ICD3CONTENT : TS
	{
		private string typeField;

		private string longNameField;

		public ICD3CONTENT()
		{
			typeField = "";
			longNameField = "";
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
	/// <remarks />
	[Serializable]
	[DesignerCategory("code")]
	[DebuggerStepThrough]
	[XmlType(TypeName = "FC.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[GeneratedCode("System.Xml", "4.7.2556.0")]
	public class FC2CONTENT : TS
	{
		private string typeField;

		private string longNameField;

		public FC2CONTENT()
		{
			typeField = "";
			longNameField = "";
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
	/// <remarks />
	[Serializable]
	[XmlType(TypeName = "DR.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	[DesignerCategory("code")]
	[GeneratedCode("System.Xml", "4.7.2556.0")]
	[DebuggerStepThrough]
	public class DR2CONTENT : TS
	{
		private string typeField;

		private string longNameField;

		public DR2CONTENT()
		{
			typeField = "";
			longNameField = "";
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
	/// <remarks />
	[Serializable]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[GeneratedCode("System.Xml", "4.7.2556.0")]
	[XmlType(TypeName = "DR.1.CONTENT", Namespace = "urn:hl7-org:v2xml")]
	public class DR1CONTENT : TS
	{
		private string typeField;

		private string longNameField;

		public DR1CONTENT()
		{
			typeField = "";
			longNameField = "";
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
