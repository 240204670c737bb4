using System.CodeDom.Compiler;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace CyriVan.NreRichiestaLottoWebReference;

[GeneratedCode("System.Web.Services", "4.7.2053.0")]
public delegate void richiestaLottoCompletedEventHandler(object sender, richiestaLottoCompletedEventArgs e);
