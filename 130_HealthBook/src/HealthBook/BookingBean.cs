/*
 * Booking record that can be written as XML, with a "Booking" root and element names fixed by the
 * XmlElement attributes, or as a JSON payload chosen by mode. GetJSON maps the strings "Prepare",
 * "Finalize" and "Delete" to BookingCommon subclasses and serializes the chosen one; any other
 * mode gives an empty string. SetID overwrites BookingID in place.
 */
using Newtonsoft.Json;
using System.IO;
using System.Xml.Serialization;
using log4net;

namespace HealthBook
{
    [XmlRoot("Booking")]
    public class BookingBean
    {
        //Bean contents are similar to the Booking Engine, but: without some fields (like "Prestazione")
        [XmlElement("CalendarID")]
        public int CalendarID { get; set; }
        [XmlElement("Date")]
        public string Date { get; set; }
        [XmlElement("Hour")]
        public int Hour { get; set; }
        [XmlElement("Minute")]
        public int Minute { get; set; }
        [XmlElement("BookingID")]
        public int BookingID { get; set; }
        [XmlElement("FirstName")]
        public string FirstName { get; set; }
        [XmlElement("LastName")]
        public string LastName { get; set; }
        [XmlElement("Code")]
        public string Code{ get; set; }
        [XmlElement("EMail")]
        public string EMail { get; set; }
        [XmlElement("Note")]
        public string Note { get; set; }
        [XmlElement("Phone")]
        public string Phone { get; set; }
        [XmlElement("ServiceItemID")]
        public int ServiceItemID { get; set; }
        [XmlElement("Title")]
        public string Title{ get; set; }

        #region "Constructors"

        public BookingBean()
        {
        }


        #endregion

        #region "Methods"

        /// <summary>
        /// Each call builds a new XmlSerializer and writes into a StringWriter. Because
        /// StringWriter reports UTF-16, the XML declaration says encoding="utf-16".
        /// </summary>
        public string GetXML()
        {
            string strXML = "";
            XmlSerializer serializer = new XmlSerializer(typeof(BookingBean));
            using (TextWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, this);
                strXML = writer.ToString();
            }
            return strXML;
        }

        public string GetJSON(string sMode)
        {
            string strJSON = "";
            BookingCommon objBookingCommon = null;

            // The comparison is ordinal and case-sensitive, so "prepare" or " Prepare" gets no
            // match and returns "".
            if (sMode == "Prepare")
            {
                objBookingCommon = new BookingPrepare(this);
            }
            else if (sMode == "Finalize")
            {
                objBookingCommon = new BookingFinalize(this);
            }
            else if (sMode == "Delete")
            {
                objBookingCommon = new BookingDelete(this);
            }

            if (objBookingCommon != null)
            {
                strJSON = objBookingCommon.GetJSON();
            }

            return strJSON;
        }
        public void SetID(int nBookingID)
        {
            BookingID = nBookingID;
        }
        #endregion

    }

    public abstract class BookingCommon
    {
        #region "Methods"

        /// <summary>
        /// Json.NET serializes the runtime type, so a BookingDelete with BookingID 42 gives
        /// {"id":42}.
        /// </summary>
        public string GetJSON()
        {
            return JsonConvert.SerializeObject(this);
        }

        #endregion
    }

    public class BookingDelete : BookingCommon
    {
        public BookingDelete(BookingBean oBookingBean)
        {
            // A null bean leaves id at 0, which still serializes as {"id":0}.
            if (oBookingBean != null)
            {
                id = oBookingBean.BookingID;
            }
        }
        public int id { get; set; }
    }
}
