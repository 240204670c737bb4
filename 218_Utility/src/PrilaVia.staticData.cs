// Static data that XslCompiledTransform.Load(Type) reads (XmlQueryStaticData: writer settings, atomized names).
// The compiled pieces use the names by index (runtime.GetAtomizedName(n)); the table of the stylesheet was
// lost, so each name below is taken from the pieces' own variables and comments at the places that use it.
public static partial class PrilaVia {
    // 0: assistito
    // 1: (empty: no namespace)
    // 2: data_scelta
    // 3: data_revoca
    // 4: ssn
    // 5: codice_sanitario
    // 6: note
    // 7: documento
    // 8: gruppo
    // 9: record
    // 10: codice
    // 11: data
    // 12: tipo
    // 13: nome
    // 14: data_inizio
    // 15: attivo
    // 16: mittente
    // 17: dettaglio_mittente
    // 18: data_ricovero
    // 19: dettaglio_dimissione
    // 20: data_dimissione
    // 21: peso
    // 22: altezza
    // 23: circonferenza_vita
    // 24: circonferenza_cranica
    // 25: esenzioni
    // 26: esenzione
    // 27: codice_esenzione
    // 28: data_rilascio
    // 29: data_scadenza
    // 30: nome_esenzione
    // 31: problemi
    // 32: problema
    // 33: accertamenti
    // 34: accertamento
    // 35: data_esecuzione
    // 36: codice_prestazione
    // 37: risultato
    // 38: (used only by the lost templates; kept so the indices after it hold)
    // 39: (used only by the lost templates; kept so the indices after it hold)
    // 40: (used only by the lost templates; kept so the indices after it hold)
    // 41: (used only by the lost templates; kept so the indices after it hold)
    // 42: (used only by the lost templates; kept so the indices after it hold)
    // 43: (used only by the lost templates; kept so the indices after it hold)
    // 44: (used only by the lost templates; kept so the indices after it hold)
    // 45: (used only by the lost templates; kept so the indices after it hold)
    // 46: (used only by the lost templates; kept so the indices after it hold)
    // 47: (used only by the lost templates; kept so the indices after it hold)
    // 48: (used only by the lost templates; kept so the indices after it hold)
    // 49: (used only by the lost templates; kept so the indices after it hold)
    // 50: (used only by the lost templates; kept so the indices after it hold)
    // 51: (used only by the lost templates; kept so the indices after it hold)
    // 52: (used only by the lost templates; kept so the indices after it hold)
    // 53: (used only by the lost templates; kept so the indices after it hold)
    // 54: testo
    // 55: certificati
    // 56: certificato
    // 57: codice_diagnosi
    // 58: periodo
    // 59: data_registrazione
    // 60: data_fine
    // 61: data_fine_prognosi
    // 62: vaccinazioni
    // 63: vaccinazione
    // 64: data_vaccinazione
    // 65: dose
    // 66: farmaco
    // 67: lotto
    // 68: categoria_rischio
    // 69: data_richiamo
    // 70: aic
    // 71: via_somministrazione
    // 72: sito_inoculazione
    // 73: sottocategoria
    // 74: mancata_somministrazione
    // 75: cartella
    // type 0: StringX (XmlQueryTypeFactory)
    private static byte[] staticData = new byte[] {
        0, 233, 253, 0, 0, 0, 0, 1, 1, 10, 255, 1, 2, 32, 32, 0, 0, 0, 1, 3, 0, 0, 0, 0, 
        0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 76, 0, 0, 0, 9, 97, 115, 115, 105, 115, 116, 105, 116, 
        111, 0, 11, 100, 97, 116, 97, 95, 115, 99, 101, 108, 116, 97, 11, 100, 97, 116, 97, 95, 114, 101, 118, 111, 
        99, 97, 3, 115, 115, 110, 16, 99, 111, 100, 105, 99, 101, 95, 115, 97, 110, 105, 116, 97, 114, 105, 111, 4, 
        110, 111, 116, 101, 9, 100, 111, 99, 117, 109, 101, 110, 116, 111, 6, 103, 114, 117, 112, 112, 111, 6, 114, 101, 
        99, 111, 114, 100, 6, 99, 111, 100, 105, 99, 101, 4, 100, 97, 116, 97, 4, 116, 105, 112, 111, 4, 110, 111, 
        109, 101, 11, 100, 97, 116, 97, 95, 105, 110, 105, 122, 105, 111, 6, 97, 116, 116, 105, 118, 111, 8, 109, 105, 
        116, 116, 101, 110, 116, 101, 18, 100, 101, 116, 116, 97, 103, 108, 105, 111, 95, 109, 105, 116, 116, 101, 110, 116, 
        101, 13, 100, 97, 116, 97, 95, 114, 105, 99, 111, 118, 101, 114, 111, 20, 100, 101, 116, 116, 97, 103, 108, 105, 
        111, 95, 100, 105, 109, 105, 115, 115, 105, 111, 110, 101, 15, 100, 97, 116, 97, 95, 100, 105, 109, 105, 115, 115, 
        105, 111, 110, 101, 4, 112, 101, 115, 111, 7, 97, 108, 116, 101, 122, 122, 97, 18, 99, 105, 114, 99, 111, 110, 
        102, 101, 114, 101, 110, 122, 97, 95, 118, 105, 116, 97, 21, 99, 105, 114, 99, 111, 110, 102, 101, 114, 101, 110, 
        122, 97, 95, 99, 114, 97, 110, 105, 99, 97, 9, 101, 115, 101, 110, 122, 105, 111, 110, 105, 9, 101, 115, 101, 
        110, 122, 105, 111, 110, 101, 16, 99, 111, 100, 105, 99, 101, 95, 101, 115, 101, 110, 122, 105, 111, 110, 101, 13, 
        100, 97, 116, 97, 95, 114, 105, 108, 97, 115, 99, 105, 111, 13, 100, 97, 116, 97, 95, 115, 99, 97, 100, 101, 
        110, 122, 97, 14, 110, 111, 109, 101, 95, 101, 115, 101, 110, 122, 105, 111, 110, 101, 8, 112, 114, 111, 98, 108, 
        101, 109, 105, 8, 112, 114, 111, 98, 108, 101, 109, 97, 12, 97, 99, 99, 101, 114, 116, 97, 109, 101, 110, 116, 
        105, 12, 97, 99, 99, 101, 114, 116, 97, 109, 101, 110, 116, 111, 15, 100, 97, 116, 97, 95, 101, 115, 101, 99, 
        117, 122, 105, 111, 110, 101, 18, 99, 111, 100, 105, 99, 101, 95, 112, 114, 101, 115, 116, 97, 122, 105, 111, 110, 
        101, 9, 114, 105, 115, 117, 108, 116, 97, 116, 111, 7, 108, 111, 115, 116, 95, 51, 56, 7, 108, 111, 115, 116, 
        95, 51, 57, 7, 108, 111, 115, 116, 95, 52, 48, 7, 108, 111, 115, 116, 95, 52, 49, 7, 108, 111, 115, 116, 
        95, 52, 50, 7, 108, 111, 115, 116, 95, 52, 51, 7, 108, 111, 115, 116, 95, 52, 52, 7, 108, 111, 115, 116, 
        95, 52, 53, 7, 108, 111, 115, 116, 95, 52, 54, 7, 108, 111, 115, 116, 95, 52, 55, 7, 108, 111, 115, 116, 
        95, 52, 56, 7, 108, 111, 115, 116, 95, 52, 57, 7, 108, 111, 115, 116, 95, 53, 48, 7, 108, 111, 115, 116, 
        95, 53, 49, 7, 108, 111, 115, 116, 95, 53, 50, 7, 108, 111, 115, 116, 95, 53, 51, 5, 116, 101, 115, 116, 
        111, 11, 99, 101, 114, 116, 105, 102, 105, 99, 97, 116, 105, 11, 99, 101, 114, 116, 105, 102, 105, 99, 97, 116, 
        111, 15, 99, 111, 100, 105, 99, 101, 95, 100, 105, 97, 103, 110, 111, 115, 105, 7, 112, 101, 114, 105, 111, 100, 
        111, 18, 100, 97, 116, 97, 95, 114, 101, 103, 105, 115, 116, 114, 97, 122, 105, 111, 110, 101, 9, 100, 97, 116, 
        97, 95, 102, 105, 110, 101, 18, 100, 97, 116, 97, 95, 102, 105, 110, 101, 95, 112, 114, 111, 103, 110, 111, 115, 
        105, 12, 118, 97, 99, 99, 105, 110, 97, 122, 105, 111, 110, 105, 12, 118, 97, 99, 99, 105, 110, 97, 122, 105, 
        111, 110, 101, 17, 100, 97, 116, 97, 95, 118, 97, 99, 99, 105, 110, 97, 122, 105, 111, 110, 101, 4, 100, 111, 
        115, 101, 7, 102, 97, 114, 109, 97, 99, 111, 5, 108, 111, 116, 116, 111, 17, 99, 97, 116, 101, 103, 111, 114, 
        105, 97, 95, 114, 105, 115, 99, 104, 105, 111, 13, 100, 97, 116, 97, 95, 114, 105, 99, 104, 105, 97, 109, 111, 
        3, 97, 105, 99, 20, 118, 105, 97, 95, 115, 111, 109, 109, 105, 110, 105, 115, 116, 114, 97, 122, 105, 111, 110, 
        101, 17, 115, 105, 116, 111, 95, 105, 110, 111, 99, 117, 108, 97, 122, 105, 111, 110, 101, 14, 115, 111, 116, 116, 
        111, 99, 97, 116, 101, 103, 111, 114, 105, 97, 24, 109, 97, 110, 99, 97, 116, 97, 95, 115, 111, 109, 109, 105, 
        110, 105, 115, 116, 114, 97, 122, 105, 111, 110, 101, 8, 99, 97, 114, 116, 101, 108, 108, 97, 0, 0, 0, 0, 
        0, 0, 0, 0, 1, 0, 0, 0, 0, 12, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0
    };
}
