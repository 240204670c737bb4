/*
 * Flat request data for one patient record. Identifiers, contacts, a start date and a lab value
 * are strings, coded lookups and a duration are ints, yes/no answers are bools, and four strings
 * describe a specialist from outside the region. Every property is a plain get/set over its
 * backing field with no validation, trimming or normalisation.
 */
namespace WelvaVio;

public class PtDiabeteRequestDTO
{
	private string _codFiscalePaziente;

	private string _mailAssistito;

	/// <summary>
	/// Held as text; no date parsing or format check happens here.
	/// </summary>
	private string _dataInizio;

	/// <summary>
	/// Integer codes default to 0 when never assigned, and there is no separate way to mark them as
	/// absent.
	/// </summary>
	private int _codAnagDurataPrescrizione;

	private string _codFiscaleMedico;

	private string _mailMedico;

	private string _numTelefonoSpec;

	private int _codAnagDiagnosi;

	private int _codAnagTerapia;

	/// <summary>
	/// Kept as text, so no numeric range or decimal separator is checked.
	/// </summary>
	private string _emoglobinaGlicataHba1C;

	/// <summary>
	/// Boolean flags default to false when never assigned.
	/// </summary>
	private bool _flgUsoGlucometro;

	private bool _flgEducazioneUsoGlucometro;

	private bool _flgPossessoMicroinfusore;

	private bool _flgSostituzioneDispositivo;

	/// <summary>
	/// The four specialist fields below are independent of this flag in code: clearing the flag
	/// does not clear them, and setting it does not require them.
	/// </summary>
	private bool _flgExtraRegionale;

	private bool _flgAcquisizioneSaniarp;

	private string _codFiscaleSpecialistaExtraRegionale;

	private string _nomeSpecialistaExtraRegionale;

	private string _cognomeSpecialistaExtraRegionale;

	private string _centroExtraRegionale;

	/// <summary>
	/// Stored exactly as given; fiscal codes and mail addresses are not checked or changed here.
	/// </summary>
	public string codFiscalePaziente
	{
		get
		{
			return _codFiscalePaziente;
		}
		set
		{
			_codFiscalePaziente = value;
		}
	}

	public string mailAssistito
	{
		get
		{
			return _mailAssistito;
		}
		set
		{
			_mailAssistito = value;
		}
	}

	public string dataInizio
	{
		get
		{
			return _dataInizio;
		}
		set
		{
			_dataInizio = value;
		}
	}

	public int codAnagDurataPrescrizione
	{
		get
		{
			return _codAnagDurataPrescrizione;
		}
		set
		{
			_codAnagDurataPrescrizione = value;
		}
	}

	public string codFiscaleMedico
	{
		get
		{
			return _codFiscaleMedico;
		}
		set
		{
			_codFiscaleMedico = value;
		}
	}

	public string mailMedico
	{
		get
		{
			return _mailMedico;
		}
		set
		{
			_mailMedico = value;
		}
	}

	public string numTelefonoSpec
	{
		get
		{
			return _numTelefonoSpec;
		}
		set
		{
			_numTelefonoSpec = value;
		}
	}

	public int codAnagDiagnosi
	{
		get
		{
			return _codAnagDiagnosi;
		}
		set
		{
			_codAnagDiagnosi = value;
		}
	}

	public int codAnagTerapia
	{
		get
		{
			return _codAnagTerapia;
		}
		set
		{
			_codAnagTerapia = value;
		}
	}

	public string emoglobinaGlicataHba1C
	{
		get
		{
			return _emoglobinaGlicataHba1C;
		}
		set
		{
			_emoglobinaGlicataHba1C = value;
		}
	}

	public bool flgUsoGlucometro
	{
		get
		{
			return _flgUsoGlucometro;
		}
		set
		{
			_flgUsoGlucometro = value;
		}
	}

	public bool flgEducazioneUsoGlucometro
	{
		get
		{
			return _flgEducazioneUsoGlucometro;
		}
		set
		{
			_flgEducazioneUsoGlucometro = value;
		}
	}

	public bool flgPossessoMicroinfusore
	{
		get
		{
			return _flgPossessoMicroinfusore;
		}
		set
		{
			_flgPossessoMicroinfusore = value;
		}
	}

	public bool flgSostituzioneDispositivo
	{
		get
		{
			return _flgSostituzioneDispositivo;
		}
		set
		{
			_flgSostituzioneDispositivo = value;
		}
	}

	public bool flgExtraRegionale
	{
		get
		{
			return _flgExtraRegionale;
		}
		set
		{
			_flgExtraRegionale = value;
		}
	}

	public bool flgAcquisizioneSaniarp
	{
		get
		{
			return _flgAcquisizioneSaniarp;
		}
		set
		{
			_flgAcquisizioneSaniarp = value;
		}
	}

	public string codFiscaleSpecialistaExtraRegionale
	{
		get
		{
			return _codFiscaleSpecialistaExtraRegionale;
		}
		set
		{
			_codFiscaleSpecialistaExtraRegionale = value;
		}
	}

	public string nomeSpecialistaExtraRegionale
	{
		get
		{
			return _nomeSpecialistaExtraRegionale;
		}
		set
		{
			_nomeSpecialistaExtraRegionale = value;
		}
	}

	public string cognomeSpecialistaExtraRegionale
	{
		get
		{
			return _cognomeSpecialistaExtraRegionale;
		}
		set
		{
			_cognomeSpecialistaExtraRegionale = value;
		}
	}

	public string centroExtraRegionale
	{
		get
		{
			return _centroExtraRegionale;
		}
		set
		{
			_centroExtraRegionale = value;
		}
	}
}
