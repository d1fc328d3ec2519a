using Harveyosity.Util;
using Harveyosity.Util.TypeExtension;
using Harveyosity.Util.Wpf;
using Harveyosity.Util.Wpf.Media;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Mandeldot
{
    internal class WpfBitmapRenderShim : DependencyObject, INotifyPropertyChanged
    {
        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register(
                "Image",
                typeof(WriteableBitmap),
                typeof(WpfBitmapRenderShim));

        public static readonly DependencyProperty DisplayScaleProperty =
            DependencyProperty.Register(
                "DisplayScale",
                typeof(Size),
                typeof(WpfBitmapRenderShim));

        public static readonly DependencyProperty RenderTimeProperty =
            DependencyProperty.Register(
                "RenderTime",
                typeof(TimeSpan),
                typeof(WpfBitmapRenderShim),
                new PropertyMetadata(TimeSpan.FromSeconds(0)));

        public static readonly DependencyProperty ThreadCountProperty =
            DependencyProperty.Register(
                "ThreadCount",
                typeof(int),
                typeof(WpfBitmapRenderShim),
                new PropertyMetadata(0,
                    _DependencyPropertyChanged,
                    _CoerceThreadCount));

        public static readonly DependencyProperty IsRenderingProperty =
            DependencyProperty.Register(
                "IsRendering",
                typeof(bool),
                typeof(WpfBitmapRenderShim));

        private readonly object _lock = new object();

        private MandelbrotRenderer _renderer;

        private byte[] _lineBuffer;

        private int _renderCount;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The getter returns null until a value has been assigned, because the renderer is created
        /// on the first set.
        /// </summary>
        public WpfMandelbrotSettings Settings
        {
            get
            {
                if (_renderer == null)
                    return null;

                return (WpfMandelbrotSettings)_renderer.Settings;
            }
            set
            {
                // The cast to the base type makes this null check use the base type's comparison.
                // A null value falls back to the defaults.
                if ((MandelbrotSettings)value == null)
                    value = WpfMandelbrotSettings.Default;

                WpfMandelbrotSettings oldValue = null;

                // The first assignment creates the renderer and subscribes to its pixel updates.
                // Later assignments only swap the renderer's settings, and the old settings are
                // reported as the old value.
                if (_renderer == null)
                {
                    _renderer = new MandelbrotRenderer(value);
                    _renderer.RenderUpdate += (sender, e) => _FlushPixels(e);
                }
                else
                {
                    oldValue = Settings;

                    _renderer.Settings = value;
                }

                // CallerMemberName supplies "Settings" as the property name here.
                _OnPropertyChanged(oldValue, value);
            }
        }

        public WriteableBitmap Image
        {
            get { return (WriteableBitmap)GetValue(ImageProperty); }
            private set { SetValue(ImageProperty, value); }
        }

        public Size DisplayScale
        {
            get { return (Size)GetValue(DisplayScaleProperty); }
            set { SetValue(DisplayScaleProperty, value); }
        }

        public TimeSpan RenderTime
        {
            get { return (TimeSpan)GetValue(RenderTimeProperty); }
            set { SetValue(RenderTimeProperty, value); }
        }

        public int ThreadCount
        {
            get
            {
                // Coercion runs on every read, so a stored value of 0 is reported as the processor
                // count.
                CoerceValue(ThreadCountProperty);
                return (int)GetValue(ThreadCountProperty);
            }
            set { SetValue(ThreadCountProperty, value); }
        }

        public bool IsRendering
        {
            get { return (bool)GetValue(IsRenderingProperty); }
            set { SetValue(IsRenderingProperty, value); }
        }

        private void _OnPropertyChanged(object oldValue,
                                        object newValue,
                                        [CallerMemberName]string propertyName = null)
        {
            PropertyChanged.Raise(this, new PropertyChangedExEventArgs(
                name: propertyName,
                oldValue: oldValue,
                newValue: newValue
                ));
        }

        /// <summary>
        /// Forwards dependency property changes as PropertyChanged events, named after the
        /// dependency property.
        /// </summary>
        private static void _DependencyPropertyChanged(DependencyObject d,
                                                       DependencyPropertyChangedEventArgs e)
        {
            var _this = (WpfBitmapRenderShim)d;
            _this._OnPropertyChanged(
                    oldValue: e.OldValue,
                    newValue: e.NewValue,
                    propertyName: e.Property.Name);
        }

        private static object _CoerceThreadCount(DependencyObject d, object baseValue)
        {
            var n = (int)baseValue;
            // Zero means "use every processor". Any other value, negative ones included, passes
            // through unchanged.
            return n == 0 ? Environment.ProcessorCount : n;
        }

        private void _CreateBitmap()
        {
            // Bitmap DPI is 96 scaled by DisplayScale, so a scale of 1.5 gives 144 DPI and the
            // image shows at its pixel size on a high-DPI display. The format is Pbgra32, so each
            // pixel takes four bytes in B, G, R, A order.
            Image = new WriteableBitmap((int)_renderer.Settings.Size.Width, (int)_renderer.Settings.Size.Height, 96d * DisplayScale.Width, 96d * DisplayScale.Height, PixelFormats.Pbgra32, null);
            // The buffer holds one full back-buffer row, stride bytes long. _FlushPixels fills the
            // invalid columns of it and copies only those columns into the row.
            _lineBuffer = new byte[Image.BackBufferStride];
        }

        /// <summary>
        /// Asynchronously renders the currently configured Mandelbrot set.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Rendering is already in progress.
        /// </exception>
        public async Task RenderAsync()
        {
            // IsRendering is set only after the bitmap is prepared, and it is cleared in finally,
            // so a render that fails still allows the next call.
            if (IsRendering)
                throw new InvalidOperationException("Rendering is already in progress");

            _CheckDisposed();

            // set up bitmap
            lock (_lock)
            {
                if (Image != null)
                {
                    // A bitmap whose size no longer matches the settings is discarded and then
                    // rebuilt below.
                    if (Image.Width != Settings.Size.Width ||
                        Image.Height != Settings.Size.Height)
                    {
                        Image = null;
                    }
                }

                if (Image == null)
                {
                    _CreateBitmap();
                }
            }

            _renderCount++;

            var stopWatch = Stopwatch.StartNew();
            // The DispatcherTimer runs on the calling dispatcher and publishes the elapsed time
            // once a second while rendering runs. The finally block sets the final time and stops
            // the timer.
            var tickTimer = new DispatcherTimer();
            tickTimer.Interval = TimeSpan.FromSeconds(1);
            tickTimer.Tick += (sender, e) => RenderTime = stopWatch.Elapsed;
            tickTimer.Start();

            IsRendering = true;

            try
            {
                await _renderer.RenderAsync(ThreadCount);
            }
            finally
            {
                IsRendering = false;

                RenderTime = stopWatch.Elapsed;
                tickTimer.Stop();
            }
        }

        /// <summary>
        /// Cancels rendering if it is in progress.
        /// </summary>
        public async Task CancelRender()
        {
            _CheckDisposed();

            // The cancel request is followed by a wait, so when this task completes no more pixel
            // updates are pending from the cancelled render.
            _renderer.CancelRender();

            await _renderer.WaitForRenderDone();
        }

        /// <summary>
        /// Returns a <see cref="MandelbrotSquareBounds"/> this instance's current bounds, zoomed
        /// by the <paramref name="selectRect"/> rectangle.
        /// </summary>
        /// <param name="drawRect">The area that the Mandelbrot set will be rendered to.</param>
        /// <param name="selectRect">
        /// The area to zoom to.
        /// This rectangle does not need to be a perfect square,
        /// but will usually be the size of <paramref name="drawRect"/> adjusted to the
        /// most closely resembling Mandelbrot aspect ratio.
        /// </param>
        /// <returns>
        /// A <see cref="MandelbrotSquareBounds"/> this instance's current bounds,
        /// zoomed by the <paramref name="selectRect"/> rectangle.
        /// </returns>
        public MandelbrotSquareBounds GetBoundsForSelectRect(Int32Rect drawRect, Int32Rect selectRect)
        {
            return _renderer.GetBoundsForSelectRect(drawRect, selectRect);
        }

        /// <summary>
        /// Moves this instance's re and im plane bounds by the specified delta X and Y values.
        /// The returned bounds are offset by the negative of the given delta values.
        /// <returns>
        /// A <see cref="MandelbrotSquareBounds"/> having been offset by the negative of the given delta values.
        /// </returns>
        /// </summary>
        /// <param name="drawRect">The area that the Mandelbrot set will be rendered to.</param>
        /// <param name="dx">The amount in the X-direction that the returned <see cref="MandelbrotSquareBounds"/> should be moved.</param>
        /// <param name="dy">The amount in the Y-direction that the returned <see cref="MandelbrotSquareBounds"/> should be moved.</param>
        public MandelbrotSquareBounds GetBoundsForOffset(Int32Rect drawRect, int dx, int dy)
        {
            return _renderer.GetBoundsForOffset(drawRect, dx, dy);
        }

        private void _FlushPixels(RenderUpdateEventArgs e)
        {
            var colorTable = ColorTable.Rainbow;
            var countColors = colorTable.Count;

            // Reducing the offset modulo the table size keeps iterations + offset from growing
            // beyond what the colour index needs.
            var offset = Settings.ColorOffset % countColors;

            int xMax, yMax, x, y, iterations, colorIndex;
            Color color;
            int writeOffset;

            // This lock is shared with the bitmap setup in RenderAsync and with the Save methods.
            // It keeps Image from being replaced or saved while pixels are being written.
            lock (_lock)
            {
                // Updates that arrive before a bitmap exists are dropped.
                if (Image == null)
                    return;

                Image.Lock();

                try
                {
                    xMax = e.Invalid.X + e.Invalid.Width;
                    yMax = e.Invalid.Y + e.Invalid.Height;

                    for (y = e.Invalid.Y; y < yMax; y++)
                    {
                        for (x = e.Invalid.X; x < xMax; x++)
                        {
                            iterations = _renderer[x, y];
                            // The offset rotates the palette. With 16 colours, an offset of 3 and
                            // 14 iterations, the index is (14 + 3) % 16 = 1.
                            colorIndex = (iterations + offset) % countColors;

                            // Points that reach MaxIterations are treated as inside the set and
                            // drawn black. Only escaping points take a colour from the table.
                            color = iterations < Settings.MaxIterations ? colorTable[colorIndex] : Colors.Black;

                            // Four bytes per Pbgra32 pixel, so x = 10 writes bytes 40 to 43 of the
                            // row buffer.
                            writeOffset = x * 4;
                            _lineBuffer[writeOffset] = color.B;
                            _lineBuffer[writeOffset + 1] = color.G;
                            _lineBuffer[writeOffset + 2] = color.R;
                            _lineBuffer[writeOffset + 3] = color.A;
                        }

                        // The invalid columns are copied to BackBuffer + stride * y + 4 * X, so row
                        // y = 2 with a stride of 2400 starts 4800 bytes in.
                        Marshal.Copy(_lineBuffer, e.Invalid.X * 4, Image.BackBuffer + Image.BackBufferStride * y + e.Invalid.X * 4, e.Invalid.Width * 4);
                    }

                    // Only the updated rectangle is marked dirty, so WPF refreshes just that area
                    // when the bitmap is unlocked.
                    Image.AddDirtyRect(e.Invalid);
                }
                finally
                {
                    Image.Unlock();
                }
            }
        }

        private void _CheckDisposed()
        {
        }

        /// <summary>
        /// Saves the currently loaded image as a bitmap.
        /// </summary>
        /// <param name="path">The path to save the image to.</param>
        public void SaveBmp(string path)
        {
            lock (_lock) Image.SaveBmp(path);
        }

        /// <summary>
        /// Saves the currently loaded image as a PNG.
        /// </summary>
        /// <param name="path">The path to save the image to.</param>
        public void SavePng(string path)
        {
            lock (_lock) Image.SavePng(path);
        }

        /// <summary>
        /// Saves the currently loaded image as a Jpeg.
        /// </summary>
        /// <param name="path">The path to save the image to.</param>
        /// <param name="quality">
        /// The quality of the jpeg from 0 (lowest) to 100 (highest).
        /// </param>
        public void SaveJpeg(string path, int quality)
        {
            lock (_lock) Image.SaveJpeg(path, quality);
        }
    }
}
