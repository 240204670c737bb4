using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace CyriVan.fseService;

[Serializable]
[GeneratedCode("System.Xml", "4.7.2117.0")]
[XmlType(AnonymousType = true, Namespace = "http://obdalindigitale.it/fse/rlfseOnFire")]
public enum DataRestrictionRestriction
{
	R,
	W,
	RW
}
