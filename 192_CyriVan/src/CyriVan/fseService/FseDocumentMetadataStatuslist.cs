using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace CyriVan.fseService;

[Serializable]
[GeneratedCode("System.Xml", "4.7.2117.0")]
[XmlType(TypeName = "FseDocumentMetadataStatus-list", Namespace = "http://obdalindigitale.it/fse/DocumentMetadata")]
public enum FseDocumentMetadataStatuslist
{
	current,
	superceded,
	[XmlEnum("entered-in-error")]
	enteredinerror
}
