/*
 * Holds one contact entry as a raw value string tagged with a kind and a use.
 */
using System;

namespace CommonUtils.Models
{
    public enum ContactPointType {
        EMAIL,
        TELEPHONE,
        UNKNOWN
    }

    public enum ContactPointUse {
        OFFICIAL,
        WORK,
        HOME,
        UNKNOWN
    }
    public class ContactPoint
    {
        public string Value { get; set; }
        /// <summary>
        /// A new ContactPoint gets EMAIL and OFFICIAL, not UNKNOWN, since enum fields default to
        /// zero.
        /// </summary>
        public ContactPointType Type { get; set; }
        public ContactPointUse Use { get; set; }

    }
}
