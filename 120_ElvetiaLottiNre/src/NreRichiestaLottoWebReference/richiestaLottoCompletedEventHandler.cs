namespace Elvetia.LottiNre.NreRichiestaLottoWebReference {
    /// <summary>
    /// The web reference's completion delegate for richiestaLottoAsync (the generated file lacks it).
    /// </summary>
    public delegate void richiestaLottoCompletedEventHandler(object sender, richiestaLottoCompletedEventArgs e);
}
