namespace Lumir
{
    public partial class Servizi
    {
        /// <summary>The constants Servizi reads as Lumir.* (not in the part).</summary>
        public static class Lumir
        {
            /// <summary>The health authority in the CDA2 attachment's author and id root (Basilicata ASP).</summary>
            public const string CODICE_AZIENDA_SANITARIA = "170201";

            /// <summary>The queue parameter holding the published referral XML, which the plug-in adds before CreaMessaggio.</summary>
            public const string PUBLIC_IMPEGNATIVA_PARAMETRO_NAME = "XML_IMPEGNATIVA";
        }
    }
}
