namespace Flussi59BisCom.Properties
{
    /// <summary>
    /// Added: the assembly's string table (Properties.Resources), read by FormEstrStiliVita. Its
    /// .resx is not in the repo, so each lookup goes to the assembly's resources and, finding
    /// none, gives an empty string; no text is put in its place.
    /// </summary>
    internal static class Resources
    {
        private static System.Resources.ResourceManager resourceManager;

        internal static System.Resources.ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new System.Resources.ResourceManager("Flussi59BisCom.Properties.Resources", typeof(Resources).Assembly));

        private static string Get(string name)
        {
            try { return ResourceManager.GetString(name) ?? string.Empty; }
            catch (System.Resources.MissingManifestResourceException) { return string.Empty; }
        }

        internal static string ACE => Get(nameof(ACE));
        internal static string ATXMaxWin => Get(nameof(ATXMaxWin));
        internal static string ArcoBaye => Get(nameof(ArcoBaye));
        internal static string BrandSall => Get(nameof(BrandSall));
        internal static string CampusBike => Get(nameof(CampusBike));
        internal static string ChileChile => Get(nameof(ChileChile));
        internal static string ChinaChile => Get(nameof(ChinaChile));
        internal static string ContatoreParte2 => Get(nameof(ContatoreParte2));
        internal static string CostaVerde => Get(nameof(CostaVerde));
        internal static string DSECorpo => Get(nameof(DSECorpo));
        internal static string DonnCast => Get(nameof(DonnCast));
        internal static string FarewAust => Get(nameof(FarewAust));
        internal static string FontEtichette => Get(nameof(FontEtichette));
        internal static string FormatoData => Get(nameof(FormatoData));
        internal static string FrenchAppl => Get(nameof(FrenchAppl));
        internal static string GoodDisconn => Get(nameof(GoodDisconn));
        internal static string HongKong => Get(nameof(HongKong));
        internal static string InFronCabr => Get(nameof(InFronCabr));
        internal static string IntestazioneColonnaAccertamento1 => Get(nameof(IntestazioneColonnaAccertamento1));
        internal static string IntestazioneColonnaAccertamento2 => Get(nameof(IntestazioneColonnaAccertamento2));
        internal static string IntestazioneColonnaAccertamento3 => Get(nameof(IntestazioneColonnaAccertamento3));
        internal static string IntestazioneColonnaAggiuntiva1 => Get(nameof(IntestazioneColonnaAggiuntiva1));
        internal static string IntestazioneColonnaAggiuntiva2 => Get(nameof(IntestazioneColonnaAggiuntiva2));
        internal static string IntestazioneColonnaAggiuntiva3 => Get(nameof(IntestazioneColonnaAggiuntiva3));
        internal static string IntestazioneColonnaAggiuntiva4 => Get(nameof(IntestazioneColonnaAggiuntiva4));
        internal static string IntestazioneColonnaPaziente1 => Get(nameof(IntestazioneColonnaPaziente1));
        internal static string IntestazioneColonnaPaziente2 => Get(nameof(IntestazioneColonnaPaziente2));
        internal static string IntestazioneColonnaPaziente3 => Get(nameof(IntestazioneColonnaPaziente3));
        internal static string IntestazioneColonnaPaziente4 => Get(nameof(IntestazioneColonnaPaziente4));
        internal static string IntestazioneColonnaPaziente5 => Get(nameof(IntestazioneColonnaPaziente5));
        internal static string IntestazioneColonnaPaziente6 => Get(nameof(IntestazioneColonnaPaziente6));
        internal static string IntestazioneColonnaSelezionato => Get(nameof(IntestazioneColonnaSelezionato));
        internal static string JafffIlery => Get(nameof(JafffIlery));
        internal static string KatyaMinta => Get(nameof(KatyaMinta));
        internal static string LeftMake => Get(nameof(LeftMake));
        internal static string Nine => Get(nameof(Nine));
        internal static string OrangeMaca => Get(nameof(OrangeMaca));
        internal static string OrganiColang => Get(nameof(OrganiColang));
        internal static string PGLCaldera => Get(nameof(PGLCaldera));
        internal static string PaperBuena => Get(nameof(PaperBuena));
        internal static string PeckhamRye => Get(nameof(PeckhamRye));
        internal static string ProprietaColonnaAccertamento1 => Get(nameof(ProprietaColonnaAccertamento1));
        internal static string ProprietaColonnaAccertamento2 => Get(nameof(ProprietaColonnaAccertamento2));
        internal static string ProprietaColonnaAccertamento3 => Get(nameof(ProprietaColonnaAccertamento3));
        internal static string ProprietaColonnaAggiuntiva1 => Get(nameof(ProprietaColonnaAggiuntiva1));
        internal static string ProprietaColonnaAggiuntiva2 => Get(nameof(ProprietaColonnaAggiuntiva2));
        internal static string ProprietaColonnaAggiuntiva3 => Get(nameof(ProprietaColonnaAggiuntiva3));
        internal static string ProprietaColonnaAggiuntiva4 => Get(nameof(ProprietaColonnaAggiuntiva4));
        internal static string ProprietaColonnaPaziente1 => Get(nameof(ProprietaColonnaPaziente1));
        internal static string ProprietaColonnaPaziente2 => Get(nameof(ProprietaColonnaPaziente2));
        internal static string ProprietaColonnaPaziente3 => Get(nameof(ProprietaColonnaPaziente3));
        internal static string ProprietaColonnaPaziente4 => Get(nameof(ProprietaColonnaPaziente4));
        internal static string ProprietaColonnaPaziente5 => Get(nameof(ProprietaColonnaPaziente5));
        internal static string ProprietaColonnaPaziente6 => Get(nameof(ProprietaColonnaPaziente6));
        internal static string ProprietaColonnaSelezionato => Get(nameof(ProprietaColonnaSelezionato));
        internal static string QvotTark => Get(nameof(QvotTark));
        internal static string RobinJus => Get(nameof(RobinJus));
        internal static string Salce => Get(nameof(Salce));
        internal static string TestoAggiornaButton => Get(nameof(TestoAggiornaButton));
        internal static string TestoAnnullaButton => Get(nameof(TestoAnnullaButton));
        internal static string TestoCheckBoxConferma => Get(nameof(TestoCheckBoxConferma));
        internal static string TestoContatoreRecords => Get(nameof(TestoContatoreRecords));
        internal static string TestoDataA => Get(nameof(TestoDataA));
        internal static string TestoDataDa => Get(nameof(TestoDataDa));
        internal static string TestoMediciAssociati => Get(nameof(TestoMediciAssociati));
        internal static string TestoMenuEsitoStiliVita => Get(nameof(TestoMenuEsitoStiliVita));
        internal static string TestoMenuPrincipale => Get(nameof(TestoMenuPrincipale));
        internal static string TestoMenuStrip => Get(nameof(TestoMenuStrip));
        internal static string TestoSalvaButton => Get(nameof(TestoSalvaButton));
        internal static string TestoSalvaEUscitaButton => Get(nameof(TestoSalvaEUscitaButton));
        internal static string TestoStatusStrip => Get(nameof(TestoStatusStrip));
        internal static string TestoTabPazienti => Get(nameof(TestoTabPazienti));
        internal static string Thip => Get(nameof(Thip));
        internal static string TitoloForm => Get(nameof(TitoloForm));
        internal static string TonyBis => Get(nameof(TonyBis));
        internal static string VolgaElena => Get(nameof(VolgaElena));
        internal static string VolumiImpianti => Get(nameof(VolumiImpianti));
        internal static string WataBoy => Get(nameof(WataBoy));
        internal static string WendyCape => Get(nameof(WendyCape));
    }
}
