// Stand-in for the maker's Harveyosity.Util library: a property change that carries both values.
using System.ComponentModel;

namespace Harveyosity.Util.Wpf
{
    public class PropertyChangedExEventArgs : PropertyChangedEventArgs
    {
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }

        public PropertyChangedExEventArgs(string name, object oldValue, object newValue) : base(name)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
    }
}
