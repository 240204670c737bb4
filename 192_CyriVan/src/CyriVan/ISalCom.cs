using System.Runtime.InteropServices;

namespace CyriVan;

/// <summary>
/// Exposed to COM as dispatch-only, so callers bind by name at run time; renaming a member or
/// changing its parameters breaks existing clients.
/// </summary>
[ComVisible(true)]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
public interface ISalCom
{
	string RichiestaLottoNRE(string codiceFiscaleMedico, string codiceRegione, string identificativoLotto, string username, string password);

	/// <summary>
	/// Per ottenere una tabella con l&#39;elenco degli invii, e lo stato di avanzamento per ciascuno
	/// </summary>
	/// <param name="username">Username fornito presso la ASL</param>
	/// <param name="password">Password fornita presso la ASL</param>
	string StatoAnaliticoInvii(string iniRange, string fineRange, string encPin, string username, string password);

	string StatoSinteticoInvii(string iniRange, string fineRange, string encPin, string username, string password);

	string RecuperaConsensoPrescrittori(string codiceFiscalePaziente, string username, string password);
}
