using System.CodeDom.Compiler;

namespace Eu.Teltaza.MilleDemat.ePrescriptionService
{
	/// <remarks />
	[GeneratedCode("System.Web.Services", "4.8.9037.0")]
	public delegate void GestioneInvioPrescrizioneRicettaBiancaCompletedEventHandler(object sender, GestioneInvioPrescrizioneRicettaBiancaCompletedEventArgs e);
}
