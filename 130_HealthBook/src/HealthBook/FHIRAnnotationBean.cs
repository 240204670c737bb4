/*
 * Holds a calendar annotation keyed by a string calendar id and builds an operation-specific JSON
 * payload from it. GetJSON picks an FHIRAnnotationCommon subclass for insert, delete or update.
 * The subclass copies the fields it needs from the bean, and the base class serializes it with
 * Json.NET. The JSON key names come straight from each subclass's property names, and they differ
 * between operations.
 */
using Newtonsoft.Json;
using log4net;

namespace HealthBook
{
    public class FHIRAnnotationBean
    {
        public string CalendarID { get; set; }
        public int ID { get; set; }
        public string Date { get; set; }
        public string FHIRAnnotation { get; set; }
        public enum FHIRAnnotationOperation
        {
            Insert,
            Update,
            Delete
        };

        #region "Constructors"

        public FHIRAnnotationBean()
        {
        }

        public FHIRAnnotationBean(string sCalendarID, string sID, string sDate, string sFHIRAnnotation)
        {
            int nID;
            // Only ID is parsed, and bad text gives 0. CalendarID is stored exactly as passed,
            // including null, and goes unchanged into the insert payload.
            int.TryParse(sID, out nID);

            CalendarID = sCalendarID;
            ID = nID;
            Date = sDate;
            FHIRAnnotation = sFHIRAnnotation;
        }
        #endregion

        /// <summary>
        /// An Operation outside the three enum members creates no payload, and the method returns
        /// an empty string.
        /// </summary>
        public string GetJSON(FHIRAnnotationOperation Operation)
        {
            string strJSON = "";
            FHIRAnnotationCommon objFHIRAnnotationCommon = null;

            if (Operation == FHIRAnnotationOperation.Insert)
            {
                objFHIRAnnotationCommon = new FHIRAnnotationInsert(this);
            }
            else if (Operation == FHIRAnnotationOperation.Delete)
            {
                objFHIRAnnotationCommon = new FHIRAnnotationDelete(this);
            }
            else if (Operation == FHIRAnnotationOperation.Update)
            {
                objFHIRAnnotationCommon = new FHIRAnnotationUpdate(this);
            }

            if (objFHIRAnnotationCommon != null)
            {
                strJSON = objFHIRAnnotationCommon.GetJSON();
            }

            return strJSON;
        }
    }

    public abstract class FHIRAnnotationCommon
    {
        /// <summary>
        /// The bean is ignored here; the subclasses read it themselves.
        /// </summary>
        public FHIRAnnotationCommon(FHIRAnnotationBean oFHIRAnnotationBean)
        {
        }

        #region "Methods"

        public string GetJSON()
        {
            // The runtime subclass is serialized. With default Json.NET settings, null strings
            // appear as null values rather than being left out.
            return JsonConvert.SerializeObject(this);
        }

        #endregion
    }

    public class FHIRAnnotationInsert : FHIRAnnotationCommon
    {
        public FHIRAnnotationInsert(FHIRAnnotationBean oFHIRAnnotationBean) : base(oFHIRAnnotationBean) 
        {
            // With a null bean, calendarId, date and note all stay null.
            if (oFHIRAnnotationBean != null)
            {
                calendarId = oFHIRAnnotationBean.CalendarID;
                date = oFHIRAnnotationBean.Date;
                note = oFHIRAnnotationBean.FHIRAnnotation;
            }
        }

        public string calendarId { get; set; }
        public string date { get; set; }
        public string note { get; set; }
    }
    public class FHIRAnnotationDelete : FHIRAnnotationCommon
    {
        public FHIRAnnotationDelete(FHIRAnnotationBean oFHIRAnnotationBean) : base(oFHIRAnnotationBean) 
        {
            if (oFHIRAnnotationBean != null)
            {
                id = oFHIRAnnotationBean.ID;
            }
        }
        public int id { get; set; }
    }

    /// <summary>
    /// Update writes the id under the key "NoteId", capitalized, while Delete writes it under "id".
    /// An update with ID 7 gives {"NoteId":7,"note":...}.
    /// </summary>
    public class FHIRAnnotationUpdate : FHIRAnnotationCommon
    {
        public FHIRAnnotationUpdate(FHIRAnnotationBean oFHIRAnnotationBean) : base(oFHIRAnnotationBean) 
        {
            if (oFHIRAnnotationBean != null)
            {
                NoteId = oFHIRAnnotationBean.ID;
                note = oFHIRAnnotationBean.FHIRAnnotation;
            }
        }
        public int NoteId { get; set; }
        public string note { get; set; }
    }

}
