// Stand-in for the maker's Harveyosity.Util library: a complex number of two doubles.
namespace Harveyosity.Util
{
    public struct ComplexDouble
    {
        public double Real { get; private set; }
        public double Imaginary { get; private set; }

        public ComplexDouble(double real, double imaginary) : this()
        {
            Real = real;
            Imaginary = imaginary;
        }
    }
}
