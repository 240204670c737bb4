/*
 * Extends Feed with a Checked flag, false on creation, and a constructor that copies its four
 * arguments into the inherited Id, Title, PublishDate and Message.
 */
using System;
using MilleUpdater.Services;

namespace MilleUpdater
{
    public class XFeed : Feed
    {
        private bool _checked = false;

        public bool Checked
        {
            get { return _checked; }
            set { _checked = value; }
        }

        public XFeed(String id, String title, DateTime publishDate, String message)
        {
            _checked = false;
            Id = id;
            Title = title;
            PublishDate = publishDate;
            Message = message;
        }
    }
}
