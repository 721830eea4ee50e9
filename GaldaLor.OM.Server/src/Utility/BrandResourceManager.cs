using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GaldaLor.OM.Server.Utility
{
    /// <summary>
    /// Brand-specific values shared by the discovery library and the programs: the support address
    /// stored on each discovered controller and the icon of the program windows.
    /// </summary>
    public static class BrandResourceManager
    {
        private const string SupportURL = "http://support.galdalor.com";

        private static Icon appIcon;

        /// <summary>
        /// The address written to the SupportURL property of every discovered controller.
        /// </summary>
        public static string GetSupportURL()
        {
            return SupportURL;
        }

        /// <summary>
        /// A 32x32 application icon, drawn once and then shared.
        /// </summary>
        public static Icon GetAppIcon()
        {
            if (appIcon == null)
            {
                using (Bitmap bitmap = new Bitmap(32, 32))
                {
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.Clear(Color.Transparent);
                        g.FillRectangle(Brushes.SteelBlue, 4, 2, 24, 28);
                        // three drive bays of a storage controller
                        for (int i = 0; i < 3; i++)
                        {
                            g.FillRectangle(Brushes.White, 8, 6 + i * 8, 16, 5);
                        }
                    }
                    appIcon = Icon.FromHandle(bitmap.GetHicon());
                }
            }
            return appIcon;
        }
    }
}
