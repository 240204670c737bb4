using System;

namespace MilleUpdater.Services
{
    /// <summary>
    /// One alert of the update server's Atom feed, as shown in the main window.
    /// </summary>
    public class Feed
    {
        public String Id { get; set; }

        public String Title { get; set; }

        public DateTime PublishDate { get; set; }

        public String Message { get; set; }
    }
}
