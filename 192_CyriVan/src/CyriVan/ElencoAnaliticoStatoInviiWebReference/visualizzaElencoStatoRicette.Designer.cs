using System.CodeDom.Compiler;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace CyriVan.ElencoAnaliticoStatoInviiWebReference;

[GeneratedCode("System.Web.Services", "4.7.2053.0")]
public delegate void visualizzaElencoStatoRicetteCompletedEventHandler(object sender, visualizzaElencoStatoRicetteCompletedEventArgs e);
