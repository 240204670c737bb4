/*
 * One aid item in a request: three plain integer values, which read as 0 when never assigned
 * because they are not nullable.
 */
namespace WelvaVio;

public class PtDiabeteAusilioRequestDTO
{
	private int _codAnagAusilio;

	private int _codAnagForma;

	private int _quantitaTotalePrescritta;

	public int codAnagAusilio
	{
		get
		{
			return _codAnagAusilio;
		}
		set
		{
			_codAnagAusilio = value;
		}
	}

	public int codAnagForma
	{
		get
		{
			return _codAnagForma;
		}
		set
		{
			_codAnagForma = value;
		}
	}

	public int quantitaTotalePrescritta
	{
		get
		{
			return _quantitaTotalePrescritta;
		}
		set
		{
			_quantitaTotalePrescritta = value;
		}
	}
}
