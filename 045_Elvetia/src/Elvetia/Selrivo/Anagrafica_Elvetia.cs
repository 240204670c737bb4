/*
 * Holds a fixed, in-memory table of integrated group-practice records and the record type that
 * describes each entry. The static list in Mgi is built once, when the class is first touched,
 * from object initializers that create MedicinaDiGruppo instances and fill their three string
 * properties. Callers read the shared list directly, and each item's display property joins its
 * ulss and descrizione values into one text. No lookup, loading or validation code lives here, so
 * any search, filtering or binding on these records happens in code that reads the list. Because
 * both the list and its items are mutable and static, every reader in the process shares one copy
 * of the data.
 */
using System.Collections.Generic;

namespace Elvetia.Selrivo
{
    /// <summary>
    /// A container with no constructor logic and no methods of its own; it only exposes the static
    /// table below. Its members are reached through the type name, so no instance of Mgi needs to
    /// exist.
    /// </summary>
    public class Mgi   
    {
        public static List<MedicinaDiGruppo> MedicineDiGruppoIntegrata = new List<MedicinaDiGruppo>()
        {

            new MedicinaDiGruppo() { ulss = ""  , codice = "NOMGI"         , descrizione = "<NON APPARTENENTE AD UNA MGI>" },
            new MedicinaDiGruppo() { ulss = "050501"  , codice = "ASS_1010063_EX101"         , descrizione = "MEDICINA DI GRUPPO INTEGRATA LONGARONESE-ZOLDO" },
            new MedicinaDiGruppo() { ulss = "050501"  , codice = "ASS_1010064_EX101"         , descrizione = "MEDICINA DI GRUPPO INTEGRATA DOLOMITI" },
            new MedicinaDiGruppo() { ulss = "050501"  , codice = "ASS_1010070_EX101"         , descrizione = "MEDICINA DI GRUPPO INTEGRATA COMELICO-SAPPADA" },
            new MedicinaDiGruppo() { ulss = "050501"  , codice = "ASS_1020046_EX102"         , descrizione = "MEDICINA DI GRUPPO INTEGRATA VALLATA FELTRINA" },
            new MedicinaDiGruppo() { ulss = "050502"  , codice = "ASS_1070068_EX107"         , descrizione = "MGI DE GIRONCOLI: ACERO - BETULLA - CEDRO - DATTERO - ELCE - FRASSINO - GELSO - LARICE - NOCE" },
            new MedicinaDiGruppo() { ulss = "050502"  , codice = "ASS_1080072_EX108"         , descrizione = "MGI \"STUDIO NOVA MEDICA\" MONTEBELLUNA" },
            new MedicinaDiGruppo() { ulss = "050502"  , codice = "ASS_1080073_EX108"         , descrizione = "MGI \"MEDICINA PIU' \" CASTELFRANCO VENETO" },
            new MedicinaDiGruppo() { ulss = "050502"  , codice = "ASS_1080078_EX108"         , descrizione = "MGI \"ALBAMEDICA\" CRESPANO DEL GRAPPA" },
            new MedicinaDiGruppo() { ulss = "050502"  , codice = "MMGDS02MGI01_EX109"         , descrizione = "MMG DISTRETTO 02 MEDICINA DI GRUPPO INTEGRATA \"PONZANO VENETO\"" },
            new MedicinaDiGruppo() { ulss = "050502"  , codice = "MMGDS03MGI01_EX109"         , descrizione = "MMG DISTRETTO O3 MEDICINA DI GRUPPO INTEGRATA \"MOGLIANO VENETO\"" },
            new MedicinaDiGruppo() { ulss = "050502"  , codice = "MMGDS04MGI01_EX109"         , descrizione = "MMG DISTRETTO 04 MEDICINA DI GRUPPO INTEGRATA \"MOTTA DI LIVENZA\"" },
            new MedicinaDiGruppo() { ulss = "050502"  , codice = "MMGDS04MGI02_EX109"         , descrizione = "MMG DISTRETTO 04 MEDICINA DI GRUPPO INTEGRATA \"FONTANELLE\"" },
            new MedicinaDiGruppo() { ulss = "050503"  , codice = "ASS_1120076_EX112"         , descrizione = "MGI Marcon - Caribi" },
            new MedicinaDiGruppo() { ulss = "050503"  , codice = "ASS_1120077_EX112"         , descrizione = "MGI QUARTO D'ALTINO - CENTRO MEDICO SAN MICHELE" },
            new MedicinaDiGruppo() { ulss = "050503"  , codice = "ASS_1120078_EX112"         , descrizione = "MGI MARGHERA-AL CENTRO LA SALUTE" },
            new MedicinaDiGruppo() { ulss = "050503"  , codice = "ASS_1120093_EX112"         , descrizione = "MGI MESTRE - VIA DEI TIGLI 6" },
            new MedicinaDiGruppo() { ulss = "050503"  , codice = "ASS_1140003_EX114"         , descrizione = "MGI Medicina Futura di Cavarzere" },
            new MedicinaDiGruppo() { ulss = "050503"  , codice = "ASS_1140010_EX114"         , descrizione = "MEDICAL SERVICE - MGI" },
            new MedicinaDiGruppo() { ulss = "050503"  , codice = "ASS_1140011_EX114"         , descrizione = "SPIRITO SANTO MGI" },
            new MedicinaDiGruppo() { ulss = "050503"  , codice = "ASS_1140012_EX114"         , descrizione = "MADONNA MARINA MGI" },
            new MedicinaDiGruppo() { ulss = "050503"  , codice = "GG5_EX114"         , descrizione = "MGI AlCentro di Chioggia" },
            new MedicinaDiGruppo() { ulss = "050503"  , codice = "301_EX113"         , descrizione = "I MMG: 301 MdGI MARTELLAGO -OLMO -VIA DEI TIGLI 1" },
            new MedicinaDiGruppo() { ulss = "050503"  , codice = "301_EX113"         , descrizione = "I MMG: 301 MdGI MARTELLAGO -OLMO -VIA DEI TIGLI 1" },
            new MedicinaDiGruppo() { ulss = "050503"  , codice = "302_EX113"         , descrizione = "I MMG: 302 MdGI MIRA -PINO -VIA DEI TIGLI 2" },
            new MedicinaDiGruppo() { ulss = "050503"  , codice = "303_EX113"         , descrizione = "I MMG: 303 MdGI NOALE -QUERCIA -VIA DEI TIGLI 3" },
            new MedicinaDiGruppo() { ulss = "050503"  , codice = "304_EX113"         , descrizione = "I MMG: 304 MdGI SPINEA -SALICE -VIA DEI TIGLI 4" },
            new MedicinaDiGruppo() { ulss = "050503"  , codice = "305_EX113"         , descrizione = "I MMG: 305 MdGI VIGONOVO -TASSO -VIA DEI TIGLI 5" },
            new MedicinaDiGruppo() { ulss = "050504"  , codice = "ASS_1100075_EX110"         , descrizione = "MEDICINA DI GRUPPO INTEGRATA" },
            new MedicinaDiGruppo() { ulss = "050504"  , codice = "ASS_1100076_EX110"         , descrizione = "MEDICINA DI GRUPPO INTEGRATA" },
            new MedicinaDiGruppo() { ulss = "050505"  , codice = "ASS_1180081_EX118"         , descrizione = "MGI \"MEDICI PIU'\"" },
            new MedicinaDiGruppo() { ulss = "050505"  , codice = "ASS_1180081_EX118"         , descrizione = "MGI \"MEDICI PIU'\"" },
            new MedicinaDiGruppo() { ulss = "050505"  , codice = "ASS_1180082_EX118"         , descrizione = "MGI \"COMMENDA\"" },
            new MedicinaDiGruppo() { ulss = "050505"  , codice = "ASS_1180082_EX118"         , descrizione = "MGI \"COMMENDA\"" },
            new MedicinaDiGruppo() { ulss = "050505"  , codice = "ASS_1180083_EX118"         , descrizione = "MGI \"SACROCUORE\"" },
            new MedicinaDiGruppo() { ulss = "050505"  , codice = "ASS_1180083_EX118"         , descrizione = "MGI \"SACROCUORE\"" },
            new MedicinaDiGruppo() { ulss = "050505"  , codice = "ASS_1190033_EX119"         , descrizione = "MGI ADRIA SALUS" },
            new MedicinaDiGruppo() { ulss = "050505"  , codice = "ASS_1190033_EX119"         , descrizione = "MGI ADRIA SALUS" },
            new MedicinaDiGruppo() { ulss = "050505"  , codice = "ASS_1190034_EX119"         , descrizione = "MGI ISOLA DI ARIANO" },
            new MedicinaDiGruppo() { ulss = "050505"  , codice = "ASS_1190034_EX119"         , descrizione = "MGI ISOLA DI ARIANO" },
            new MedicinaDiGruppo() { ulss = "050506"  , codice = "ASS_1150070_EX115"         , descrizione = "MGI \"VIVI IN SALUTE\" DI VILLANOVA DI CAMPOSAMPIERO" },
            new MedicinaDiGruppo() { ulss = "050506"  , codice = "ASS_1150075_EX115"         , descrizione = "MGI \"AMBULATORIO SAN MARTINO\" DI VIGODARZERE" },
            new MedicinaDiGruppo() { ulss = "050506"  , codice = "ASS_1150078_EX115"         , descrizione = "MGI \"VIGONZA MEDICA\" DI VIGONZA" },
            new MedicinaDiGruppo() { ulss = "050506"  , codice = "ASS_1150079_EX115"         , descrizione = "MGI \"L. CASTAGNO\" DI TREBASELEGHE" },
            new MedicinaDiGruppo() { ulss = "050506"  , codice = "ASS_1150080_EX115"         , descrizione = "MGI \"CASA DELLA SALUTE MEDOACUS\" DI CARMIGNANO DI BRENTA" },
            new MedicinaDiGruppo() { ulss = "050506"  , codice = "ASS_1160093_EX116"         , descrizione = "ASS: INTEGRATA 2016/86 IG MASERA'" },
            new MedicinaDiGruppo() { ulss = "050506"  , codice = "ASS_1160093_EX116"         , descrizione = "ASS: INTEGRATA 2016/86 IG MASERA'" },
            new MedicinaDiGruppo() { ulss = "050506"  , codice = "ASS_1160094_EX116"         , descrizione = "ASS: INTEGRATA 2016/86 IG SAONARA" },
            new MedicinaDiGruppo() { ulss = "050506"  , codice = "ASS_1160096_EX116"         , descrizione = "ASS: INTEGRATA 2016/86 IG GUIZZA" },
            new MedicinaDiGruppo() { ulss = "050506"  , codice = "ASS_1160099_EX116"         , descrizione = "ASS: INTEGRATA 2016/797 IG TENCAROLA" },
            new MedicinaDiGruppo() { ulss = "050506"  , codice = "ASS_1160099_EX116"         , descrizione = "ASS: INTEGRATA 2016/797 IG TENCAROLA" },
            new MedicinaDiGruppo() { ulss = "050506"  , codice = "ASS_1160119_EX116"         , descrizione = "ASS: INTEGRATA 2016/797 IG LIMENA" },
            new MedicinaDiGruppo() { ulss = "050506"  , codice = "ASS_1170030_EX117"         , descrizione = "MGI DUE CARRARE" },
            new MedicinaDiGruppo() { ulss = "050506"  , codice = "ASS_1170031_EX117"         , descrizione = "MGI PERNUMIA" },
            new MedicinaDiGruppo() { ulss = "050506"  , codice = "ASS_1170033_EX117"         , descrizione = "MGI CONSELVE" },
            new MedicinaDiGruppo() { ulss = "050506"  , codice = "ASS_1170033_EX117"         , descrizione = "MGI CONSELVE" },
            new MedicinaDiGruppo() { ulss = "050506"  , codice = "ASS_1170036_EX117"         , descrizione = "MGI ESTE" },
            new MedicinaDiGruppo() { ulss = "050506"  , codice = "ASS_1170036_EX117"         , descrizione = "MGI ESTE" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "ASS_1030067_EX103"         , descrizione = "MGI di ASIAGO" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "ASS_1030067_EX103"         , descrizione = "MGI di ASIAGO" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "ASS_1030072_EX103"         , descrizione = "MGI di ROSA'" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "ASS_1030072_EX103"         , descrizione = "MGI di ROSA'" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "ASS_1030072_EX103"         , descrizione = "MGI di ROSA'" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "ASS_1040016_EX104"         , descrizione = "MGI \"CIELO AZZURRO\" di \"THIENE\"" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "ASS_1040019_EX104"         , descrizione = "MGI \"MEDIVALLI\" di \"ARSIERO\"" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "ASS_1040019_EX104"         , descrizione = "MGI \"MEDIVALLI\" di \"ARSIERO\"" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "ASS_1040019_EX104"         , descrizione = "MGI \"MEDIVALLI\" di \"ARSIERO\"" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "ASS_1040019_EX104"         , descrizione = "MGI \"MEDIVALLI\" di \"ARSIERO\"" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "ASS_1040019_EX104"         , descrizione = "MGI \"MEDIVALLI\" di \"ARSIERO\"" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "ASS_1040019_EX104"         , descrizione = "MGI \"MEDIVALLI\" di \"ARSIERO\"" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "ASS_1040020_EX104"         , descrizione = "MGI \"PHAROS\" di \"SCHIO\"" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "ASS_1040020_EX104"         , descrizione = "MGI \"PHAROS\" di \"SCHIO\"" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "ASS_1040021_EX104"         , descrizione = "MGI \"MIRTO\" di \"THIENE\"" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "ASS_1040022_EX104"         , descrizione = "MGI \"MEDICONTE\" di \"ZUGLIANO\"" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "ASS_1040022_EX104"         , descrizione = "MGI \"MEDICONTE\" di \"ZUGLIANO\"" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "ASS_1040022_EX104"         , descrizione = "MGI \"MEDICONTE\" di \"ZUGLIANO\"" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "ASS_1040022_EX104"         , descrizione = "MGI \"MEDICONTE\" di \"ZUGLIANO\"" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "ASS_1040022_EX104"         , descrizione = "MGI \"MEDICONTE\" di \"ZUGLIANO\"" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "ASS_1040022_EX104"         , descrizione = "MGI \"MEDICONTE\" di \"ZUGLIANO\"" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "A73_EX104"         , descrizione = "MGI \"KOS\" di \"MALO\"" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "A73_EX104"         , descrizione = "MGI \"KOS\" di \"MALO\"" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "A95_EX104"         , descrizione = "MGI \"ASCLEDUM\" di \"SCHIO\"" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "A96_EX104"         , descrizione = "MGI \"PIOVENE ROCCHETTE\" di \"PIOVENE ROCCHETTE\"" },
            new MedicinaDiGruppo() { ulss = "050507"  , codice = "A98_EX104"         , descrizione = "MGI \"AGAPE\" di \"SCHIO\"" },
            new MedicinaDiGruppo() { ulss = "050508"  , codice = "ASS_1050074_EX105"         , descrizione = "Medicina di Gruppo Integrata \"Alte Cure\"" },
            new MedicinaDiGruppo() { ulss = "050508"  , codice = "ASS_1050075_EX105"         , descrizione = "Medicina di Gruppo Integrata \"San Lorenzo - Valdagno\"" },
            new MedicinaDiGruppo() { ulss = "050508"  , codice = "ASS_1050076_EX105"         , descrizione = "Medicina di Gruppo Integrata \"Val Chiampo\"" },
            new MedicinaDiGruppo() { ulss = "050508"  , codice = "ASS_1060126_EX106"         , descrizione = "MGI \"Medici Insieme Vicenza\" di Vicenza" },
            new MedicinaDiGruppo() { ulss = "050508"  , codice = "ASS_1060127_EX106"         , descrizione = "MGI \"Gruppo Medici di Sovizzo\" di SOVIZZO" },
            new MedicinaDiGruppo() { ulss = "050508"  , codice = "ASS_1060127_EX106"         , descrizione = "MGI \"Gruppo Medici di Sovizzo\" di SOVIZZO" },
            new MedicinaDiGruppo() { ulss = "050508"  , codice = "ASS_1060130_EX106"         , descrizione = "MGI \"PUNTO DOC\" di VICENZA" },
            new MedicinaDiGruppo() { ulss = "050508"  , codice = "ASS_1060131_EX106"         , descrizione = "MGI \"MEDICINA DI GRUPPO ALTAVILLA\" di ALTAVILLA" },
            new MedicinaDiGruppo() { ulss = "050508"  , codice = "ASS_1060135_EX106"         , descrizione = "ASS_1060135_MGI \"INSIEME PER LA SALUTE\" di VICENZA (Riviera Berica) e ARCUGNANO" },
            new MedicinaDiGruppo() { ulss = "050508"  , codice = "ASS_1060135_EX106"         , descrizione = "ASS_1060135_MGI \"INSIEME PER LA SALUTE\" di VICENZA (Riviera Berica) e ARCUGNANO" },
            new MedicinaDiGruppo() { ulss = "050508"  , codice = "ASS_1060135_EX106"         , descrizione = "ASS_1060135_MGI \"INSIEME PER LA SALUTE\" di VICENZA (Riviera Berica) e ARCUGNANO" },
            new MedicinaDiGruppo() { ulss = "050509"  , codice = "ASS_1200157_EX120"         , descrizione = "COD. 172 - MGI \"PROGETTO FUTURO E SALUTE - SUD VERONA\" - CASTEL D'AZZANO" },
            new MedicinaDiGruppo() { ulss = "050509"  , codice = "ASS_1200212_EX120"         , descrizione = "COD. 190 - MGI \u00a0\"CASA DI SALUTE VERONA\" VIA DEI TIGLI 7" },
            new MedicinaDiGruppo() { ulss = "050509"  , codice = "ASS_1200245_EX120"         , descrizione = "COD. \u00a0 \u00a0199 \u00a0 MGI \"DAI DOTORI\" \u00a0COLOGNA VENETA VIA DEI TIGLI 8" },
            new MedicinaDiGruppo() { ulss = "050509"  , codice = "ASS_1210044_EX121"         , descrizione = "MGI \"NOGARA\"  di NOGARA" },
            new MedicinaDiGruppo() { ulss = "050509"  , codice = "ASS_1210045_EX121"         , descrizione = "MGI \"OSPEDALE CHIARENZI\" - ZEVIO" },
            new MedicinaDiGruppo() { ulss = "050509"  , codice = "ASS_1210053_EX121"         , descrizione = "MGI \"Ca.Vi.med\" VILLA BARTOLOMEA" },
            new MedicinaDiGruppo() { ulss = "050509"  , codice = "ASS_1210068_EX121"         , descrizione = "MGI - CEREA - AREA EXP" },
        };

    }


    /// <summary>
    /// One row of the group-practice table: a district key, a code and a description, plus a
    /// derived display string. The type has no validation, no equality override and no behaviour
    /// beyond the display getter. Two instances with the same field values therefore compare as
    /// different objects under ==, Equals and hash-based collections.
    /// </summary>
    public class MedicinaDiGruppo
    {
        /// <summary>
        /// Six-digit text key shared by all entries of one block in the static table. It is stored
        /// as a string, not a number, so leading zeros are kept and comparisons are textual.
        /// </summary>
        public string ulss { get; set; }
        /// <summary>
        /// Identifier of the group entry, compared as plain text. It is not unique within the
        /// shared table, so it cannot be relied on as a primary key without de-duplicating first.
        /// </summary>
        public string codice { get; set; }
        /// <summary>
        /// Human-readable name of the entry. It may contain embedded quotes and non-breaking
        /// spaces, which reach display unchanged.
        /// </summary>
        public string descrizione { get; set; }
        /// <summary>
        /// Computed on every read, not stored, so it always reflects the current ulss and
        /// descrizione, including changes made after the object was created. It has no setter, so
        /// assigning to it does not compile, and any binder that only sets values cannot write it.
        /// The result is ulss, one ordinary space, then descrizione. For example, ulss "050501"
        /// with descrizione "MEDICINA DI GRUPPO INTEGRATA DOLOMITI" gives "050501 MEDICINA DI
        /// GRUPPO INTEGRATA DOLOMITI". String concatenation treats a null operand as empty, so a
        /// null ulss yields the description with one leading space rather than an exception. A null
        /// descrizione yields the ulss followed by a trailing space.
        /// </summary>
        public string display { get { return this.ulss + " " + this.descrizione; } }

        /// <summary>
        /// Explicit parameterless constructor that sets nothing, so every property starts as null
        /// until assigned. The object initializers in the static table run this first and then
        /// assign the properties one by one. An instance built here without an initializer has
        /// display equal to a single space until its values are set.
        /// </summary>
        public MedicinaDiGruppo()
        {
        }
    }

}
