/*
 * Wraps an Allegato with data worked out once in the constructor: the file extension, a type
 * classified from that extension, a directory found among candidate paths, and the file's size on
 * disk. Callers then attach related records such as an accertamento, problema, certificato, piano
 * terapeutico or concessione, plus grouping data and a list of duplicate attachments, through the
 * setters and AggiungiDuplicato.
 */
using Beans;
using GestioneAllegatiLib;
using GestioneAllegatiLib.Tipi;
using System;
using System.Collections.Generic;
using System.IO;

namespace ExportPatient.Tipi
{
	public enum _RiferimentoAllegato
	{
		allegati,
		accertamenti,
		certificati,
		problemi,
		pianiterapeutici,
		concessioni
	}

	public enum _TipiDiAllegato
	{
		altro,
		testo,
		rtf,
		documento,
		pdf,
		immagine,
		excel,
		html
	}

	public class _ExtendedAttachment
    {
		private RiferimentoAllegato? riferimento;
		private Allegato all;
		private TipiDiAllegato? tipo;
		private Accertamento acc;
		private SOVP descrizione;
		private Certificato certificato;
		private PianoTerapeutico conc;
		private Concessione concessione;
		private bool isFiglio = false;
		private long fileSize = 0;
		/// <summary>
		/// Created with the object, so Duplicati is never null; AggiungiDuplicato appends without
		/// checking for repeats.
		/// </summary>
		private List<ExtendedAttachment> allegatiDuplicati = new List<ExtendedAttachment>();

		private string idFascicolo;
		private bool firstOfTheGroup = false;

		public Allegato AllegatoOriginario
		{
			get
			{
				return all;
			}
		}

		public TipiDiAllegato? Tipo
		{
			get
			{
				return tipo;
			}
		}

		public RiferimentoAllegato? Riferimento
		{
			get
			{
				return riferimento;
			}
			set
			{
				riferimento = value;
			}
		}

		public Accertamento AccRelativo
		{
			get
			{
				return acc;
			}
			set
			{
				acc = value;
			}
		}

		public SOVP ProblemaRelativo
		{
			get
			{
				return descrizione;
			}
			set
			{
				descrizione = value;
			}
		}

		public Certificato CertificatoRelativo
		{
			get
			{
				return certificato;
			}
			set
			{
				certificato = value;
			}
		}

		public PianoTerapeutico PianoTerapeuticoRelativo
		{
			get
			{
				return conc;
			}
			set
			{
				conc = value;
			}
		}

		public Concessione ConcessioneRelativa
		{
			get
			{
				return concessione;
			}
			set
			{
				concessione = value;
			}
		}

		public bool HasFiglio
		{
			get
			{
				return isFiglio;
			}
			set
			{
				isFiglio = value;
			}
		}

		public long FileSize
		{
			get
			{
				return fileSize;
			}
			set
			{
				fileSize = value;
			}
		}

		public List<ExtendedAttachment> Duplicati { get { return allegatiDuplicati; } }

		public string IdFascicolo
		{
			get
			{
				return idFascicolo;
			}
			set
			{
				idFascicolo = value;
			}
		}

		public bool FirstOfTheGroup
		{
			get
			{
				return firstOfTheGroup;
			}
			set
			{
				firstOfTheGroup = value;
			}
		}

		private DateTime? dataVisualizzata = null;
		public DateTime? DataVisualizzata
		{
			get
			{
				return dataVisualizzata;
			}
			set
			{
				dataVisualizzata = value;
			}
		}

		private string extension = null;
		public string Extension
		{
			get
			{
				return extension;
			}
		}

		/// <summary>
		/// The argument a must not be null, because its NomeFile is read without a check.
		/// </summary>
		public _ExtendedAttachment(Allegato a, string path1, List<string> paths)
		{
			all = a;
			if (!string.IsNullOrEmpty(a.NomeFile))
			{
				int i = a.NomeFile.LastIndexOf(".");
				// A name with no dot gives i = -1, and a name that starts with a dot gives i = 0,
				// so neither gets an extension or a type. For "esame.tar.gz", i = 9 and the
				// extension is "gz".
				if (i > 0 && a.NomeFile.Length > i)
				{
					extension = a.NomeFile.Substring(i + 1);
					tipo = AllegatiUtils.ClassificaAllegato(extension);
					string v = AllegatiUtils.TrovaAllegato(a.NomeFile, path1, paths);
					if (!string.IsNullOrEmpty(v))
					{
						// Only a non-empty directory from the lookup replaces FullPathName and
						// NomeDirectory. Otherwise the values already on the Allegato stay.
						all.FullPathName = Path.Combine(v, a.NomeFile);
						all.NomeDirectory = v;
					}
				}
			}
			// This runs even when no extension was found, so a FullPathName set earlier still
			// gives a size. fileSize stays 0 when the path is empty or the file is missing.
			if (!string.IsNullOrEmpty(all.FullPathName))
			{
				FileInfo fi = new FileInfo(all.FullPathName);
				if (fi.Exists)
				{
					fileSize = fi.Length;
				}
			}
			// The group id starts as the attachment's own Id until a caller replaces it through
			// IdFascicolo.
			idFascicolo = a.Id;
		}

		public void AggiungiDuplicato(ExtendedAttachment attach)
		{
			allegatiDuplicati.Add(attach);
		}
	}
}
