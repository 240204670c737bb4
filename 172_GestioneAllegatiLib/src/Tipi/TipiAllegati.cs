namespace GestioneAllegatiLib.Tipi
{
    /// <summary>
    /// Attachment class derived from the file extension; altro is the default value.
    /// </summary>
    public enum TipiDiAllegato
    {
        altro,
        testo,
        rtf,
        documento,
        pdf,
        immagine,
        excel,
        html,
        odt,
        // Added: kinds GestioneAllegati (147) shows with their own icon; nothing here assigns them.
        Link,
        DavinatiPDF
    }

    public enum TipiVisualizzazione
    {
        larghezza,
        pagina,
        centoPerCento
    }
}
