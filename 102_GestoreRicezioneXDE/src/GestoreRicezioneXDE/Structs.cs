/*
 * A mutable value type holding one document's text fields, a long file size and the b_id_mess
 * property.
 */
using GestoreRicezioneXDE;

namespace GestoreRicezioneXDE
{
   
    public struct Structs
    {
        public string paziente;
        public string id_documento;
        public string descrizione;
        public string d_obbligatorio;
        public long dimensioni_file;
        public string c_cod_mittente;
        public string b_id_mess { get; set; }
        
    }


}
