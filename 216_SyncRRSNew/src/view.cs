using IMVC_Doctor;
using System;
using System.Windows.Forms;

namespace SyncRRS_New
{
    /// <summary>
    /// Console-only view: progress text and numbers go to stdout, window operations do nothing.
    /// </summary>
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

        string IView_Doctor.title_text { set { } }

        void IView_Doctor.next_record()
        {
        }

        IControl_Doctor IView_Doctor.control { set { } }

        string IView_Doctor.label_text
        {
            // Each setter prints its value on its own line, so the output does not say which
            // property produced it.
            set { Console.WriteLine(value); }
        }

        int IView_Doctor.value
        {
            set { Console.WriteLine(value.ToString()); }
        }

        string IView_Doctor.view_name
        {
            set { Console.WriteLine(value); }
        }

        string IView_Doctor.label_description
        {
            set { Console.WriteLine(value); }
        }
    }
}
