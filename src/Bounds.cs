/*
 * Describes a square region of the complex plane in two interchangeable forms: a corner-plus-side
 * form that can be serialized as a data contract, and a center-plus-radius form. ToCentered and
 * ToSquare convert between them by adding or subtracting half the side, so a round trip gives back
 * the same values up to floating-point rounding. Both structs compare field by field with exact
 * double equality and expose a default region, and the centered default is built by converting the
 * square default.
 */
using System;
using System.Runtime.Serialization;

namespace Mandeldot {
    public struct MandelbrotCenteredBounds : IEquatable<MandelbrotCenteredBounds> {
        /// <summary>
        /// Built from the square default: a side of 2.6 gives a radius of 1.3 and a center at about
        /// (-0.75, 0).
        /// </summary>
        private static readonly MandelbrotCenteredBounds _default
            = MandelbrotSquareBounds.Default.ToCentered();

        public double RealCenter     { get; private set; }
        public double ImaginaryCenter{ get; private set; }
        /// <summary>
        /// Half the side of the square, not checked here, so a negative value is only rejected when
        /// ToSquare builds the square.
        /// </summary>
        public double MinRadius      { get; private set; }

        public MandelbrotCenteredBounds(
            double realCenter, double imaginaryCenter, double minRadius
            ) : this() {
            RealCenter = realCenter;
            ImaginaryCenter = imaginaryCenter;
            MinRadius = minRadius;
        }

        /// <summary>
        /// The corner is the center minus the radius on each axis and the side is twice the radius,
        /// so a negative MinRadius makes the square constructor throw.
        /// </summary>
        public MandelbrotSquareBounds ToSquare() {
            return new MandelbrotSquareBounds(
                RealCenter - MinRadius,
                ImaginaryCenter - MinRadius,
                MinRadius * 2);
        }

        public static MandelbrotCenteredBounds Default {
            get { return _default; }
        }

        /// <summary>
        /// Exact double comparison, so a NaN field makes a value unequal to itself.
        /// </summary>
        public bool Equals(MandelbrotCenteredBounds other) {
            return RealCenter == other.RealCenter &&
                   ImaginaryCenter == other.ImaginaryCenter &&
                   MinRadius == other.MinRadius;
        }

        public override bool Equals(object obj) {
            return (obj is MandelbrotCenteredBounds)
                && Equals((MandelbrotCenteredBounds) obj);
        }

        /// <summary>
        /// Mixes the three field hashes with multiplier 37 so that values with swapped fields
        /// usually hash differently.
        /// </summary>
        public override int GetHashCode() {
            int hashCode = RealCenter.GetHashCode();
            hashCode = hashCode*37 + ImaginaryCenter.GetHashCode();
            hashCode = hashCode*37 + MinRadius.GetHashCode();
            return hashCode;
        }

        public static bool operator ==(
            MandelbrotCenteredBounds bounds1,
            MandelbrotCenteredBounds bounds2
            ) {
            return bounds1.Equals(bounds2);
        }

        public static bool operator !=(
            MandelbrotCenteredBounds bounds1,
            MandelbrotCenteredBounds bounds2
            ) {
            return !bounds1.Equals(bounds2);
        }
    }

    /// <summary>
    /// Serialized through its three data members; data contract deserialization does not run the
    /// constructor, so the side check does not apply there.
    /// </summary>
    [DataContract]
    public struct MandelbrotSquareBounds : IEquatable<MandelbrotSquareBounds> {
        [DataMember]
        public double RealMin     { get; private set; }

        [DataMember]
        public double ImaginaryMin{ get; private set; }

        [DataMember]
        public double Side        { get; private set; }

        public MandelbrotSquareBounds(
            double realMin, double imaginaryMin, double side
            ) : this() {
            // Zero is allowed and gives a degenerate region that is a single point.
            if (side < 0) {
                throw new ArgumentOutOfRangeException(
                    "side", 
                    "side must be non-negative");
            }

            RealMin = realMin;
            ImaginaryMin = imaginaryMin;
            Side = side;
        }

        public MandelbrotCenteredBounds ToCentered() {
            // For a side of 2.6 the radius is 1.3, and the center lies 1.3 in from the minimum
            // corner on each axis.
            double radius = Side/2;

            return new MandelbrotCenteredBounds(
                RealMin + radius, ImaginaryMin + radius,
                radius);
        }

        /// <summary>
        /// Spans real -2.05 to 0.55 and imaginary -1.3 to 1.3.
        /// </summary>
        private static readonly MandelbrotSquareBounds _default
            = new MandelbrotSquareBounds(-2.05, -1.3, 2.6);

        public static MandelbrotSquareBounds Default {
            get { return _default; }
        }

        public bool Equals(MandelbrotSquareBounds other) {
            return RealMin == other.RealMin
                && ImaginaryMin == other.ImaginaryMin
                && Side == other.Side;
        }

        public override bool Equals(object obj) {
            return (obj is MandelbrotSquareBounds)
                && Equals((MandelbrotSquareBounds) obj);
        }

        /// <summary>
        /// Equal values give equal hashes because Equals compares the same three fields that are
        /// mixed here.
        /// </summary>
        public override int GetHashCode() {
            int hashCode = RealMin.GetHashCode();
            hashCode = hashCode*37 + ImaginaryMin.GetHashCode();
            hashCode = hashCode*37 + Side.GetHashCode();
            return hashCode;
        }

        public static bool operator ==(
            MandelbrotSquareBounds bounds1,
            MandelbrotSquareBounds bounds2
            ) {
            return bounds1.Equals(bounds2);
        }

        public static bool operator !=(
            MandelbrotSquareBounds bounds1,
            MandelbrotSquareBounds bounds2
            ) {
            return !bounds1.Equals(bounds2);
        }
    }
}
