/*
 * Maps a document type and a county code to three coded descriptors (type, class and practice
 * setting) that label a clinical document. DocumentTypeInfo.GetInstance lower-cases the type and
 * picks a class by county code: "150" and "190" get INIDocumentTypeInfo, "020" gets
 * BRINORIADocumentTypeInfo, and any other code gets a plain DocumentTypeInfo whose three codes
 * stay null. Each subclass fills its codes in its constructor. It uses the health-balance set when
 * the type equals "hb" and the summary set for anything else.
 */
namespace FSEINI.Utils
{
    public class DocumentTypeInfo
    {
        public const string DIGITAL_PATIENT_SUMMARY = "pss";
        public const string HEALTH_BALANCE = "hb";

        public Code TypeCode { get; set; }
        public Code ClassCode { get; set; }
        public Code PracticeSettingCode { get; set; }

        public static DocumentTypeInfo GetInstance(string documentType, string countyCode)
        {
            // A null or empty type skips lower-casing and reaches the constructors unchanged,
            // where it fails the "hb" test and gets the summary codes.
            if (!string.IsNullOrEmpty(documentType))
            {
                documentType = documentType.ToLower();
            }
            // The match is on the exact string, so a code such as "20" does not reach the "020"
            // case. Example: ("HB", "190") becomes "hb" and yields INIDocumentTypeInfo with class
            // code CNT.
            switch (countyCode)
            {
                case "150":
                case "190":
                    return new INIDocumentTypeInfo(documentType);
                case "020":
                    return new BRINORIADocumentTypeInfo(documentType);
                default:
                    return new DocumentTypeInfo();
            }
        }

        /// <summary>
        /// Wraps the class code in pipes: "HB" or "hb" gives "|CNT|", and every other type, "pss"
        /// included, gives "|SUM|". These values match the class codes of INIDocumentTypeInfo, not
        /// those of BRINORIADocumentTypeInfo.
        /// </summary>
        public static string DocumentTypeFilter(string documentType)
        {
            documentType = documentType.ToLower();
            if (documentType == HEALTH_BALANCE)
            {
                return "|CNT|";
            }
            return "|SUM|";
        }
    }

    public class INIDocumentTypeInfo : DocumentTypeInfo
    {
        public INIDocumentTypeInfo(string documentType)
        {
            Code typeCode, classCode, practiceSettingCode;
            // The comparison is case-sensitive and relies on GetInstance having lower-cased the
            // type, so constructing this class directly with "HB" yields the summary codes.
            if (documentType == HEALTH_BALANCE)
            {
                typeCode = new Code
                {
                    Value = "68814-3",
                    DisplayName = "Bilanci di salute pediatrici",
                    CodingScheme = "2.16.840.1.113883.6.1"
                };

                classCode = new Code
                {
                    Value = "CNT",
                    DisplayName = "Documento di controllo",
                    CodingScheme = "2.16.840.1.113883.2.9.3.3.6.1.5"
                };

                practiceSettingCode = new Code
                {
                    Value = "AD_PSC039",
                    DisplayName = "Pediatria",
                    CodingScheme = "2.16.840.1.113883.2.9.3.3.6.1.2"
                };
            }
            else
            {
                typeCode = new Code
                {
                    Value = "60591-5",
                    DisplayName = "Profilo Sanitario Sintetico",
                    CodingScheme = "2.16.840.1.113883.6.1"
                };

                classCode = new Code
                {
                    Value = "SUM",
                    DisplayName = "Sommario",
                    CodingScheme = "2.16.840.1.113883.2.9.3.3.6.1.5"
                };

                practiceSettingCode = new Code
                {
                    Value = "AD_PSC130",
                    DisplayName = "Medicina di Base",
                    CodingScheme = "2.16.840.1.113883.2.9.3.3.6.1.2"
                };
            }

            // All three properties are assigned after the branch, so every instance of a subclass
            // has all three codes set.
            TypeCode = typeCode;
            ClassCode = classCode;
            PracticeSettingCode = practiceSettingCode;
        }
    }

    public class BRINORIADocumentTypeInfo : DocumentTypeInfo
    {
        public BRINORIADocumentTypeInfo(string documentType)
        {
            Code typeCode, classCode, practiceSettingCode;
            // In this variant the class code and the practice-setting code are the same in both
            // branches, and only TypeCode depends on the document type.
            if (documentType == HEALTH_BALANCE)
            {
                typeCode = new Code
                {
                    Value = "68814-3",
                    DisplayName = "Bilanci di salute pediatrici",
                    CodingScheme = "2.16.840.1.113883.6.1"
                };

                classCode = new Code
                {
                    Value = "x1v1_cc_0501",
                    DisplayName = "Documento di sintesi",
                    CodingScheme = "X1V1 classCodes v1"
                };

                practiceSettingCode = new Code
                {
                    Value = "x1v1_psc_hMAP",
                    DisplayName = "Medico di assistenza primaria",
                    CodingScheme = "X1V1 practiceSettingCodes v1"
                };
            }
            else
            {
                typeCode = new Code
                {
                    Value = "60591-5",
                    DisplayName = "Profilo Sanitario Sintetico",
                    CodingScheme = "2.16.840.1.113883.6.1"
                };

                classCode = new Code
                {
                    Value = "x1v1_cc_0501",
                    DisplayName = "Documento di sintesi",
                    CodingScheme = "X1V1 classCodes v1"
                };

                practiceSettingCode = new Code
                {
                    Value = "x1v1_psc_hMAP",
                    DisplayName = "Medico di assistenza primaria",
                    CodingScheme = "X1V1 practiceSettingCodes v1"
                };
            }

            TypeCode = typeCode;
            ClassCode = classCode;
            PracticeSettingCode = practiceSettingCode;
        }
    }

    /// <summary>
    /// Plain holder for one coded value: the code, its readable label and the identifier of the
    /// scheme it belongs to. Nothing is validated.
    /// </summary>
    public class Code
    {
        public string Value { get; set; }
        public string DisplayName { get; set; }
        public string CodingScheme { get; set; }
    }
}
