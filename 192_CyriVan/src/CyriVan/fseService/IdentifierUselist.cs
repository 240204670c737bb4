using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace CyriVan.fseService;

[Serializable]
[GeneratedCode("System.Xml", "4.7.2117.0")]
[XmlType(TypeName = "IdentifierUse-list", Namespace = "http://obdalindigitale.it/fse/rlfseOnFire")]
public enum IdentifierUselist
{
	usual,
	official,
	temp,
	secondary
}
