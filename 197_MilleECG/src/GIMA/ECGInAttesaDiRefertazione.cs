/*
 * Data holder of string fields only, covering status, file, patient, device row and transaction
 * ids, plus raw metadata text, with no logic of its own.
 */
namespace MilleECG.GIMA
{
    public class ECGInAttesaDiRefertazione
    {
        public string Status { get; set; }
        public string File_Id { get; set; }
        public string Centrale_di_Refertazione { get; set; }
        public string RowId_Ecg_da_Dispositivo { get; set; }
        public string MetaData { get; set; }
        public string Gima_Patient_Id { get; set; }
        public string Transaction_Id { get; set; }
    }
}
