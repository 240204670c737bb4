using System.CodeDom.Compiler;

namespace Eu.Teltaza.MilleCommons.SOLE.sole2
{
	[GeneratedCode("System.Web.Services", "4.8.4084.0")]
	public delegate void sendMessageCompletedEventHandler(object sender, sendMessageCompletedEventArgs e);
}
