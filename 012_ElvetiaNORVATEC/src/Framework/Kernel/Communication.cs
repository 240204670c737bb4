/*
 * Process-wide static events let any code notify UI or other listeners of queue notifications,
 * refreshes, list changes and HTTP request activity. Each Fire method raises its event only when
 * at least one handler is subscribed, so callers never need to check for subscribers themselves.
 * Notification and refresh events share one argument type carrying text, an id, a list of queue
 * rows and a GUI-origin flag. List refreshes and HTTP activity use their own argument classes.
 */
using System;
using System.Collections.Generic;
using Elvetia.NORVATEC.Model;

namespace Elvetia.NORVATEC.Framework.Kernel
{
    public static class communication
    {
        public static event EventHandlerNotification EventNotification;
        public static event EventHandlerNotification EventRefresh;
        /// <summary>
        /// Raised only through FireRefreshList, with RefreshEventArgs rather than the notification
        /// arguments.
        /// </summary>
        public static event RefreshListHandler EventRefreshPrescriptions;
        public static event EventHandlerHttpRequestActivity HttpRequestActivity;

        public static void FireDeleteNotification(object sender, string message, QueueRow row)
        {
            // With no subscribers nothing is built and the call does nothing, so row is not read
            // at all.
            if (!(EventNotification == null))
            {
                // The single row goes into a one-element list so handlers can read info_rows the
                // same way as for refreshes.
                List<QueueRow> rows = new List<QueueRow>();
                rows.Add(row);

                EventArgsNotification e = new EventArgsNotification();
                e.info_text = message;
                // Reading row.Id means row must not be null whenever a handler is subscribed.
                e.info_id = row.Id;
                e.info_rows = rows;
                EventNotification(sender, e);
            }
        }
        
        public static void FireNotification(object sender, EventArgsNotification e)
        {
            if (!(EventNotification == null))
            {
                EventNotification(sender, e);
            }
        }
        
        public static void FireHttpRequestActivity(object sender, HttpRequestActivityEventArgs e)
        {
            if (!(HttpRequestActivity == null))
            {
                HttpRequestActivity(sender, e);
            }
        }

        public static void FireRefresh(object sender, string message, List<QueueRow> rows)
        {
            if (!(EventRefresh == null))
            {
                EventArgsNotification e = new EventArgsNotification();
                e.info_text = message;
                e.info_rows = rows;

                // This is an exact, case-sensitive match, and any other message leaves
                // info_fromGUI at its default of false.
                if(message == "REFRESH_FROM_GUI")
                {
                    e.info_fromGUI = true;
                }

                EventRefresh(sender, e);
            }
        }

        public static void FireRefreshList(object sender, RefreshEventArgs e)
        {
            if(!(EventRefreshPrescriptions == null))
            {
                EventRefreshPrescriptions(sender, e);
            }
        }

    }
    public class EventArgsNotification : EventArgs
    {
        public string info_text;
        public string info_id;
        public List<QueueRow> info_rows;
        public bool info_fromGUI;
    }

    public class RefreshEventArgs : EventArgs
    {
        public enum enType { ListClearAndRefresh, ListRefresh, StartSending, Sending, StopSending, Error, PrescriptionChanged };

        /// <summary>
        /// The value argument is optional, so new RefreshEventArgs(false, false,
        /// enType.ListRefresh) leaves eventValue null.
        /// </summary>
        public RefreshEventArgs(bool force, bool maximized, enType type, object value = null)
        {
            forceRefresh = force;
            maximizedForm = maximized;
            eventType = type;
            eventValue = value;
        }

        public bool forceRefresh;
        public bool maximizedForm;
        public enType eventType;
        public object eventValue;
    }

    public class HttpRequestActivityEventArgs : EventArgs
    {
        public enum HttpReqStatusType { On, Off };
        
        public HttpRequestActivityEventArgs(HttpReqStatusType status)
        {
            HttpReqStatus = status;
        }

        public HttpReqStatusType HttpReqStatus;
    }

    public delegate void EventHandlerNotification(object sender, EventArgsNotification e);
    public delegate void RefreshListHandler(object sender, RefreshEventArgs e);
    public delegate void EventHandlerHttpRequestActivity(object sender, HttpRequestActivityEventArgs e);
}
