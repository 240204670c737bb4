using System.CodeDom.Compiler;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace CyriVan.ElencoSinteticoStatoInviiWebReference;

[GeneratedCode("System.Web.Services", "4.7.2053.0")]
public delegate void visualizzaElencoStatoInviiCompletedEventHandler(object sender, visualizzaElencoStatoInviiCompletedEventArgs e);
