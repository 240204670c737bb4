/*
 * Plain data holder for one bundle: a period, an activity list, a subject and four string fields.
 * Each is a property over a private field with no checks, so every value, lists included, stays
 * null until it is assigned.
 */
using System.Collections.Generic;

namespace PCS.JSON
{
    public class Bundle
    {
        private Period _period;
        /// <summary>
        /// Never created here, so callers must assign a list or check for null before adding
        /// activities.
        /// </summary>
        private List<Activity> _activity;
        private Subject _subject;
        private string _id;
        private string _intent;
        private string _resourceType;
        private string _status;

        public Period period
        {
            get => _period;
            set => _period = value;
        }

        public List<Activity> activity
        {
            get => _activity;
            set => _activity = value;
        }

        public Subject subject
        {
            get => _subject;
            set => _subject = value;
        }

        public string id
        {
            get => _id;
            set => _id = value;
        }

        public string intent
        {
            get => _intent;
            set => _intent = value;
        }

        public string resourceType
        {
            get => _resourceType;
            set => _resourceType = value;
        }

        public string status
        {
            get => _status;
            set => _status = value;
        }
    }
}
