// Static data that XslCompiledTransform.Load(Type) reads (XmlQueryStaticData: writer settings, atomized names).
// The compiled pieces use the names by index (runtime.GetAtomizedName(n)); the table of the stylesheet was
// lost, so each name below is taken from the pieces' own variables and comments at the places that use it.
public static partial class DEMAT_TOSCANA_to_PROMEMORIA {
    // 0: nre
    // 1: (empty: no namespace)
    // 2: oscuramento
    // 3: assistito
    // 4: codice_ricetta
    // 5: non_esente
    // 6: esenzione
    // 7: suggerita
    // 8: altro
    // 9: tipo_impegnativa
    // 10: quesito_diagnostico
    // 11: codice_diagnosi
    // 12: (not read by any piece; kept so the indices after it hold)
    // 13: (not read by any piece; kept so the indices after it hold)
    // 14: (not read by any piece; kept so the indices after it hold)
    // 15: (not read by any piece; kept so the indices after it hold)
    // 16: (not read by any piece; kept so the indices after it hold)
    // 17: prescrizioni
    // 18: prescrizione
    // 19: quantita
    // 20: codice_medico
    // 21: nome_medico
    // 22: codice_fiscale_medico
    // 23: nota_aifa
    // 24: tipo_accesso
    // 25: descrizione
    // 26: note
    // 27: codice
    // 28: farmaco_flag
    // 29: dettaglio
    // 30: descrizione_prodotto
    // 31: dettaglio_prodotto
    // 32: tipo_prodotto
    // 33: nota_dettaglio
    // 34: codice_prestazione
    // 35: codice_parte_2
    // 36: codice_parte_3
    // 37: codice_gruppo
    // 38: ultima_cella
    // 39: (not read by any piece; kept so the indices after it hold)
    // 40: (not read by any piece; kept so the indices after it hold)
    // 41: (not read by any piece; kept so the indices after it hold)
    // 42: (not read by any piece; kept so the indices after it hold)
    // 43: (not read by any piece; kept so the indices after it hold)
    // 44: provincia_asl
    // 45: codice_asl
    // 46: disposizioni_regionali
    // 47: indirizzo
    // 48: cap
    // 49: citta
    // 50: provincia
    // 51: codice_stato
    // 52: codice_barre
    // 53: ricetta
    private static byte[] staticData = new byte[] {
        0, 233, 253, 0, 0, 0, 0, 1, 1, 10, 255, 1, 2, 32, 32, 0, 0, 0, 1, 3, 0, 0, 0, 0, 
        0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 54, 0, 0, 0, 3, 110, 114, 101, 0, 11, 111, 115, 99, 
        117, 114, 97, 109, 101, 110, 116, 111, 9, 97, 115, 115, 105, 115, 116, 105, 116, 111, 14, 99, 111, 100, 105, 99, 
        101, 95, 114, 105, 99, 101, 116, 116, 97, 10, 110, 111, 110, 95, 101, 115, 101, 110, 116, 101, 9, 101, 115, 101, 
        110, 122, 105, 111, 110, 101, 9, 115, 117, 103, 103, 101, 114, 105, 116, 97, 5, 97, 108, 116, 114, 111, 16, 116, 
        105, 112, 111, 95, 105, 109, 112, 101, 103, 110, 97, 116, 105, 118, 97, 19, 113, 117, 101, 115, 105, 116, 111, 95, 
        100, 105, 97, 103, 110, 111, 115, 116, 105, 99, 111, 15, 99, 111, 100, 105, 99, 101, 95, 100, 105, 97, 103, 110, 
        111, 115, 105, 7, 108, 111, 115, 116, 95, 49, 50, 7, 108, 111, 115, 116, 95, 49, 51, 7, 108, 111, 115, 116, 
        95, 49, 52, 7, 108, 111, 115, 116, 95, 49, 53, 7, 108, 111, 115, 116, 95, 49, 54, 12, 112, 114, 101, 115, 
        99, 114, 105, 122, 105, 111, 110, 105, 12, 112, 114, 101, 115, 99, 114, 105, 122, 105, 111, 110, 101, 8, 113, 117, 
        97, 110, 116, 105, 116, 97, 13, 99, 111, 100, 105, 99, 101, 95, 109, 101, 100, 105, 99, 111, 11, 110, 111, 109, 
        101, 95, 109, 101, 100, 105, 99, 111, 21, 99, 111, 100, 105, 99, 101, 95, 102, 105, 115, 99, 97, 108, 101, 95, 
        109, 101, 100, 105, 99, 111, 9, 110, 111, 116, 97, 95, 97, 105, 102, 97, 12, 116, 105, 112, 111, 95, 97, 99, 
        99, 101, 115, 115, 111, 11, 100, 101, 115, 99, 114, 105, 122, 105, 111, 110, 101, 4, 110, 111, 116, 101, 6, 99, 
        111, 100, 105, 99, 101, 12, 102, 97, 114, 109, 97, 99, 111, 95, 102, 108, 97, 103, 9, 100, 101, 116, 116, 97, 
        103, 108, 105, 111, 20, 100, 101, 115, 99, 114, 105, 122, 105, 111, 110, 101, 95, 112, 114, 111, 100, 111, 116, 116, 
        111, 18, 100, 101, 116, 116, 97, 103, 108, 105, 111, 95, 112, 114, 111, 100, 111, 116, 116, 111, 13, 116, 105, 112, 
        111, 95, 112, 114, 111, 100, 111, 116, 116, 111, 14, 110, 111, 116, 97, 95, 100, 101, 116, 116, 97, 103, 108, 105, 
        111, 18, 99, 111, 100, 105, 99, 101, 95, 112, 114, 101, 115, 116, 97, 122, 105, 111, 110, 101, 14, 99, 111, 100, 
        105, 99, 101, 95, 112, 97, 114, 116, 101, 95, 50, 14, 99, 111, 100, 105, 99, 101, 95, 112, 97, 114, 116, 101, 
        95, 51, 13, 99, 111, 100, 105, 99, 101, 95, 103, 114, 117, 112, 112, 111, 12, 117, 108, 116, 105, 109, 97, 95, 
        99, 101, 108, 108, 97, 7, 108, 111, 115, 116, 95, 51, 57, 7, 108, 111, 115, 116, 95, 52, 48, 7, 108, 111, 
        115, 116, 95, 52, 49, 7, 108, 111, 115, 116, 95, 52, 50, 7, 108, 111, 115, 116, 95, 52, 51, 13, 112, 114, 
        111, 118, 105, 110, 99, 105, 97, 95, 97, 115, 108, 10, 99, 111, 100, 105, 99, 101, 95, 97, 115, 108, 22, 100, 
        105, 115, 112, 111, 115, 105, 122, 105, 111, 110, 105, 95, 114, 101, 103, 105, 111, 110, 97, 108, 105, 9, 105, 110, 
        100, 105, 114, 105, 122, 122, 111, 3, 99, 97, 112, 5, 99, 105, 116, 116, 97, 9, 112, 114, 111, 118, 105, 110, 
        99, 105, 97, 12, 99, 111, 100, 105, 99, 101, 95, 115, 116, 97, 116, 111, 12, 99, 111, 100, 105, 99, 101, 95, 
        98, 97, 114, 114, 101, 7, 114, 105, 99, 101, 116, 116, 97, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 
        0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0
    };
}
