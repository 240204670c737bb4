// Static data that XslCompiledTransform.Load(Type) reads (XmlQueryStaticData: writer settings, atomized names).
// The compiled pieces use the names by index (runtime.GetAtomizedName(n)); the table of the stylesheet was
// lost, so each name below is taken from the pieces' own variables and comments at the places that use it.
public static partial class DEMAT_TELBELIA_to_PROMEMORIA {
    // 0: (not read by any piece; kept so the indices after it hold)
    // 1: (empty: no namespace)
    // 2: (not read by any piece; kept so the indices after it hold)
    // 3: (not read by any piece; kept so the indices after it hold)
    // 4: (not read by any piece; kept so the indices after it hold)
    // 5: (not read by any piece; kept so the indices after it hold)
    // 6: (not read by any piece; kept so the indices after it hold)
    // 7: (not read by any piece; kept so the indices after it hold)
    // 8: non_esente
    // 9: esenzione
    // 10: quesito_diagnostico
    // 11: diagnosi
    // 12: nre
    // 13: medico
    // 14: codice_autenticazione
    // 15: dicitura
    // 16: dicitura_flag
    // 17: fascia
    // 18: tipo_impegnativa
    // 19: prescrizioni
    // 20: prescrizione
    // 21: codice
    // 22: codice_catalogo
    // 23: farmaco_flag
    // 24: tipo_prodotto
    // 25: descrizione_gruppo
    // 26: descrizione
    // 27: altro_flag
    // 28: testo_alternativo
    // 29: quantita
    // 30: codice_prestazione
    // 31: note
    // 32: suffisso_fascia
    // 33: motivo
    // 34: ricetta
    // 35: codice_ricetta
    // 36: testo_sostitutivo
    // 37: (not read by any piece; kept so the indices after it hold)
    // 38: (not read by any piece; kept so the indices after it hold)
    // 39: suggerita
    // 40: altro
    // 41: priorita
    // 42: sigla_provincia
    // 43: codice_asl
    // 44: disposizioni_regionali
    // 45: indirizzo
    // 46: cap
    // 47: citta
    // 48: provincia
    // 49: valore
    // 50: codice_fiscale
    // 51: tessera
    // 52: stato_estero
    // 53: codice_barre_1
    // 54: codice_barre_2
    private static byte[] staticData = new byte[] {
        0, 233, 253, 0, 0, 0, 0, 1, 1, 10, 255, 1, 2, 32, 32, 0, 0, 0, 1, 3, 0, 0, 0, 0, 
        0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 55, 0, 0, 0, 6, 108, 111, 115, 116, 95, 48, 0, 6, 
        108, 111, 115, 116, 95, 50, 6, 108, 111, 115, 116, 95, 51, 6, 108, 111, 115, 116, 95, 52, 6, 108, 111, 115, 
        116, 95, 53, 6, 108, 111, 115, 116, 95, 54, 6, 108, 111, 115, 116, 95, 55, 10, 110, 111, 110, 95, 101, 115, 
        101, 110, 116, 101, 9, 101, 115, 101, 110, 122, 105, 111, 110, 101, 19, 113, 117, 101, 115, 105, 116, 111, 95, 100, 
        105, 97, 103, 110, 111, 115, 116, 105, 99, 111, 8, 100, 105, 97, 103, 110, 111, 115, 105, 3, 110, 114, 101, 6, 
        109, 101, 100, 105, 99, 111, 21, 99, 111, 100, 105, 99, 101, 95, 97, 117, 116, 101, 110, 116, 105, 99, 97, 122, 
        105, 111, 110, 101, 8, 100, 105, 99, 105, 116, 117, 114, 97, 13, 100, 105, 99, 105, 116, 117, 114, 97, 95, 102, 
        108, 97, 103, 6, 102, 97, 115, 99, 105, 97, 16, 116, 105, 112, 111, 95, 105, 109, 112, 101, 103, 110, 97, 116, 
        105, 118, 97, 12, 112, 114, 101, 115, 99, 114, 105, 122, 105, 111, 110, 105, 12, 112, 114, 101, 115, 99, 114, 105, 
        122, 105, 111, 110, 101, 6, 99, 111, 100, 105, 99, 101, 15, 99, 111, 100, 105, 99, 101, 95, 99, 97, 116, 97, 
        108, 111, 103, 111, 12, 102, 97, 114, 109, 97, 99, 111, 95, 102, 108, 97, 103, 13, 116, 105, 112, 111, 95, 112, 
        114, 111, 100, 111, 116, 116, 111, 18, 100, 101, 115, 99, 114, 105, 122, 105, 111, 110, 101, 95, 103, 114, 117, 112, 
        112, 111, 11, 100, 101, 115, 99, 114, 105, 122, 105, 111, 110, 101, 10, 97, 108, 116, 114, 111, 95, 102, 108, 97, 
        103, 17, 116, 101, 115, 116, 111, 95, 97, 108, 116, 101, 114, 110, 97, 116, 105, 118, 111, 8, 113, 117, 97, 110, 
        116, 105, 116, 97, 18, 99, 111, 100, 105, 99, 101, 95, 112, 114, 101, 115, 116, 97, 122, 105, 111, 110, 101, 4, 
        110, 111, 116, 101, 15, 115, 117, 102, 102, 105, 115, 115, 111, 95, 102, 97, 115, 99, 105, 97, 6, 109, 111, 116, 
        105, 118, 111, 7, 114, 105, 99, 101, 116, 116, 97, 14, 99, 111, 100, 105, 99, 101, 95, 114, 105, 99, 101, 116, 
        116, 97, 17, 116, 101, 115, 116, 111, 95, 115, 111, 115, 116, 105, 116, 117, 116, 105, 118, 111, 7, 108, 111, 115, 
        116, 95, 51, 55, 7, 108, 111, 115, 116, 95, 51, 56, 9, 115, 117, 103, 103, 101, 114, 105, 116, 97, 5, 97, 
        108, 116, 114, 111, 8, 112, 114, 105, 111, 114, 105, 116, 97, 15, 115, 105, 103, 108, 97, 95, 112, 114, 111, 118, 
        105, 110, 99, 105, 97, 10, 99, 111, 100, 105, 99, 101, 95, 97, 115, 108, 22, 100, 105, 115, 112, 111, 115, 105, 
        122, 105, 111, 110, 105, 95, 114, 101, 103, 105, 111, 110, 97, 108, 105, 9, 105, 110, 100, 105, 114, 105, 122, 122, 
        111, 3, 99, 97, 112, 5, 99, 105, 116, 116, 97, 9, 112, 114, 111, 118, 105, 110, 99, 105, 97, 6, 118, 97, 
        108, 111, 114, 101, 14, 99, 111, 100, 105, 99, 101, 95, 102, 105, 115, 99, 97, 108, 101, 7, 116, 101, 115, 115, 
        101, 114, 97, 12, 115, 116, 97, 116, 111, 95, 101, 115, 116, 101, 114, 111, 14, 99, 111, 100, 105, 99, 101, 95, 
        98, 97, 114, 114, 101, 95, 49, 14, 99, 111, 100, 105, 99, 101, 95, 98, 97, 114, 114, 101, 95, 50, 0, 0, 
        0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0
    };
}
