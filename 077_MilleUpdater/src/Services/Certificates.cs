/*
 * Groups a list of certificate entries with the date the list was updated.
 */
using MilleMessage.Content;
using System.Collections.Generic;

namespace MilleUpdater.Services
{
    public class Certificates
    {
        public string dateUpdated { get; set; }

        public List<Certificate> files { get; set; }
    }

}
