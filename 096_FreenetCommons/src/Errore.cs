namespace Freenet.Commons {
    /// <summary>
    /// OK_no_error is pinned to 0; later members number on from it, so inserting or reordering
    /// members changes every code after that point.
    /// </summary>
    public enum Errore {
        /* nessun errore */
        OK_no_error = 0,
        /* l’XML è malformato o non è valido secondo l’XSD */
        E001_Xml_non_correttamente_formattato,
        /* sono stati specificati meno di 3 parametri di ricerca */
        E002_Xml_parametri_di_ricerca_insufficienti,
        /* il server accetta soltanto XML per la versione 1.02 */
        E003_Versione_non_compatibile_del_server,
        /* l’utente non ha accesso alla visualizzazione del
         * fascicolo o all’autenticazione massiva */
        E004_Utente_non_autorizzato,
        /* il destinatario specificato non ha un contatto di posta
         * elettronica certificata */
        E005_Codice_Fiscale_del_destinatario_non_riconosciuto,
        /* il metodo non esiste tra quelli presenti nell’XSD */
        E006_Metodo_non_riconosciuto,
        /* l’id_cartella specificato non contiene cifre o è troppo lungo */
        E007_IDCartella_non_valido,
        /* l’id_cartella specificato non corrisponde ad alcun
         * fascicolo esistente */
        E008_IDCartella_non_identificato,
        /* altro */
        E999_Altro
    }
}
