// Added: the forms name the date picker MilleACN.Controls.MyDateTimePicker; the class stands in 041 as
// Inail.Controls.MyDateTimePicker, joined here under the name the forms use.
namespace MilleACN.Controls
{
    public class MyDateTimePicker : Inail.Controls.MyDateTimePicker
    {
    }
}
