using System.Drawing;

namespace DradeVia.Properties
{
    /// <summary>
    /// Resources of the login form. The logo image (MILLE) is not in the code: it is read from
    /// DradeVia.MILLE.png beside the program when present, else the form shows no logo.
    /// </summary>
    internal static class Resources
    {
        internal static Image MILLE
        {
            get
            {
                string file = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "DradeVia.MILLE.png");
                return System.IO.File.Exists(file) ? Image.FromFile(file) : null;
            }
        }
    }
}
