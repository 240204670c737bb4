namespace Elvetia.LottiNre.RichiestaLottoServiceReference
{
    /// <summary>
    /// The national lot-request proxy under the reference name the SAC and Cyvinia clients use.
    /// It is the same service as NreRichiestaLottoWebReference, so it rides on that proxy, starts
    /// at this reference's own address setting, and hands back the library's LottoRicevutaNRE.
    /// </summary>
    public class nreRichiestaLottoPort : NreRichiestaLottoWebReference.nreRichiestaLottoPort
    {
        public nreRichiestaLottoPort()
        {
            this.Url = Elvetia.LottiNre.Properties.Settings.Default.Elvetia_LottiNre_RichiestaLottoServiceReference_nreRichiestaLottoPort;
        }

        public Elvetia.LottiNre.LottoRicevutaNRE richiestaLotto(LottoRichiestaNRE LottoRichiestaNRE)
        {
            NreRichiestaLottoWebReference.LottoRicevutaNRE r = base.richiestaLotto(new NreRichiestaLottoWebReference.LottoRichiestaNRE
            {
                CFMedico = LottoRichiestaNRE.CFMedico,
                CodRegione = LottoRichiestaNRE.CodRegione,
                IdentificativoLotto = LottoRichiestaNRE.IdentificativoLotto
            });
            if (r == null)
            {
                return null;
            }
            return new Elvetia.LottiNre.LottoRicevutaNRE
            {
                CodRegione = r.CodRegione,
                CodRagLotto = r.CodRagLotto,
                IdentificativoLotto = r.IdentificativoLotto,
                CodLotto = r.CodLotto,
                CFMedico = r.CFMedico,
                CodEsito = r.CodEsito,
                Esito = r.Esito
            };
        }
    }

    /// <summary>
    /// The lot request: doctor's fiscal code, region and lot id.
    /// </summary>
    public class LottoRichiestaNRE
    {
        public string CFMedico { get; set; }
        public string CodRegione { get; set; }
        public string IdentificativoLotto { get; set; }
    }
}
