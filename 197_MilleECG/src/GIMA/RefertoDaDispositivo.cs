/*
 * Device report shape: base64 content with length, type, file name and extension, patient birth
 * date and gender as strings, the device serial and transaction id, and Metadata kept as raw text.
 * It relies on default name matching.
 */
namespace MilleECG.GIMA
{
    public class RefertoDaDispositivo
    {
        public string File_Id { get; set; }
        public string Birth_Date { get; set; }
        public int Content_Length { get; set; }
        public string Content_Type { get; set; }
        public string Content_Base64 { get; set; }
        public long Create_Time { get; set; }
        public string Extension { get; set; }
        public string Filename { get; set; }
        public string Gender { get; set; }
        public string Metadata { get; set; }
        public string Patient_Id { get; set; }
        public int Ttl { get; set; }
        public string Report_Status { get; set; }
        public string Serial_Number { get; set; }
        public string Transaction_Id { get; set; }
        public string Measure_Type { get; set; }

        public RefertoDaDispositivo() { }
    }
}
