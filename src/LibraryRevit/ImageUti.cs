using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace LibraryRevit
{
    /// <summary>
    /// Image conversions for the ribbon, which takes WPF images.
    /// </summary>
    public class ImageUti
    {
        /// <summary>
        /// Convierte una imagen de System.Drawing en un ImageSource de WPF
        /// </summary>
        public static ImageSource GetImageSource(Image image)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                stream.Position = 0;

                BitmapImage bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.StreamSource = stream;
                bitmap.EndInit();
                bitmap.Freeze();
                return bitmap;
            }
        }
    }
}
