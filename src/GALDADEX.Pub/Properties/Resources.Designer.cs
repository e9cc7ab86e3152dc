// Hand-written resources: the images are blank placeholders of the size the navigation window uses.
using System.Drawing;

namespace GALDADEX.Pub.Properties
{
    internal class Resources
    {
        private static Bitmap iNESDark = new Bitmap(231, 212);
        private static Bitmap iNESColor = new Bitmap(231, 212);
        private static Bitmap iModuleBackground = new Bitmap(151, 1000);
        private static Bitmap iReportBackground = new Bitmap(865, 100);

        internal static Bitmap NES标识_暗色_
        {
            get { return iNESDark; }
        }

        internal static Bitmap NES标识_彩色_
        {
            get { return iNESColor; }
        }

        internal static Bitmap 模块背景
        {
            get { return iModuleBackground; }
        }

        internal static Bitmap 报表区背景2
        {
            get { return iReportBackground; }
        }
    }
}
