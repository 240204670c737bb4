using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace CyriVan.fseService;

[Serializable]
[GeneratedCode("System.Xml", "4.7.2117.0")]
[XmlType(AnonymousType = true, Namespace = "http://obdalindigitale.it/fse/RLUS")]
public enum SimpleOperatorTypeType
{
	Plus,
	Minus,
	Multiply,
	Divide,
	Modulus,
	LessThan,
	GreaterThan,
	LessEqual,
	GreaterEqual,
	EqualTo,
	NotEqualTo,
	Like,
	In,
	And,
	Or
}
