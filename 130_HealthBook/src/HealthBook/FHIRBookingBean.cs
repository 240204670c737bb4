/*
 * Booking record whose fields are mostly strings; only Hour and Minute are integers. It serializes
 * to XML under the same "Booking" root name that BookingBean uses, or to a JSON payload chosen by
 * mode. GetJSON maps "Prepare" to FHIRBookingHoldByGP, "Finalize" to FHIRBookingBookByGP and
 * "Delete" to FHIRBookingDelete, then serializes the chosen object. Any other mode returns an
 * empty string. Because BookingID is a string, SetID and the delete payload pass the id on as
 * text, with no parsing.
 */
using Newtonsoft.Json;
using System.IO;
using System.Xml.Serialization;
using log4net;

namespace HealthBook
{
    [XmlRoot("Booking")]
    public class FHIRBookingBean
    {
        //Bean contents are similar to the Booking Engine, but with some differences (for example values are "string" instead of "int")
        [XmlElement("BookingID")]
        public string BookingID { get; set; }
        [XmlElement("CalendarID")]
        public string CalendarID { get; set; }
        [XmlElement("Status")]
        public string Status { get; set; }
        [XmlElement("Date")]
        public string Date { get; set; }
        [XmlElement("Hour")]
        public int Hour { get; set; }
        [XmlElement("Minute")]
        public int Minute { get; set; }
        [XmlElement("Note")]
        public string Note { get; set; }
        [XmlElement("LastName")]
        public string LastName { get; set; }
        [XmlElement("FirstName")]
        public string FirstName { get; set; }
        [XmlElement("Code")]
        public string Code{ get; set; }
        [XmlElement("EMail")]
        public string EMail { get; set; }
        [XmlElement("Phone")]
        public string Phone { get; set; }
        [XmlElement("ServiceItemID")]
        public string ServiceItemID { get; set; }
        [XmlElement("Title")]
        public string Title { get; set; }
        [XmlElement("TimeStart")]
        public string TimeStart { get; set; }
        [XmlElement("TimeEnd")]
        public string TimeEnd{ get; set; }
        [XmlElement("Medic")]
        public string Medic { get; set; }
        [XmlElement("Categories")]
        public string Categories { get; set; }
        [XmlElement("Services")]
        public string Services { get; set; }
        [XmlElement("Practitioner")]
        public string Practitioner { get; set; }
        [XmlElement("Location")]
        public string Location{ get; set; }
        
        #region "Constructors"

        public FHIRBookingBean()
        {
        }


        #endregion

        #region "Methods"

        /// <summary>
        /// XmlSerializer leaves out elements for null string properties. Hour and Minute are always
        /// written, as 0 when unset.
        /// </summary>
        public string GetXML()
        {
            string strXML = "";
            XmlSerializer serializer = new XmlSerializer(typeof(FHIRBookingBean));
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
            FHIRBookingCommon objBookingCommon = null;

            // Mode matching is exact and case-sensitive; unmatched modes leave the payload null.
            if (sMode == "Prepare")
            {
                objBookingCommon = new FHIRBookingHoldByGP(this);
            }
            else if (sMode == "Finalize")
            {
                objBookingCommon = new FHIRBookingBookByGP(this);
            }
            else if (sMode == "Delete")
            {
                objBookingCommon = new FHIRBookingDelete(this);
            }

            if (objBookingCommon != null)
            {
                strJSON = objBookingCommon.GetJSON();
            }

            return strJSON;
        }
        /// <summary>
        /// Stores the id text as given; nothing checks its format or whether it is empty.
        /// </summary>
        public void SetID(string sBookingID)
        {
            BookingID = sBookingID;
        }
        #endregion

    }

    public abstract class FHIRBookingCommon
    {
        #region "Methods"

        public string GetJSON()
        {
            // Serializes the runtime subclass, so only that subclass's public properties reach the
            // JSON.
            return JsonConvert.SerializeObject(this);
        }

        #endregion
    }

    public class FHIRBookingDelete : FHIRBookingCommon
    {
        public FHIRBookingDelete(FHIRBookingBean oBookingBean)
        {
            // With a null bean, or a null BookingID, the default Json.NET settings write
            // {"id":null}.
            if (oBookingBean != null)
            {
                id = oBookingBean.BookingID;
            }
        }
        public string id { get; set; }
    }
}
