/*
 * Holds one record of eight settable properties, five strings and three DateTime values, each a
 * plain get/set over its own private field with no checks or derived values. The constructor fills
 * only the string fields, so a new instance reads empty strings and minimum dates until a caller
 * assigns them.
 */
using System;

namespace MilleFramework.RgBeans;

public class AccertamentiInfo
{
	private string _accCode;

	/// <summary>
	/// The three DateTime fields are never set by the constructor, so they stay at
	/// default(DateTime), which is DateTime.MinValue, until assigned.
	/// </summary>
	private DateTime _dataUltimaRichiesta;

	private DateTime _dataUltimoRisultato;

	private string _nome;

	private string _risultatoUltimo;

	private string _fuoriNormaUltimo;

	private DateTime _dataProssimoEsame;

	private string _idProblemaMw;

	public string acc_code
	{
		get
		{
			return _accCode;
		}
		set
		{
			_accCode = value;
		}
	}

	public string nome
	{
		get
		{
			return _nome;
		}
		set
		{
			_nome = value;
		}
	}

	public string risultato_ultimo
	{
		get
		{
			return _risultatoUltimo;
		}
		set
		{
			_risultatoUltimo = value;
		}
	}

	public string fuori_norma_ultimo
	{
		get
		{
			return _fuoriNormaUltimo;
		}
		set
		{
			_fuoriNormaUltimo = value;
		}
	}

	public string id_problema_mw
	{
		get
		{
			return _idProblemaMw;
		}
		set
		{
			_idProblemaMw = value;
		}
	}

	public DateTime data_ultima_richiesta
	{
		get
		{
			return _dataUltimaRichiesta;
		}
		set
		{
			_dataUltimaRichiesta = value;
		}
	}

	public DateTime data_ultimo_risultat
	{
		get
		{
			return _dataUltimoRisultato;
		}
		set
		{
			_dataUltimoRisultato = value;
		}
	}

	public DateTime data_prossimo_esame
	{
		get
		{
			return _dataProssimoEsame;
		}
		set
		{
			_dataProssimoEsame = value;
		}
	}

	public AccertamentiInfo()
	{
		_accCode = string.Empty;
		_nome = string.Empty;
		_risultatoUltimo = string.Empty;
		_fuoriNormaUltimo = string.Empty;
		_idProblemaMw = string.Empty;
	}
}
