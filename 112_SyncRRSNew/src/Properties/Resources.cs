// Written for this build: the tray icons of the sync component (the .resx with the original
// images is not in the repository). NewRRS is the idle icon; NewRRS2..NewRRS6 are the frames the
// tray animates through while a sync runs, drawn here as a ring filling up.
using System.Drawing;

#if SYNCRRS_NEW_DLL
namespace SyncRRS_New.Properties
#else
namespace SyncNewRRSExe.Properties
#endif
{
    internal static class Resources
    {
        internal static Icon NewRRS => Frame(0);
        internal static Icon NewRRS2 => Frame(1);
        internal static Icon NewRRS3 => Frame(2);
        internal static Icon NewRRS4 => Frame(3);
        internal static Icon NewRRS5 => Frame(4);
        internal static Icon NewRRS6 => Frame(5);

        private static Icon Frame(int step)
        {
            using (var bmp = new Bitmap(16, 16))
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Transparent);
                g.FillEllipse(Brushes.SteelBlue, 1, 1, 14, 14);
                if (step > 0)
                    g.FillPie(Brushes.White, 3, 3, 10, 10, -90, 72 * step);
                return Icon.FromHandle(bmp.GetHicon());
            }
        }
    }
}
