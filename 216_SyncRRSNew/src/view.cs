/*
 * Implements the doctor view interface as a console view: count, label, value, view name and
 * description are each printed as a line, and the other members do nothing.
 */
using IMVC_Doctor;
using System;
using System.Windows.Forms;

namespace SyncRRS_New
{
    public class view : IView_Doctor
    {
        void IView_Doctor.count_records(int count)
        {
            Console.WriteLine(count.ToString());
        }

        void IView_Doctor.Show()
        {
        }

        void IView_Doctor.Close()
        {
        }

        /// <summary>
        /// Title text and control are accepted and discarded, so callers can invoke them without
        /// effect.
        /// </summary>
        void IView_Doctor.set_title_text(string value) { }

        void IView_Doctor.next_record()
        {
        }

        void IView_Doctor.set_control(IControl_Doctor value) { }

        void IView_Doctor.set_label_text(string value)
        {
            Console.WriteLine(value);
        }

        void IView_Doctor.set_value(int value)
        {
            Console.WriteLine(value.ToString());
        }

        void IView_Doctor.set_view_name(string value)
        {
            Console.WriteLine(value);
        }

        void IView_Doctor.set_label_description(string value)
        {
            Console.WriteLine(value);
        }
    }
}
