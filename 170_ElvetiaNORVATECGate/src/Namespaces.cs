// Namespaces DEMAT_NORNEZA.cs imports that no part declares; nothing is taken from them.
namespace GenericCode { }
namespace Eu.Teltaza.MilleCommons.Utility.Configuration { }
