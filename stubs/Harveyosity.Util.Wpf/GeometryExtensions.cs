// Stand-in for the maker's Harveyosity.Util library: point and size arithmetic.
using System.Windows;

namespace Harveyosity.Util.Wpf
{
    public static class GeometryExtensions
    {
        public static Point Subtract(this Point point, Size size)
        {
            return new Point(point.X - size.Width, point.Y - size.Height);
        }

        public static Size Add(this Size size, Size other)
        {
            return new Size(size.Width + other.Width, size.Height + other.Height);
        }
    }
}
