/*
 * Base record for people, inherited by Patient, Practitioner and Author: name, identity, birth
 * data, addresses, contacts and extra key/value data.
 */
using System;
using System.Collections.Generic;

namespace RemoteServicesCommons.Models
{
    //Classes
    public class Person
    {
        public string Name { get; set; }

        public string Surname { get; set; }

        public string Gender { get; set; }

        public string FiscalCode { get; set; }

        public List<Address> Addresses { get; set; }

        public List<ContactPoint> ContactPoints { get; set; }

        /// <summary>
        /// Both dates are nullable, so null means no date was given.
        /// </summary>
        public DateTime? DeceaseDate { get; set; }

        public DateTime? BirthDate { get; set; }

        public string BirthCity { get; set; }
        public string BirthCityCode { get; set; }
        public string BirthCounty { get; set; }
        public string BirthDistrict { get; set; }

        public List<ExtraInfo> ExtraInfo { get; set; }

        public string Email { get; set; }

        public string MobileNumber { get; set; }

        public string PhoneNumber { get; set; }

        /// <summary>
        /// Creates empty ExtraInfo, Addresses and ContactPoints lists, so derived types and callers
        /// can add items at once; every other reference starts null.
        /// </summary>
        public Person()
        {
            this.ExtraInfo = new List<ExtraInfo>();
            Addresses = new List<Address>();
            ContactPoints = new List<ContactPoint>();
        }
    }
}
