// Static data that XslCompiledTransform.Load(Type) reads (XmlQueryStaticData: writer settings, atomized names).
// The compiled pieces use the names by index (runtime.GetAtomizedName(n)); the table of the stylesheet was
// lost, so each name below is taken from the pieces' own variables and comments at the places that use it.
public static partial class DEMAT_LANVEDOR_to_PROMEMORIA {
    // 0: nre_render
    // 1: (empty: no namespace)
    // 2: oscuramento
    // 3: assistito
    // 4: nre
    // 5: non_esente
    // 6: esenzione
    // 7: sigla_provincia
    // 8: codice_azienda
    // 9: quesito_diagnostico
    // 10: diagnosi
    // 11: codice_autenticazione
    // 12: medico
    // 13: tipo_impegnativa
    // 14: fascia
    // 15: dicitura
    // 16: nota_regionale
    // 17: nota_flag
    // 18: nota
    // 19: sezione
    // 20: prescrizione
    // 21: codice
    // 22: codice_catalogo
    // 23: farmaco_flag
    // 24: dettaglio
    // 25: tipo_prodotto
    // 26: descrizione_secondaria
    // 27: descrizione
    // 28: testo_libero_flag
    // 29: testo_libero
    // 30: note
    // 31: (used only by the lost templates; kept so the indices after it hold)
    // 32: (used only by the lost templates; kept so the indices after it hold)
    // 33: (used only by the lost templates; kept so the indices after it hold)
    // 34: (used only by the lost templates; kept so the indices after it hold)
    // 35: (used only by the lost templates; kept so the indices after it hold)
    // 36: (used only by the lost templates; kept so the indices after it hold)
    // 37: (used only by the lost templates; kept so the indices after it hold)
    // 38: (used only by the lost templates; kept so the indices after it hold)
    // 39: (used only by the lost templates; kept so the indices after it hold)
    // 40: (used only by the lost templates; kept so the indices after it hold)
    // 41: (used only by the lost templates; kept so the indices after it hold)
    // 42: (used only by the lost templates; kept so the indices after it hold)
    // 43: (used only by the lost templates; kept so the indices after it hold)
    // 44: (used only by the lost templates; kept so the indices after it hold)
    // 45: suggerita
    // 46: altro
    // 47: priorita
    // 48: disposizioni_regionali
    // 49: indirizzo
    // 50: citta
    // 51: provincia
    // 52: cap
    // 53: numero_ricetta
    // 54: codice_barre
    // 55: ricetta
    private static byte[] staticData = new byte[] {
        0, 233, 253, 0, 0, 0, 0, 1, 1, 10, 255, 1, 2, 32, 32, 0, 0, 0, 1, 3, 0, 0, 0, 0, 
        0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 56, 0, 0, 0, 10, 110, 114, 101, 95, 114, 101, 110, 100, 
        101, 114, 0, 11, 111, 115, 99, 117, 114, 97, 109, 101, 110, 116, 111, 9, 97, 115, 115, 105, 115, 116, 105, 116, 
        111, 3, 110, 114, 101, 10, 110, 111, 110, 95, 101, 115, 101, 110, 116, 101, 9, 101, 115, 101, 110, 122, 105, 111, 
        110, 101, 15, 115, 105, 103, 108, 97, 95, 112, 114, 111, 118, 105, 110, 99, 105, 97, 14, 99, 111, 100, 105, 99, 
        101, 95, 97, 122, 105, 101, 110, 100, 97, 19, 113, 117, 101, 115, 105, 116, 111, 95, 100, 105, 97, 103, 110, 111, 
        115, 116, 105, 99, 111, 8, 100, 105, 97, 103, 110, 111, 115, 105, 21, 99, 111, 100, 105, 99, 101, 95, 97, 117, 
        116, 101, 110, 116, 105, 99, 97, 122, 105, 111, 110, 101, 6, 109, 101, 100, 105, 99, 111, 16, 116, 105, 112, 111, 
        95, 105, 109, 112, 101, 103, 110, 97, 116, 105, 118, 97, 6, 102, 97, 115, 99, 105, 97, 8, 100, 105, 99, 105, 
        116, 117, 114, 97, 14, 110, 111, 116, 97, 95, 114, 101, 103, 105, 111, 110, 97, 108, 101, 9, 110, 111, 116, 97, 
        95, 102, 108, 97, 103, 4, 110, 111, 116, 97, 7, 115, 101, 122, 105, 111, 110, 101, 12, 112, 114, 101, 115, 99, 
        114, 105, 122, 105, 111, 110, 101, 6, 99, 111, 100, 105, 99, 101, 15, 99, 111, 100, 105, 99, 101, 95, 99, 97, 
        116, 97, 108, 111, 103, 111, 12, 102, 97, 114, 109, 97, 99, 111, 95, 102, 108, 97, 103, 9, 100, 101, 116, 116, 
        97, 103, 108, 105, 111, 13, 116, 105, 112, 111, 95, 112, 114, 111, 100, 111, 116, 116, 111, 22, 100, 101, 115, 99, 
        114, 105, 122, 105, 111, 110, 101, 95, 115, 101, 99, 111, 110, 100, 97, 114, 105, 97, 11, 100, 101, 115, 99, 114, 
        105, 122, 105, 111, 110, 101, 17, 116, 101, 115, 116, 111, 95, 108, 105, 98, 101, 114, 111, 95, 102, 108, 97, 103, 
        12, 116, 101, 115, 116, 111, 95, 108, 105, 98, 101, 114, 111, 4, 110, 111, 116, 101, 7, 108, 111, 115, 116, 95, 
        51, 49, 7, 108, 111, 115, 116, 95, 51, 50, 7, 108, 111, 115, 116, 95, 51, 51, 7, 108, 111, 115, 116, 95, 
        51, 52, 7, 108, 111, 115, 116, 95, 51, 53, 7, 108, 111, 115, 116, 95, 51, 54, 7, 108, 111, 115, 116, 95, 
        51, 55, 7, 108, 111, 115, 116, 95, 51, 56, 7, 108, 111, 115, 116, 95, 51, 57, 7, 108, 111, 115, 116, 95, 
        52, 48, 7, 108, 111, 115, 116, 95, 52, 49, 7, 108, 111, 115, 116, 95, 52, 50, 7, 108, 111, 115, 116, 95, 
        52, 51, 7, 108, 111, 115, 116, 95, 52, 52, 9, 115, 117, 103, 103, 101, 114, 105, 116, 97, 5, 97, 108, 116, 
        114, 111, 8, 112, 114, 105, 111, 114, 105, 116, 97, 22, 100, 105, 115, 112, 111, 115, 105, 122, 105, 111, 110, 105, 
        95, 114, 101, 103, 105, 111, 110, 97, 108, 105, 9, 105, 110, 100, 105, 114, 105, 122, 122, 111, 5, 99, 105, 116, 
        116, 97, 9, 112, 114, 111, 118, 105, 110, 99, 105, 97, 3, 99, 97, 112, 14, 110, 117, 109, 101, 114, 111, 95, 
        114, 105, 99, 101, 116, 116, 97, 12, 99, 111, 100, 105, 99, 101, 95, 98, 97, 114, 114, 101, 7, 114, 105, 99, 
        101, 116, 116, 97, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 
        0, 0, 0, 0
    };
}
