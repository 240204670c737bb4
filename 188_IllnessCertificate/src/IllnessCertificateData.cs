/*
 * Holds the fields of one illness certificate record as plain get/set properties over private
 * fields. Callers fill the record and read it back, and XmlSerializer, in the other part of this
 * partial class, writes out the public properties.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.UI;
using System.Xml.Serialization;
using Utility;
using log4net;
using Eu.Teltaza.MilleCommons.Utility;

namespace IllnessCertificate
{
    public partial class IllnessCertificateData : IDisposable
    {
        /// <summary>
        /// String fields without an initializer start as null, while sub_type, sms_number and
        /// email_address below start as String.Empty, so callers reading CodiceDiagnosi, Luogo or
        /// NoteDiagnosi on a fresh instance must allow for null.
        /// </summary>
        String codicediagnosi;
        /// <summary>
        /// DateTime fields start at DateTime.MinValue until assigned, so an unset date reads as
        /// that value rather than as a missing one.
        /// </summary>
        DateTime datafine;
        DateTime datainizio;
        DateTime datarilascio;
        String luogo;
        String notediagnosi;
        TipoCertificato tipocertificato;
        TipoVisita tipovisita;
        Receipt receipt;
        Language lingua;
        TipoStampa tipostampa;
        String giornata_lavorata;
        String trauma;
        /// <summary>
        /// These four nested objects are created up front, so a new instance exposes non-null
        /// Lavoratore, Medico, Reperibilita and Residenza that callers can fill in place; their
        /// setters can still replace them with null.
        /// </summary>
        Lavoratore lavoratore = new Lavoratore();
        Medico medico = new Medico();
        Reperibilita reperibilita = new Reperibilita();
        Indirizzo_IC residenza = new Indirizzo_IC();
        Agevolazioni agevolazioni;
        private Ruolo ruolo;
        private string sub_type = String.Empty;
        private string sms_number = String.Empty;
        private string email_address = String.Empty;

        /// <summary>
        /// Setters store the value as given, and nothing here checks that DataInizio, DataFine and
        /// DataRilascio are consistent with one another.
        /// </summary>
        public String CodiceDiagnosi { get { return codicediagnosi; }
                                       set { codicediagnosi = value; }
        }

        public DateTime DataFine { get { return datafine; }
                                   set { datafine = value; }
        }

        public DateTime DataInizio { get { return datainizio; }
                                     set { datainizio = value; }
        }

        public DateTime DataRilascio { get { return datarilascio; }
                                       set { datarilascio = value; }
        }

        public Lavoratore Lavoratore { get { return lavoratore; }
                                       set { lavoratore = value; }
        }

        public String Luogo { get { return luogo; }
                              set { luogo = value; }
        }

        public Medico Medico { get { return medico; }
                               set { medico = value; }
        }

        public String NoteDiagnosi { get { return notediagnosi; }
                                     set { notediagnosi = value; }
        }

        public Reperibilita Reperibilita { get { return reperibilita; }
                                           set { reperibilita = value; }
        }

        public Indirizzo_IC Residenza { get { return residenza; }
                                        set { residenza = value; }
        }

        public TipoCertificato TipoCertificato { get { return tipocertificato; }
                                                 set { tipocertificato = value; }
        }

        public TipoVisita TipoVisita { get { return tipovisita; }
                                       set { tipovisita = value; }
        }

        public Receipt Receipt { get { return receipt; }
                                 set { receipt = value; }
        }

        public Language Lingua { get { return lingua; }
                                 set { lingua = value; }
        }

        public TipoStampa TipoStampa { get { return tipostampa; }
                                       set { tipostampa = value; }
        }

        public Agevolazioni Agevolazioni {  get { return agevolazioni;}
                                            set { agevolazioni = value; } 
        }

        public Ruolo Ruolo
        {
            get
            {
                return ruolo;
            }

            set
            {
                ruolo = value;
            }
        }

        public string Sub_Type
        {
            get
            {
                return sub_type;
            }

            set
            {
                sub_type = value;
            }
        }

        public string SmsNumber
        {
            get
            {
                return sms_number;
            }

            set
            {
                sms_number = value;
            }
        }

        public string MailAddress
        {
            get
            {
                return email_address;
            }

            // Unlike every other setter in this class, this one stores the result of
            // MilleUtils.RemoveXmlInvalidChar instead of the raw value, so reading MailAddress
            // back may not return exactly what was assigned.
            set
            {
                email_address = MilleUtils.RemoveXmlInvalidChar(value);
            }
        }

        /// <summary>
        /// GiornataLavorata and Trauma are kept as free strings and start as null.
        /// </summary>
        public String GiornataLavorata { get { return giornata_lavorata; }
                                       set { giornata_lavorata = value;}
        }

        public String Trauma
        {
            get { return trauma; }
            set { trauma = value; }
        }
    }
}
