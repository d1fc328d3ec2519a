// Stand-in for the maker's Harveyosity.Util library: event raising, formatting and small helpers.
using System;

namespace Harveyosity.Util
{
    public static class Misc
    {
        /// <summary>
        /// Raises a handler with empty arguments; a null handler has no subscribers and is no error.
        /// </summary>
        public static void Raise(EventHandler<EventArgs> handler, object sender)
        {
            handler?.Invoke(sender, EventArgs.Empty);
        }

        public static void Raise<T>(this EventHandler<T> handler, object sender, T e)
        {
            handler?.Invoke(sender, e);
        }

        /// <summary>
        /// Formats a duration as hours, minutes and seconds, for example 1:02:03.
        /// </summary>
        public static string Format(TimeSpan time)
        {
            return string.Format("{0}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
        }

        public static void Swap<T>(ref T a, ref T b)
        {
            T tmp = a;
            a = b;
            b = tmp;
        }

        /// <summary>
        /// A reference comparison, so a type's own == operator is not called.
        /// </summary>
        public static bool IsNull(this object o)
        {
            return ReferenceEquals(o, null);
        }
    }
}
