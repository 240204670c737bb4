/*
 * Models one patient consent: its type code is fixed at construction from the enum, and the
 * granted flag and date can be changed freely.
 */
using System;

namespace FSEINI.Entities 
{
    public enum ConsentTypeEnum { Feeding, Reading, Historical }

    public class Consent
    {
        public Consent(ConsentTypeEnum consentType)
        {
            // Feeding maps to "C1", Reading to "C2" and Historical to "C3". An integer cast
            // outside these three hits the default branch, leaving Type as an empty string.
            switch (consentType)
            {
                case ConsentTypeEnum.Feeding:
                    _consentType = ConsentType.FEEDING;
                    break;
                case ConsentTypeEnum.Reading:
                    _consentType = ConsentType.READING;
                    break;
                case ConsentTypeEnum.Historical:
                    _consentType = ConsentType.HISTORICAL;
                    break;
                default:
                    break;
            }
        }

        private readonly string _consentType = String.Empty;

        public string Type
        {
            get { return _consentType; }
        }

        public Boolean Value { get; set; }
        public DateTime Date { get; set; }
    }

    /// <summary>
    /// The fields are not readonly, so reassigning one affects only Consents created afterwards;
    /// existing instances keep their copied string.
    /// </summary>
    public static class ConsentType 
    {
        public static string FEEDING = "C1";
        public static string READING = "C2";
        public static string HISTORICAL = "C3";
    }

}
