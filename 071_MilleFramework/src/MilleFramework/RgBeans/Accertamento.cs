/*
 * Carries one row of data as an object filled once through a single constructor that takes 21
 * arguments. Most properties are read-only, while ListaBranche, Prezzo and OrigineSpesa also have
 * setters, so a caller may change them after construction. Nothing is validated or derived, and
 * each argument is stored as given.
 */
using System.Collections.Generic;

namespace MilleFramework.RgBeans;

public class Accertamento
{
	private string _rigaId;

	private string _nome;

	private string _codiceEsenzione;

	private string _siglaEsenzione;

	private string _codiceAccertamento;

	private string _codiceAccertamentoNomenclatore;

	private string _brancaIniziale;

	private string _brancaFinale;

	private string _associabilita;

	private string _idProblema;

	private string _codiceIcd9;

	private string _codiceIcd9Sub;

	private int _quantita;

	private int _maxCiclo;

	private string _cicloGruppo;

	private string _nota;

	private int _numPrestazioni;

	/// <summary>
	/// Holds the very list passed to the constructor or the setter, not a copy, so a change made
	/// through either reference shows in both.
	/// </summary>
	private List<string> _listaBranche;

	private string _prezzo;

	private string _origineSpesa;

	private string _tipoRicetta;

	/// <summary>
	/// These read-only properties expose fields that are assigned only inside the constructor.
	/// </summary>
	public string RigaId => _rigaId;

	public string Nome => _nome;

	public string CodiceEsenzione => _codiceEsenzione;

	public string SiglaEsenzione => _siglaEsenzione;

	public string CodiceAccertamento => _codiceAccertamento;

	public string CodiceAccertamentoNomenclatore => _codiceAccertamentoNomenclatore;

	public string BrancaIniziale => _brancaIniziale;

	public string BrancaFinale => _brancaFinale;

	public string Associabilita => _associabilita;

	public string IdProblema => _idProblema;

	public string CodiceIcd9 => _codiceIcd9;

	public string CodiceIcd9sub => _codiceIcd9Sub;

	public int Quantita => _quantita;

	public int MaxCiclo => _maxCiclo;

	public string CicloGruppo => _cicloGruppo;

	public string Nota => _nota;

	public int NumPrestazioni => _numPrestazioni;

	public List<string> ListaBranche
	{
		get
		{
			return _listaBranche;
		}
		set
		{
			_listaBranche = value;
		}
	}

	public string Prezzo
	{
		get
		{
			return _prezzo;
		}
		set
		{
			_prezzo = value;
		}
	}

	public string OrigineSpesa
	{
		get
		{
			return _origineSpesa;
		}
		set
		{
			_origineSpesa = value;
		}
	}

	public string TipoRicetta => _tipoRicetta;

	/// <summary>
	/// Several parameter names differ from the properties they fill: code_ese goes to
	/// CodiceEsenzione, sigla_ese to SiglaEsenzione, acc_code to CodiceAccertamento, acc_nt_code to
	/// CodiceAccertamentoNomenclatore, prn to Associabilita, id_problema_mw to IdProblema and
	/// ciclo_o_gruppo to CicloGruppo.
	/// </summary>
	public Accertamento(string riga_id, string nome, string code_ese, string sigla_ese, string acc_code, string acc_nt_code, string branca_iniziale, string branca_finale, List<string> lista_branche, string prn, string id_problema_mw, string codice_icd9, string codice_icd9_sub, int quantita, int max_ciclo, string ciclo_o_gruppo, string nota, int num_prestazioni, string prezzo, string origine_spesa, string tipo_ricetta)
	{
		// The assignments that follow overwrite all of these empty defaults, so a null argument
		// still leaves its property null. The int fields get no default and take quantita,
		// max_ciclo and num_prestazioni exactly as passed, including zero or negative values.
		_rigaId = string.Empty;
		_nome = string.Empty;
		_codiceEsenzione = string.Empty;
		_siglaEsenzione = string.Empty;
		_codiceAccertamento = string.Empty;
		_codiceAccertamentoNomenclatore = string.Empty;
		_brancaIniziale = string.Empty;
		_brancaFinale = string.Empty;
		_associabilita = string.Empty;
		_idProblema = string.Empty;
		_codiceIcd9 = string.Empty;
		_codiceIcd9Sub = string.Empty;
		_cicloGruppo = string.Empty;
		_nota = string.Empty;
		_listaBranche = new List<string>();
		_prezzo = string.Empty;
		_origineSpesa = string.Empty;
		_tipoRicetta = string.Empty;
		_rigaId = riga_id;
		_nome = nome;
		_codiceEsenzione = code_ese;
		_siglaEsenzione = sigla_ese;
		_codiceAccertamento = acc_code;
		_codiceAccertamentoNomenclatore = acc_nt_code;
		_brancaIniziale = branca_iniziale;
		_brancaFinale = branca_finale;
		_associabilita = prn;
		_idProblema = id_problema_mw;
		_codiceIcd9 = codice_icd9;
		_codiceIcd9Sub = codice_icd9_sub;
		_quantita = quantita;
		_maxCiclo = max_ciclo;
		_cicloGruppo = ciclo_o_gruppo;
		_nota = nota;
		_numPrestazioni = num_prestazioni;
		_prezzo = prezzo;
		_origineSpesa = origine_spesa;
		_tipoRicetta = tipo_ricetta;
		_listaBranche = lista_branche;
	}
}
