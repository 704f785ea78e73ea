using System.Drawing;

namespace Lanrolor_v1._0___HIC.Properties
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
