// Missing from the part: PluginCupLazio imports the namespaces Beans.Interfacce and HL7Parser.Utilities,
// which no part declares and from which it uses no type; they are declared here, empty.
namespace Beans.Interfacce { }
namespace HL7Parser.Utilities { }
