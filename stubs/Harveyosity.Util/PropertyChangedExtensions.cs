// Stand-in for the maker's Harveyosity.Util library: raising PropertyChanged.
using System.ComponentModel;

namespace Harveyosity.Util.TypeExtension
{
    public static class PropertyChangedExtensions
    {
        public static void Raise(this PropertyChangedEventHandler handler, object sender, PropertyChangedEventArgs e)
        {
            handler?.Invoke(sender, e);
        }
    }
}
