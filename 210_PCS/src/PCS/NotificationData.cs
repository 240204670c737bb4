/*
 * Carries one notification as four independent strings (an identifier, a type, a channel and a
 * payload), and no property checks the value it is given.
 */
namespace PCS
{
    public class NotificationData
    {
        /// <summary>
        /// Each field is null until its property is assigned.
        /// </summary>
        private string id;
        private string notificationType;
        private string channel;
        private string data;

        public string Id
        { 
            set { id = value; }
            get { return id; }
        }
        public string NotificationType
        {
            set { notificationType = value; }
            get { return notificationType; }
        }
        public string Channel
        {
            set { channel = value; }
            get { return channel; }
        }

        public string Data
        {
            set { data = value; }
            get { return data; }
        }
    }

}
