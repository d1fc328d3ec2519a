using System;
using System.Windows;
using System.Runtime.Serialization;
using Harveyosity.Util;

namespace Mandeldot
{
    /// <summary>
    /// Immutable snapshot of render parameters. Setters are private and the Set methods return new
    /// objects, so a snapshot taken by the renderer cannot change while a render reads it.
    /// </summary>
    [DataContract]
    public class MandelbrotSettings : IEquatable<MandelbrotSettings>
    {
        /// <summary>
        /// The size of the image generated.
        /// </summary>
        [DataMember]
        public Size Size { get; private set; }

        /// <summary>
        /// The maximum number of iterations done when iterating a complex number.
        /// </summary>
        [DataMember]
        public int MaxIterations { get; private set; }

        /// <summary>
        /// The bounds of the image generated.
        /// </summary>
        [DataMember]
        public MandelbrotSquareBounds Bounds { get; private set; }

        /// <summary>
        /// The number of threads the image is rendered on.
        /// </summary>
        [DataMember]
        public int ThreadCount { get; private set; }

        /// <summary>
        /// How far the colour table is rotated.
        /// </summary>
        [DataMember]
        public int ColorOffset { get; private set; }

        /// <summary>
        /// Create a new MandelbrotSettings object with the parameters specified.
        /// </summary>
        public MandelbrotSettings(Size size, int iterations, MandelbrotSquareBounds bounds)
        {
            // DataContractSerializer writes these private setters directly, so this constructor
            // does not run on deserialization.
            Size = size;
            MaxIterations = iterations;
            Bounds = bounds;
        }

        /// <summary>
        /// Create a new MandelbrotSettings object with the parameters specified.
        /// </summary>
        public MandelbrotSettings(Size size, int iterations, MandelbrotSquareBounds bounds, int threadCount, int colorOffset)
            : this(size, iterations, bounds)
        {
            ThreadCount = threadCount;
            ColorOffset = colorOffset;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public MandelbrotSettings(MandelbrotSettings settings) : this(settings.Size, settings.MaxIterations, settings.Bounds, settings.ThreadCount, settings.ColorOffset) { }


        /// <summary>
        /// Return a copy of this setting object with the size replaced with the value specified.
        /// </summary>
        public virtual MandelbrotSettings SetSize(Size size)
        {
            return new MandelbrotSettings(size, this.MaxIterations, this.Bounds, this.ThreadCount, this.ColorOffset);
        }

        /// <summary>
        /// Return a copy of this setting object with the iterations replaced with the value specified.
        /// </summary>
        public virtual MandelbrotSettings SetIterations(int maxIterations)
        {
            return new MandelbrotSettings(this.Size, maxIterations, this.Bounds, this.ThreadCount, this.ColorOffset);
        }

        /// <summary>
        /// Return a copy of this setting object with the bounds replaced with the value specified.
        /// </summary>
        public virtual MandelbrotSettings SetBounds(MandelbrotSquareBounds bounds)
        {
            return new MandelbrotSettings(this.Size, this.MaxIterations, bounds, this.ThreadCount, this.ColorOffset);
        }


        /// <summary>
        /// Create a default instance of the MandelbrotSettings class: size 512x512, iterations 500, bounds default,
        /// one thread per processor, colour offset 0.
        /// </summary>
        public static MandelbrotSettings Default
        {
            // A new instance is built on every read, so callers may hold it without sharing.
            get { return new MandelbrotSettings(new Size(512, 512), 500, MandelbrotSquareBounds.Default, Environment.ProcessorCount, 0); }
        }

        #region Equals and GetHashCode

        /// <summary>
        /// The GetType check makes an instance unequal to a derived instance with the same values,
        /// which keeps equality symmetric between the two.
        /// </summary>
        public virtual bool Equals(MandelbrotSettings other)
        {
            return
                !other.IsNull()
                &&
                this.GetType() == other.GetType()
                &&
                this.Bounds == other.Bounds
                &&
                this.MaxIterations == other.MaxIterations
                &&
                this.Size == other.Size
                &&
                this.ThreadCount == other.ThreadCount
                &&
                this.ColorOffset == other.ColorOffset;
        }

        public override bool Equals(object obj)
        {
            // Any non-MandelbrotSettings object becomes null here and compares unequal.
            return this.Equals(obj as MandelbrotSettings);
        }

        public override int GetHashCode()
        {
            // Overflow from the multiply wraps instead of throwing.
            unchecked
            {
                // Uses the same fields as Equals, so equal objects hash equally.
                int hashCode = this.Bounds.GetHashCode();
                hashCode = hashCode * 37 + this.MaxIterations.GetHashCode();
                hashCode = hashCode * 37 + this.Size.GetHashCode();
                hashCode = hashCode * 37 + this.ThreadCount;
                hashCode = hashCode * 37 + this.ColorOffset;
                return hashCode;
            }
        }

        #endregion

        #region == and !=

        public static bool operator ==(MandelbrotSettings settings1, MandelbrotSettings settings2)
        {
            // The left operand is handled before calling Equals on it.
            if (settings1.IsNull())
                return settings2.IsNull();

            return settings1.Equals(settings2);
        }

        public static bool operator !=(MandelbrotSettings settings1, MandelbrotSettings settings2)
        {
            return !(settings1 == settings2);
        }

        #endregion
    }
}
