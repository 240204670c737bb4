namespace HealthBook
{
    // JSON bodies of the calendar bookings built from BookingBean / FHIRBookingBean (GetJSON "Prepare" / "Finalize")
    // and read back by MilleCalendar_Service.MakePostRequest / MakePutRequest. Key names follow BookingDelete's style.

    /// <summary>Holds a slot: calendar, day and time, service.</summary>
    public class BookingPrepare : BookingCommon
    {
        public BookingPrepare() { }

        public BookingPrepare(BookingBean b)
        {
            if (b == null) return;
            calendarId = b.CalendarID; date = b.Date; hour = b.Hour; minute = b.Minute; serviceItemId = b.ServiceItemID; title = b.Title;
        }

        public int calendarId { get; set; }
        public string date { get; set; }
        public int hour { get; set; }
        public int minute { get; set; }
        public int serviceItemId { get; set; }
        public string title { get; set; }
    }

    /// <summary>Completes the held booking with the patient's data.</summary>
    public class BookingFinalize : BookingCommon
    {
        public BookingFinalize() { }

        public BookingFinalize(BookingBean b)
        {
            if (b == null) return;
            id = b.BookingID; firstName = b.FirstName; lastName = b.LastName; code = b.Code; email = b.EMail; phone = b.Phone; note = b.Note; title = b.Title;
        }

        public int id { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string code { get; set; }
        public string email { get; set; }
        public string phone { get; set; }
        public string note { get; set; }
        public string title { get; set; }
    }

    /// <summary>Holds a slot of the doctor's (GP) FHIR calendar.</summary>
    public class FHIRBookingHoldByGP : FHIRBookingCommon
    {
        public FHIRBookingHoldByGP(FHIRBookingBean b)
        {
            if (b == null) return;
            calendarId = b.CalendarID; start = b.TimeStart; end = b.TimeEnd; serviceItemId = b.ServiceItemID; practitioner = b.Practitioner; location = b.Location;
        }

        public string calendarId { get; set; }
        public string start { get; set; }
        public string end { get; set; }
        public string serviceItemId { get; set; }
        public string practitioner { get; set; }
        public string location { get; set; }
    }

    /// <summary>Books the held FHIR slot for the patient.</summary>
    public class FHIRBookingBookByGP : FHIRBookingCommon
    {
        public FHIRBookingBookByGP(FHIRBookingBean b)
        {
            if (b == null) return;
            id = b.BookingID; status = b.Status; firstName = b.FirstName; lastName = b.LastName; code = b.Code; email = b.EMail; phone = b.Phone; note = b.Note; title = b.Title;
        }

        public string id { get; set; }
        public string status { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string code { get; set; }
        public string email { get; set; }
        public string phone { get; set; }
        public string note { get; set; }
        public string title { get; set; }
    }
}
