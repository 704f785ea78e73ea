using System.Drawing;

namespace Dustin_v3._0___GALTERIA.Properties
{
    /// <summary>
    /// The program's resources. The info image is a blank placeholder.
    /// </summary>
    internal class Resources
    {
        internal static Bitmap _1287731564_info_chat
        {
            get { return new Bitmap(32, 32); }
        }
    }
}
