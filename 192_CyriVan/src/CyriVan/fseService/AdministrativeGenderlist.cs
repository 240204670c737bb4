using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace CyriVan.fseService;

[Serializable]
[GeneratedCode("System.Xml", "4.7.2117.0")]
[XmlType(TypeName = "AdministrativeGender-list", Namespace = "http://obdalindigitale.it/fse/rlfseOnFire")]
public enum AdministrativeGenderlist
{
	male,
	female,
	other,
	unknown
}
