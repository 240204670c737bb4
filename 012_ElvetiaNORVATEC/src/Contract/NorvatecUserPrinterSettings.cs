using System;

namespace Elvetia.NORVATEC.Contract
{
    /// <summary>
    /// Impostazioni stampanti associate all'utente
    /// </summary>
    public class NorvatecUserPrinterSettings : ICloneable
    {
        /// <summary>
        /// Id utente di cui stiamo modificando le impostazioni
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// Le impostazioni di stampa dipendono dalla branca terapeutica e dal promemoria da stampare
        /// (con/senza smart card)
        /// 
        /// Per questo motivo, puir salvando le impostazioni per un utente, l'id a cui queste impostazioni vengono associate 
        /// non è lo userId bensì l'identificativo della chiamata.
        /// La chiamata dipende requestJSON, requestIUP, branca
        /// </summary>
        public string AssociatedId { get; set; }

        /// <summary>
        /// Impostazioni stampanti associate alla ricetta rossa
        /// </summary>
        public Printer Red { get; set; }

        /// <summary>
        /// Impostazioni stampanti associate alla ricetta bianca non dematerializzata
        /// </summary>
        public Printer White { get; set; }

        /// <summary>
        /// Impostazioni stampanti associate alla ricetta bianca dematerializzata
        /// </summary>
        public Printer Demat { get; set; }

        /// <summary>
        /// Specifica se stamapre con nome in grassetto
        /// </summary>
        public bool StampaMaiGrassetto { get; set; }

        /// <summary>
        /// Nome del modulo della stampante
        /// </summary>
        public string ModuloC { get; set; }

        /// <summary>
        /// Impostazione che permette di specificare la stampante di default nella finestra di dialogo di stampa.
        /// </summary>
        public bool SelezionaStampantePrimaDiStampare { get; set; }

        /// <summary>
        /// Se ha valore diverso da null allora indica che le impostazioni di stampa di questo utente 
        /// saranno ereditate da quelle dell'utente contenuto in InheritedUserSettings.
        /// </summary>
        public string InheritedUserSettings { get; set; }

        /// <summary>
        /// Stampa con modalità shrink o fit to page (0 = fit to page,  1 = shrin to printable)
        /// </summary>
        public int PageScaling { get; set; }

        /// <summary>
        /// All three Printer objects start non-null, so Red, White and Demat can be read without
        /// null checks unless someone assigns null.
        /// </summary>
        public NorvatecUserPrinterSettings()
        {
            Red = new Printer();
            White = new Printer();
            Demat = new Printer();
        }

        #region ICloneable Members

        public object Clone()
        {
            // MemberwiseClone copies references only. The clone shares the same Red, White and
            // Demat objects, so editing a printer on the clone also changes the original. Assign
            // new Printer objects to separate them.
            return this.MemberwiseClone();
        }

        #endregion
    }

    /// <summary>
    /// Impostazioni stampa per ricetta rossa, bianca non dematerializzata, bianca dematerializzata
    /// </summary>
    public class Printer
    {
        /// <summary>
        /// Both Default and Collaboratore start as default-constructed NorvatecPrinterSettings and are
        /// never null after construction.
        /// </summary>
        public Printer()
        {
            Default = new NorvatecPrinterSettings();
            Collaboratore = new NorvatecPrinterSettings();
        }

        /// <summary>
        /// Set replaces both settings with new objects instead of editing them, so references held
        /// elsewhere keep the old values. stampaNomeBasso is applied to both.
        /// </summary>
        public void Set(string defaultPrinter, string collabPrinter,
                        string sourceDef, string orientamentoDef, string paperSizeDef,
                        string sourceCol, string orientamentoCol, string paperSizeCol,
                        string stampaNomeBasso)
        {
            Default = new NorvatecPrinterSettings(null, defaultPrinter, String.Empty, "", sourceDef, orientamentoDef, paperSizeDef, stampaNomeBasso);
            Collaboratore = new NorvatecPrinterSettings(null, collabPrinter, String.Empty, "", sourceCol, orientamentoCol, paperSizeCol, stampaNomeBasso);
        }
        /// <summary>
        /// Builds the same way as Set; keep the two argument lists in step.
        /// </summary>
        public Printer(string defaultPrinter, string collabPrinter,
                        string sourceDef, string orientamentoDef, string paperSizeDef,
                        string sourceCol, string orientamentoCol, string paperSizeCol,
                        string stampaNomeBasso)
        {
            Default = new NorvatecPrinterSettings(null, defaultPrinter, String.Empty, "", sourceDef, orientamentoDef, paperSizeDef, stampaNomeBasso);
            Collaboratore = new NorvatecPrinterSettings(null, collabPrinter, String.Empty, "", sourceCol, orientamentoCol, paperSizeCol, stampaNomeBasso);
        }

        public NorvatecPrinterSettings Default { get; set; }
        public NorvatecPrinterSettings Collaboratore { get; set; }
    }
}
