/*
 * Holds one vaccination administration record as plain settable properties with no logic of its
 * own. A DatiVaccinaliExport carries a list of these records, and each record can carry its own
 * list of Vaccinazioni entries.
 */
using System;
using System.Collections.Generic;

namespace Lanvedor.AVACS
{
    public class DatiVaccinali
    {
        public string CodiceAssociazione { get; set; }
        public string DescrizioneAssociazione { get; set; }
        public string CodiceAVNAssociazione { get; set; }
        /// <summary>
        /// Nullable, so a missing dose number stays null instead of reading as 0;
        /// NumeroDoseVaccinazione in Vaccinazioni is a plain int and has no such case.
        /// </summary>
        public Nullable<int> NumeroDoseAssociazione { get; set; }
        /// <summary>
        /// Not nullable: if never assigned, it holds DateTime.MinValue rather than null, and the
        /// same holds for DataOraRegistrazione.
        /// </summary>
        public DateTime DataEffettuazione { get; set; }
        public string CodiceUsl { get; set; }
        public string CodiceCentroVaccinale { get; set; }
        public string DescrizioneCentroVaccinale { get; set; }
        public string MnemonicoUnitaErogatrice { get; set; }
        public string DescrizioneUnitaErogatrice { get; set; }
        public DateTime DataOraRegistrazione { get; set; }
        public string CodiceLotto { get; set; }
        public string CodiceNomeCommerciale { get; set; }
        public string DescrizioneNomeCommerciale { get; set; }
        public string CodiceAic { get; set; }
        public string CodiceSitoInoculazione { get; set; }
        public string DescrizioneSitoInoculazione { get; set; }
        public string CodiceAVNSitoInoculazione { get; set; }
        public string CodiceViaSomministrazione { get; set; }
        public string DescrizioneViaSomministrazione { get; set; }
        public string CodiceAVNViaSomministrazione { get; set; }
        public string CodiceComuneEffettuazione { get; set; }
        public string DescrizioneComuneEffettuazione { get; set; }
        public string CodiceISTATComuneEffettuazione { get; set; }
        public string CodiceFiscaleVaccinatore { get; set; }
        public string NominativoVaccinatore { get; set; }
        public string CodiceStruttura { get; set; }
        public string LuogoSomministrazione { get; set; }
        public bool ADomicilio { get; set; }
        public bool Gravidanza { get; set; }
        public string InfezionePregressaCovid { get; set; }
        /// <summary>
        /// Nullable, so it can stay null when no date applies.
        /// </summary>
        public Nullable<DateTime> DataPrimoTamponePositivoCovid { get; set; }
        public bool Scaduta { get; set; }
        public bool Presunta { get; set; }
        public string IdAssociazione { get; set; }
        public bool Visibilita { get; set; }
        /// <summary>
        /// Not initialised here, so it is null until a caller assigns a list; check it before
        /// iterating.
        /// </summary>
        public List<Vaccinazioni> Vaccinazioni { get; set; }


    }
}
