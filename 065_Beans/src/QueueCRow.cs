/*
 * One row of an outgoing queue, with string fields for payload, recipient, status and protocol
 * plus three timestamps. Its values can also be read and written by property name.
 */
using System;

namespace Beans
{
    public class QueueCRow
    {
        public string Q_data { get; set; }
        public string Q_response { get; set; }
        public string Q_mail_address { get; set; }
        public string P_mobile_number { get; set; }
        public string Q_status { get; set; }
        public string Id { get; set; }
        public string Q_cerificate_name { get; set; }
        public string Q_blob { get; set; }
        public string Q_protocol { get; set; }
        public string Q_type { get; set; }
        public string Q_subtype { get; set; }
        public string Q_userid { get; set; }
        public string Q_prescriptionid { get; set; }
        public string Q_project_name { get; set; }
        public string Q_data_send { get; set; }
        public DateTime Date_ins { get; set; }
        public DateTime Date_send { get; set; }
        public DateTime Date_upd { get; set; }		


        public QueueCRow()
        {
        }

        public void SetPropertyValue(string propertyName, Object propertyValue)
        {
            // Looks the property up by its exact, case-sensitive name. An unknown name, or a value
            // of the wrong type, raises an exception that is swallowed, so the call leaves the row
            // unchanged.
            try
            {
                Type tipo = this.GetType();
                System.Reflection.PropertyInfo pi = tipo.GetProperty(propertyName);
                pi.SetValue(this, propertyValue, null);
            }
            catch { ;}
        }

        public Object GetPropertyValue(string propertyName)
        {
            Object objRetVal = null;
            // On any failure, including an unknown name, the method returns null, which is the
            // same result as a property whose value is null.
            try
            {
                Type tipo = this.GetType();
                System.Reflection.PropertyInfo pi = tipo.GetProperty(propertyName);
                objRetVal = pi.GetValue(this, null);
            }
            catch { ;}
            return objRetVal;
        }
    }
}
