/*
 * Pairs a TipoInfoRichiesta kind with two string values and optional AccertamentiInfo and
 * PianoTerapeutico objects, all of them settable.
 */
using MilleFramework.Enums;

namespace MilleFramework.RgBeans;

public class TipoInfo
{
	private TipoInfoRichiesta _richiestaTipoInfo;

	private string _valore;

	private string _valore2;

	private AccertamentiInfo _accInfo;

	private PianoTerapeutico _pianoTerapeutico;

	public string valore
	{
		get
		{
			return _valore;
		}
		set
		{
			_valore = value;
		}
	}

	public string valore2
	{
		get
		{
			return _valore2;
		}
		set
		{
			_valore2 = value;
		}
	}

	public TipoInfoRichiesta richiestaTipoInfo
	{
		get
		{
			return _richiestaTipoInfo;
		}
		set
		{
			_richiestaTipoInfo = value;
		}
	}

	public AccertamentiInfo acc_info
	{
		get
		{
			return _accInfo;
		}
		set
		{
			_accInfo = value;
		}
	}

	public PianoTerapeutico piano_terapeutico
	{
		get
		{
			return _pianoTerapeutico;
		}
		set
		{
			_pianoTerapeutico = value;
		}
	}

	/// <summary>
	/// Only the kind and the two strings get defaults, nil and empty. acc_info and
	/// piano_terapeutico stay null until assigned, so code that reads them must check for null.
	/// </summary>
	public TipoInfo()
	{
		_richiestaTipoInfo = TipoInfoRichiesta.nil;
		_valore = string.Empty;
		_valore2 = string.Empty;
	}
}
