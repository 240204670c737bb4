using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Elvetia.Scheduler
{
    /// <summary>
    /// XmlSerializer relies on this root name and namespace; existing XML files stop loading if
    /// they change.
    /// </summary>
    [Serializable, XmlRootAttribute("SchedulerDatabase", Namespace = "http://www.vendor.example/GestioneTask/")]
    public class SchedulerDatabase
    {
        public ScheduledTask[] Tasks;

        public SchedulerDatabase()
        {
            // Starts empty instead of null, so GetTasks and Add work on a new database.
            this.Tasks = new ScheduledTask[0];
        }

        /// <summary>
        /// Returns an array of ScheduledTask objects that
        /// start in time between startingTime (included)
        /// and endTime (excluded).
        /// </summary>
        /// <param name="startingTime">Always in HH:mm format.</param>
        /// <param name="endTime">Always in HH:mm format.</param>
        /// <param name="currentDay">The day to be considered.</param>
        public ScheduledTask[] GetTasks(string startingTime, string endTime, DayOfWeek currentDay)
        {
            List<ScheduledTask> list = new List<ScheduledTask>();
            foreach (ScheduledTask task in this.Tasks) {
                // A task whose Time is invalid makes the whole query throw, not just that task get
                // skipped.
                if (task.InTimeRange(startingTime, endTime) && task.MustRunOn(currentDay)) {
                    list.Add(task);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Returns an array of ScheduledTask objects that
        /// start in time between begin (included) and end (excluded).
        /// </summary>
        public ScheduledTask[] GetTasks(DateTime begin, DateTime end)
        {
            // An empty or reversed window returns nothing rather than wrapping around.
            if (begin >= end) {
                return new ScheduledTask[0];
            }

            // A window across midnight is split in two: begin to the end of begin's day (23:59
            // included), then 00:00 to end on end's day. A window longer than a day only looks at
            // those two dates.
            if (begin.Date != end.Date) {
                List<ScheduledTask> list = new List<ScheduledTask>();
                AddArrayToList(list, Array.FindAll(this.Tasks,
                    task => TimeUtils.LessOrEquals(begin.ToString("HH:mm"), task.Time) && task.MustRunOn(begin.DayOfWeek)));
                AddArrayToList(list,
                    GetTasks("00:00", end.ToString("HH:mm"), end.DayOfWeek));

                return list.ToArray();
            } else {
                return GetTasks(begin.ToString("HH:mm"), end.ToString("HH:mm"), begin.DayOfWeek);
            }
        }

        /// <summary>
        /// Appends an array of objects inside a List.
        /// </summary>
        private static void AddArrayToList<T>(List<T> list, T[] array)
        {
            foreach (T item in array) {
                list.Add(item);
            }
        }

        /// <summary>
        /// Adds the specified task to the database.
        /// </summary>
        public void Add(ScheduledTask task)
        {
            List<ScheduledTask> list = new List<ScheduledTask>();
            AddArrayToList<ScheduledTask>(list, this.Tasks);
            list.Add(task);
            // Tasks is replaced by a new array, so references to the old array do not see the
            // change.
            this.Tasks = list.ToArray();
        }

        /// <summary>
        /// Deletes the specified task from the database.
        /// </summary>
        public void DeleteTask(ScheduledTask task)
        {
            List<ScheduledTask> list = new List<ScheduledTask>();
            AddArrayToList<ScheduledTask>(list, this.Tasks);
            // Removes only the first entry equal to task by reference; a task that is not present
            // leaves the list as it was.
            list.Remove(task);
            this.Tasks = list.ToArray();
        }

        /// <summary>
        /// Returns the first task having the specified description.
        /// </summary>
        public ScheduledTask FindTaskByDescription(string description)
        {
            foreach (ScheduledTask task in this.Tasks) {
                // Comparison is exact and case-sensitive; null matches a task with a null
                // description.
                if (task.Description == description) {
                    return task;
                }
            }
            return null;
        }

    }
}
