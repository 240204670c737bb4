/*
 * Wraps an attachment record with data derived from it and from linked records. The constructor
 * works out the file extension and its type, resolves a directory marked ".find." by searching the
 * given folders, measures the file and maps the stored reference to RiferimentoAllegato. Callers
 * then attach related records through the setters and add duplicates. CalcolaDataVisualizzata
 * picks the date to show from the first related record that has one, falling back to the
 * attachment's own insertion date.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Beans;
using g = Beans.Abstract;

namespace GestioneAllegatiLib.Tipi
{
    public class ExtendedAttachment
    {
        private Allegato all;
        private RiferimentoAllegato? riferimento;
        private TipiDiAllegato? tipo;

        private Accertamento acc;
        private SOVP descrizione;
        private Certificato certificato;
        private PianoTerapeutico conc;
        private Concessione concessione;
        private Problema problema;

        private bool isFiglio;
        private long fileSize;
        /// <summary>
        /// Created in the constructor, so Duplicati is never null; AggiungiDuplicato appends
        /// without checking for repeats.
        /// </summary>
        private List<ExtendedAttachment> allegatiDuplicati;
        private string idFascicolo;
        private bool firstOfTheGroup;
        private DateTime? dataVisualizzata;
        private string extension;

        /// <summary>
        /// This is the same object passed to the constructor, which may already have rewritten its
        /// FullPathName and NomeDirectory.
        /// </summary>
        public Allegato AllegatoOriginario
        {
            get { return all; }
            set
            {
                all = value;
            }
        }

        /// <summary>
        /// Tipo di allegato, definito dall'estensione del file
        /// (vedi AllegatiUtils.ClassificaAllegato)
        /// </summary>
        public TipiDiAllegato? Tipo
        {
            get { return tipo; }
        }

        /// <summary>
        /// riferimento in PsAllegati
        /// </summary>
        public RiferimentoAllegato? Riferimento
        {
            get { return riferimento; }
            set { riferimento = value; }
        }

        /// <summary>
        /// Accertamento - doc riferimento
        /// </summary>
        public Accertamento AccRelativo
        {
            get { return acc; }
            set { acc = value; }
        }

        /// <summary>
        /// SOVP descrizione - doc riferimento
        /// </summary>
        public SOVP ProblemaRelativo
        {
            get { return descrizione; }
            set { descrizione = value; }
        }

        public Problema Problema
        {
            get { return problema; }
            set { problema = value; }
        }

        /// <summary>
        /// Certificato - doc riferimento
        /// </summary>
        public Certificato CertificatoRelativo
        {
            get { return certificato; }
            set { certificato = value; }
        }

        /// <summary>
        /// PianoTerapeutico - doc riferimento
        /// </summary>
        public PianoTerapeutico PianoTerapeuticoRelativo
        {
            get { return conc; }
            set { conc = value; }
        }

        /// <summary>
        /// Concessione - doc riferimento
        /// </summary>
        public Concessione ConcessioneRelativa
        {
            get { return concessione; }
            set { concessione = value; }
        }

        public bool HasFiglio
        {
            get { return isFiglio; }
            set { isFiglio = value; }
        }

        public long FileSize
        {
            get { return fileSize; }
            set { fileSize = value; }
        }

        public List<ExtendedAttachment> Duplicati
        {
            get { return allegatiDuplicati; }
        }

        public string IdFascicolo
        {
            get { return idFascicolo; }
            set { idFascicolo = value; }
        }

        public bool FirstOfTheGroup
        {
            get { return firstOfTheGroup; }
            set { firstOfTheGroup = value; }
        }

        public DateTime? DataVisualizzata
        {
            get { return dataVisualizzata; }
            set { dataVisualizzata = value; }
        }

        /// <summary>
        /// The text after the last dot of NomeFile. It is null when the name has no dot or when the
        /// last dot is its first character, and, like Tipo, it is set only by the constructor.
        /// </summary>
        public string Extension
        {
            get { return extension; }
        }

        /// <param name="a">Allegato</param>
        /// <param name="path1">First directory where you should look for files</param>
        public ExtendedAttachment(Allegato a, string path1, List<string> paths)
        {
            allegatiDuplicati = new List<ExtendedAttachment>();
            this.all = a;
            if (!string.IsNullOrEmpty(a.NomeFile))
            {
                // For "referto.pdf" the last dot is at index 7, giving extension "pdf";
                // "archivio.tar.gz" gives "gz", and a name ending in a dot gives an empty
                // extension.
                int i = a.NomeFile.LastIndexOf(".");
                if (i > 0 && a.NomeFile.Length > i)
                {
                    extension = a.NomeFile.Substring(i + 1);
                    tipo = AllegatiUtils.ClassificaAllegato(extension);

                    string dir = string.Empty;
                    // ".find." marks an attachment whose folder is unknown, and only then is the
                    // file looked for with TrovaAllegato; only a non-empty result rewrites
                    // FullPathName and NomeDirectory. The step is skipped when the name has no
                    // usable extension.
                    if (a.NomeDirectory.Equals(".find."))
                    {
                        dir = AllegatiUtils.TrovaAllegato(a.NomeFile, path1, paths);
                    }
                    if (!string.IsNullOrEmpty(dir))
                    {
                        this.all.FullPathName = System.IO.Path.Combine(dir, a.NomeFile);
                        this.all.NomeDirectory = dir;
                    }
                }
            }

            // FileSize stays 0 when no full path is known or when the file is missing.
            if (!string.IsNullOrEmpty(this.all.FullPathName))
            {
                FileInfo fi = new FileInfo(this.all.FullPathName);
                if (fi.Exists)
                {
                    this.fileSize = fi.Length;
                }
            }
            this.idFascicolo = a.Id;
            // A reference that GetRiferimento cannot map leaves Riferimento null instead of
            // failing construction.
            try
            {
                this.riferimento = AllegatiUtils.GetRiferimento(this.all.Riferimento);
            }
            catch
            {
            }
        }

        public void AggiungiDuplicato(ExtendedAttachment attach)
        {
            this.allegatiDuplicati.Add(attach);
        }

        /// <summary>
        /// Returns the cached value once one is set, whether by this method or by the setter.
        /// Otherwise the first dated record wins, in this order: Accertamento registration,
        /// Certificato registration, PianoTerapeutico authorisation, Concessione authorisation,
        /// SOVP open date, then the attachment's insertion date. For example, an Accertamento
        /// without a date plus a dated Certificato gives the Certificato's date. When none has a
        /// date the result stays null and is worked out again on the next call.
        /// </summary>
        public DateTime? CalcolaDataVisualizzata()
        {
            if (!dataVisualizzata.HasValue)
            {
                if (acc != null)
                {
                    if (acc.DataRegistrazione.HasValue)
                    {
                        dataVisualizzata = acc.DataRegistrazione;
                        return dataVisualizzata;
                    }
                }
                if (certificato != null)
                {
                    if (certificato.DataRegistrazione.HasValue)
                    {
                        dataVisualizzata = certificato.DataRegistrazione.Value;
                        return dataVisualizzata;
                    }
                }
                if (conc != null)
                {
                    if (conc.DataAutorizzazione.HasValue)
                    {
                        dataVisualizzata = conc.DataAutorizzazione.Value;
                        return dataVisualizzata;
                    }
                }
                if (concessione != null)
                {
                    if (concessione.DataAutorizzazione.HasValue)
                    {
                        dataVisualizzata = concessione.DataAutorizzazione.Value;
                        return dataVisualizzata;
                    }
                }
                if (descrizione != null)
                {
                    if (descrizione.DataOpen.HasValue)
                    {
                        dataVisualizzata = descrizione.DataOpen;
                        return dataVisualizzata;
                    }
                }
                if (all.DataInserimento.HasValue)
                {
                    dataVisualizzata = all.DataInserimento.Value;
                }
            }
            return dataVisualizzata;
        }
    }
}
