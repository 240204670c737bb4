/*
 * Holds one calendar annotation and turns it into a JSON payload whose shape depends on the
 * requested operation. GetJSON picks an AnnotationCommon subclass for insert, delete or update.
 * That subclass copies only the bean fields its operation needs, and the base class serializes it
 * with Json.NET. The string constructor parses both ids with int.TryParse, so bad text becomes 0
 * instead of throwing.
 */
using Newtonsoft.Json;
using log4net;

namespace HealthBook
{
    public class AnnotationBean
    {
        public int CalendarID { get; set; }
        public int ID { get; set; }
        public string Date { get; set; }
        public string Annotation { get; set; }
        public enum AnnotationOperation
        {
            Insert,
            Update,
            Delete
        };

        #region "Constructors"

        public AnnotationBean()
        {
        }

        public AnnotationBean(string sCalendarID, string sID, string sDate, string sAnnotation)
        {
            int nID;
            // int.TryParse leaves the value at 0 when the text is null, empty or not a number, so
            // "abc" gives an ID of 0.
            int.TryParse(sID, out nID);
            int nCalendarID;
            int.TryParse(sCalendarID, out nCalendarID);

            CalendarID = nCalendarID;
            ID = nID;
            Date = sDate;
            Annotation = sAnnotation;
        }
        #endregion

        /// <summary>
        /// Any Operation value outside the three enum members, such as a cast integer, leaves the
        /// payload null, and the method returns an empty string.
        /// </summary>
        public string GetJSON(AnnotationOperation Operation)
        {
            string strJSON = "";
            AnnotationCommon objAnnotationCommon = null;

            if (Operation == AnnotationOperation.Insert)
            {
                objAnnotationCommon = new AnnotationInsert(this);
            }
            else if (Operation == AnnotationOperation.Delete)
            {
                objAnnotationCommon = new AnnotationDelete(this);
            }
            else if (Operation == AnnotationOperation.Update)
            {
                objAnnotationCommon = new AnnotationUpdate(this);
            }

            if (objAnnotationCommon != null)
            {
                strJSON = objAnnotationCommon.GetJSON();
            }

            return strJSON;
        }
    }

    public abstract class AnnotationCommon
    {
        /// <summary>
        /// The bean is not used here; each subclass copies its own fields.
        /// </summary>
        public AnnotationCommon(AnnotationBean oAnnotationBean)
        {
        }

        #region "Methods"

        public string GetJSON()
        {
            // Json.NET serializes the runtime subclass, so its lowercase property names become the
            // JSON keys. An insert gives {"calendarId":..,"date":..,"note":..}.
            return JsonConvert.SerializeObject(this);
        }

        #endregion
    }

    public class AnnotationInsert : AnnotationCommon
    {
        public AnnotationInsert(AnnotationBean oAnnotationBean) : base(oAnnotationBean) 
        {
            // A null bean keeps the defaults: calendarId 0, and date and note null.
            if (oAnnotationBean != null)
            {
                calendarId = oAnnotationBean.CalendarID;
                date = oAnnotationBean.Date;
                note = oAnnotationBean.Annotation;
            }
        }

        public int calendarId { get; set; }
        public string date { get; set; }
        public string note { get; set; }
    }
    public class AnnotationDelete : AnnotationCommon
    {
        public AnnotationDelete(AnnotationBean oAnnotationBean) : base(oAnnotationBean) 
        {
            if (oAnnotationBean != null)
            {
                id = oAnnotationBean.ID;
            }
        }
        public int id { get; set; }
    }

    /// <summary>
    /// The update payload sends only id and the new note text, so the date and calendar cannot be
    /// changed through it.
    /// </summary>
    public class AnnotationUpdate : AnnotationCommon
    {
        public AnnotationUpdate(AnnotationBean oAnnotationBean) : base(oAnnotationBean) 
        {
            if (oAnnotationBean != null)
            {
                id = oAnnotationBean.ID;
                note = oAnnotationBean.Annotation;
            }
        }
        public int id { get; set; }
        public string note { get; set; }
    }

}
