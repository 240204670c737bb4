/*
 * A plain record of one row: code, update date and time, opening date and user, row id, table,
 * address, number, note, type and data. Each is a stored value with no logic.
 */
using System;

namespace Beans
{
public class cart_immagini
{
	public cart_immagini()
	{}
	private string _codice=string.Empty;
	public string codice{
		get{return this._codice;}
		set{this._codice=value;}
	}
	
	/// <summary>
	/// data_upd and time_last are non-nullable, so until set they read as DateTime.MinValue rather
	/// than null, unlike data_open.
	/// </summary>
	DateTime _data_upd;
	public DateTime data_upd{
		 get { return _data_upd; }
		 set { _data_upd=value;}
		}

	DateTime _time_last;
	public DateTime time_last{
		 get { return _time_last; }
		 set { _time_last=value;}
		}

	// Named by Freenet (050), which writes the row with its opening date and user
	public DateTime? data_open { get; set; }
	/// <summary>
	/// userid starts null, while the private-backed strings start as "". userIdMw is a separate
	/// IdMwUser reference, also null until set, and nothing ties it to userid.
	/// </summary>
	public string userid { get; set; }

	private string _ora=string.Empty;
	public string Ora{
		get{return this._ora;}
		set{this._ora=value;}
	}

	private string _rowid=string.Empty;
	public string rowid{
		get{return this._rowid;}
		set{this._rowid=value;}
	}
	
	private IdMwUser _userIdMw;
	public IdMwUser userIdMw{
		get{return this._userIdMw;}
		set{this._userIdMw=value;}
	}
	
	private string _tabella=string.Empty;
	public string tabella{
		get{return this._tabella;}
		set{this._tabella=value;}
	}
	
	private string _indirizzo=string.Empty;
	public string indirizzo{
		get{return this._indirizzo;}
		set{this._indirizzo=value;}
	}
	
	private int _numero;
	public int numero{
		get{return this._numero;}
		set{this._numero=value;}
	}
	
	private string _note=string.Empty;
	public string note{
		get{return this._note;}
		set{this._note=value;}
	}
	
	private string _tipo=string.Empty;
	public string tipo{
		get{return this._tipo;}
		set{this._tipo=value;}
	}
	
	private string _dati=string.Empty;
	public string dati{
		get{return this._dati;}
		set{this._dati=value;}
	}
	
}
}
