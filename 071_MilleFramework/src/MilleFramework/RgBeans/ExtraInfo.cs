/*
 * Describes one extra item placed at a row, column and width, with a kind from ExtraInfoType,
 * text, a label, a single listitems string and a campo_su_ricetta string, all freely settable with
 * no checks.
 */
using MilleFramework.Enums;

namespace MilleFramework.RgBeans;

public class ExtraInfo
{
	private int _riga;

	private int _colonna;

	private int _larghezza;

	private ExtraInfoType _type;

	private string _text;

	private string _label;

	private string _listitems;

	private string _campoSuRicetta;

	public int riga
	{
		get
		{
			return _riga;
		}
		set
		{
			_riga = value;
		}
	}

	public int colonna
	{
		get
		{
			return _colonna;
		}
		set
		{
			_colonna = value;
		}
	}

	public int larghezza
	{
		get
		{
			return _larghezza;
		}
		set
		{
			_larghezza = value;
		}
	}

	public ExtraInfoType type
	{
		get
		{
			return _type;
		}
		set
		{
			_type = value;
		}
	}

	public string text
	{
		get
		{
			return _text;
		}
		set
		{
			_text = value;
		}
	}

	public string label
	{
		get
		{
			return _label;
		}
		set
		{
			_label = value;
		}
	}

	public string listitems
	{
		get
		{
			return _listitems;
		}
		set
		{
			_listitems = value;
		}
	}

	public string campo_su_ricetta
	{
		get
		{
			return _campoSuRicetta;
		}
		set
		{
			_campoSuRicetta = value;
		}
	}

	/// <summary>
	/// A new instance has kind ExtraInfoType.nil and empty strings, with riga, colonna and
	/// larghezza at 0 until a caller sets them.
	/// </summary>
	public ExtraInfo()
	{
		_type = ExtraInfoType.nil;
		_text = string.Empty;
		_label = string.Empty;
		_listitems = string.Empty;
		_campoSuRicetta = string.Empty;
	}
}
