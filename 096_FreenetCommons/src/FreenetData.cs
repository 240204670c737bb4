/*
 * Carries five string values, Appid, Applicant, Owner, Data and Organizationid, read and written
 * unchanged, so any structure in their contents is handled by the code that uses them.
 */
namespace Freenet.Commons
{
    using System;

    public class FreenetData
    {
        private String appid;
        private String applicant;
        private String owner;
        /// <summary>
        /// Data is a single string with no parsing or length check here, so any serialized content
        /// stays opaque to this class.
        /// </summary>
        private String data;
        /// <summary>
        /// All five fields start null and no setter rejects null or empty values.
        /// </summary>
        private String organizationid;

        public String Appid
        {
            get
            {
                return this.appid;
            }

            set
            {
                this.appid = value;
            }
        }

        public String Applicant
        {
            get
            {
                return this.applicant;
            }

            set
            {
                this.applicant = value;
            }
        }

        public String Owner
        {
            get
            {
                return this.owner;
            }

            set
            {
                this.owner = value;
            }
        }

        public String Data
        {
            get
            {
                return this.data;
            }

            set
            {
                this.data = value;
            }
        }

        public String Organizationid
        {
            get
            {
                return this.organizationid;
            }

            set
            {
                this.organizationid = value;
            }
        }
    }
}
