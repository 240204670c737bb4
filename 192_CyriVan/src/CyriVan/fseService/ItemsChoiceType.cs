using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace CyriVan.fseService;

[Serializable]
[GeneratedCode("System.Xml", "4.7.2117.0")]
[XmlType(Namespace = "http://obdalindigitale.it/fse/RLUS", IncludeInSchema = false)]
public enum ItemsChoiceType
{
	And,
	Between,
	BetweenExpression,
	BetweenTerm,
	BinaryExpression,
	BinaryTerm,
	Operator,
	PostfixExpression,
	PostfixTerm,
	PostfixUnaryOperator,
	PrefixExpression,
	PrefixTerm,
	PrefixUnaryOperator
}
