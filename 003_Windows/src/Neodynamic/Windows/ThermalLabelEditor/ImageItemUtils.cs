using System;
using Neodynamic.SDK.Printing;
using DNET_WPF = System.Windows.Media;
using DNET_GDI = System.Drawing;

namespace Neodynamic.Windows.ThermalLabelEditor
{
    /// <summary>
    /// Provides utilities for converting ImageItem images to .NET WPF Bitmap or .NET GDI Bitmap
    /// </summary>
    public class ImageItemUtils
    {
        /// <summary>
        /// Converts a SDK ImageItem to a .NET WPF Bitmap (WriteableBitmap class) object
        /// </summary>
        /// <param name="imageItem">SDK ImageItem</param>
        public static DNET_WPF.Imaging.WriteableBitmap ConvertToBitmap(ImageItem imageItem)
        {
            // An empty image result means there is nothing to draw, and null is returned instead
            // of throwing.
            string imageData = ItemRenderer.GetImage(imageItem);
            if (string.IsNullOrEmpty(imageData))
                return null;

            byte[] buffer = Convert.FromBase64String(imageData);

            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
            {
                DNET_WPF.Imaging.BitmapImage bImg = new DNET_WPF.Imaging.BitmapImage();
                bImg.BeginInit();
                // OnLoad decodes the whole stream during EndInit, so the bitmap stays valid after
                // the MemoryStream is disposed.
                bImg.CacheOption = DNET_WPF.Imaging.BitmapCacheOption.OnLoad;
                bImg.StreamSource = ms;
                bImg.EndInit();

                return new DNET_WPF.Imaging.WriteableBitmap(bImg);
            }
        }

        /// <summary>
        /// Converts a SDK ImageItem to a .NET GDI Bitmap object
        /// </summary>
        /// <param name="imageItem">SDK ImageItem</param>
        public static DNET_GDI.Bitmap ConvertToGdiBitmap(ImageItem imageItem)
        {
            DNET_WPF.Imaging.WriteableBitmap bmp = ConvertToBitmap(imageItem);
            if (bmp == null)
                return null;

            int w = bmp.PixelWidth;
            int h = bmp.PixelHeight;

            // This wraps the WPF back buffer without copying and assumes it is 32 bpp ARGB; it is
            // only valid while bmp is alive.
            using (var tmpBmp = new DNET_GDI.Bitmap(w, h, bmp.BackBufferStride, DNET_GDI.Imaging.PixelFormat.Format32bppArgb, bmp.BackBuffer))
            {
                // Drawing into a separately allocated bitmap makes the result own its pixels, so
                // it outlives the wrapper and the WPF buffer.
                DNET_GDI.Bitmap retImage = new DNET_GDI.Bitmap(w, h, DNET_GDI.Imaging.PixelFormat.Format32bppArgb);
                using (DNET_GDI.Graphics g = DNET_GDI.Graphics.FromImage(retImage))
                {
                    g.DrawImage(tmpBmp, 0, 0);
                }

                return retImage;
            }
        }
    }
}
