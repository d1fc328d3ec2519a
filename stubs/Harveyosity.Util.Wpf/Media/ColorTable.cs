// Stand-in for the maker's Harveyosity.Util library: a table of colours.
using System;
using System.Linq;
using System.Windows.Media;

namespace Harveyosity.Util.Wpf.Media
{
    public class ColorTable
    {
        private readonly Color[] _colors;

        private ColorTable(Color[] colors)
        {
            _colors = colors;
        }

        /// <summary>
        /// 16 fully saturated hues from red through violet.
        /// </summary>
        public static ColorTable Rainbow { get; } =
            new ColorTable(Enumerable.Range(0, 16).Select(i => _FromHue(i * 6.0 / 16)).ToArray());

        public int Count
        {
            get { return _colors.Length; }
        }

        public Color this[int index]
        {
            get { return _colors[index]; }
        }

        /// <summary>
        /// A hue from 0 (red) to 6 (red again).
        /// </summary>
        private static Color _FromHue(double hue)
        {
            Func<int, byte> channel = k =>
            {
                double n = (k + hue) % 6;
                return (byte)(255 * (1 - Math.Max(0, Math.Min(1, Math.Min(n, 4 - n)))));
            };
            return Color.FromRgb(channel(5), channel(3), channel(1));
        }
    }
}
