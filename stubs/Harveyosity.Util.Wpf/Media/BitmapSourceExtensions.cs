// Stand-in for the maker's Harveyosity.Util library: saving a bitmap through WPF's encoders.
using System.IO;
using System.Windows.Media.Imaging;

namespace Harveyosity.Util.Wpf.Media
{
    public static class BitmapSourceExtensions
    {
        public static void SaveBmp(this BitmapSource bitmap, string path)
        {
            _Save(bitmap, path, new BmpBitmapEncoder());
        }

        public static void SavePng(this BitmapSource bitmap, string path)
        {
            _Save(bitmap, path, new PngBitmapEncoder());
        }

        /// <param name="quality">The quality of the jpeg from 0 (lowest) to 100 (highest).</param>
        public static void SaveJpeg(this BitmapSource bitmap, string path, int quality)
        {
            // WPF's encoder takes 1 to 100, so 0 is saved at the lowest quality it has.
            _Save(bitmap, path, new JpegBitmapEncoder { QualityLevel = System.Math.Max(1, quality) });
        }

        private static void _Save(BitmapSource bitmap, string path, BitmapEncoder encoder)
        {
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using (var stream = File.Create(path))
                encoder.Save(stream);
        }
    }
}
