/*
 * Holds negative integer codes for export and import errors and the lowercase string keys used for
 * patient fields.
 */
namespace ExportPatient
{
    public class Constants
    {
        public Constants() { }

        /// <summary>
        /// Every error code is negative, so callers can tell an error code apart from a zero or
        /// positive success value.
        /// </summary>
        internal const int EXPORT_ERR_GENERIC = -1;
        internal const int EXPORT_ERR_PATIENT_UNKNOWN = -2;
        internal const int EXPORT_ERR_FILENAME_NOT_FOUND = -3;
        internal const int EXPORT_ERR_FILENAME_FORMAT = -4;
        internal const int EXPORT_DUPLICATED_FILENAME = -9;

        internal const int IMPORT_ERR_GENERIC = -5;        
        internal const int IMPORT_ERR_FORMAT_FILE = -6;
        internal const int IMPORT_ERR_PARSING_HEADER = -7;
        internal const int IMPORT_ERR_HEADER_NOTFOUND = -8;
        internal const int IMPORT_ERR_DBFILE_NOTFOUND = -9;
        internal const int IMPORT_ERR_WRITING_PATIENT = -10;
        internal const int EXPORT_ERR_PATIENT_NOTFOUND = -11;
        internal const int IMPORT_ERR_USER_NOTFOUND = -12;

        internal const int IMPORT_ERR_NOT_TITOLARE = -13;

        /// <summary>
        /// Lowercase keys named after the patient fields cod, name, surname, cf and birthdate.
        /// </summary>
        internal const string COD = "cod";
        internal const string NAME = "name";
        internal const string SURNAME = "surname";
        internal const string CF = "cf";
        internal const string BIRTHDATE = "birthdate";
    }
}
