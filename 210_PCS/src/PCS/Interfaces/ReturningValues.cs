/*
 * Plain holder of the values an operation hands back: IUP and NRE codes, DataRicetta, exemption
 * and priority codes, QuesitoDiagnostico, a Base64 string and an exclusion flag with its reason.
 * Each property only stores and returns its field, without validation or conversion.
 */
namespace PCS.Interfaces
{
    public class ReturningValues
    {
        private string _codIup;
        public  string IupCode
        {
            get  {return _codIup;}
            set{_codIup = value;}
        }
        private string _codNre;
        public  string NreCode
        {
            get  {return _codNre;}
            set{_codNre = value;}
        }
        private string _dataRicetta;
        public  string DataRicetta
        {
            get  {return _dataRicetta;}
            set{_dataRicetta = value;}
        }
        private string _codEsenzione;
        public  string CodEsenzione
        {
            get  {return _codEsenzione;}
            set{_codEsenzione = value;}
        }
        private string _codPriorità;
        public  string CodPriorità
        {
            get  {return _codPriorità;}
            set{_codPriorità = value;}
        }
        private string _quesitoDiagnostico;
        public  string QuesitoDiagnostico
        {
            get  {return _quesitoDiagnostico;}
            set{_quesitoDiagnostico = value;}
        }
        /// <summary>
        /// Holds the text as given; nothing here encodes or decodes it.
        /// </summary>
        private string _base64Promemoria;
        public  string Base64Promemoria
        {
            get  {return _base64Promemoria;}
            set{_base64Promemoria = value;}
        }
        /// <summary>
        /// Defaults to false, so an instance reports not excluded until set; MotivoEsclusione is
        /// independent and may stay null.
        /// </summary>
        private bool _escluso;
        public  bool Escluso
        {
            get  {return _escluso;}
            set{_escluso = value;}
        }
        private string _motivoEsclusione;
        public  string MotivoEsclusione
        {
            get  {return _motivoEsclusione;}
            set{_motivoEsclusione = value;}
        }
    }
}
