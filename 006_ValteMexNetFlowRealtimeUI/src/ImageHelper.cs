/*
 * Returns the installed GDI+ image encoder whose MIME type exactly matches the argument, e.g.
 * "image/png", or null if there is none; the match is case-sensitive.
 */
using System.Drawing.Imaging;
using System;

namespace ValteMex.NetFlowRealtime.UI
{
    static class ImageHelper
    {
        public static ImageCodecInfo GetEncoder(string mimeType)
        {
            ImageCodecInfo[] info = ImageCodecInfo.GetImageEncoders();

            foreach (ImageCodecInfo ici in info)
            {
                if (String.Compare(ici.MimeType, mimeType, StringComparison.InvariantCulture) == 0)
                    return ici;
            }

            return null;
        }
    }
}
