using System;
using System.Windows;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using Harveyosity.Util;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Mandeldot
{
    public class RenderUpdateEventArgs : EventArgs
    {
        public Int32Rect Invalid { get; private set; }

        public RenderUpdateEventArgs(Int32Rect invalid)
        {
            this.Invalid = invalid;
        }
    }

    /// <summary>
    /// Renders the Mandelbrot set into a buffer of iteration counts, one row per work item. Rows
    /// already finished are kept between renders while the settings stay equal. The rows are
    /// also coloured into an image as they are reported, for drawing and saving.
    /// </summary>
    public sealed class MandelbrotRenderer : IDisposable
    {
        private struct RectangleD : IEquatable<RectangleD>
        {
            public double X { get; private set; }
            public double Y { get; private set; }
            public double Width { get; private set; }
            public double Height { get; private set; }

            public double Left { get { return this.X; } }
            public double Top { get { return this.Y; } }
            public double Right { get; private set; }
            public double Bottom { get; private set; }

            public RectangleD(double x, double y, double width, double height) : this()
            {
                this.X = x;
                this.Y = y;
                this.Width = width;
                this.Height = height;
                this.Right = this.X + this.Width;
                this.Bottom = this.Y + this.Height;
            }

            #region Equals / GetHashCode

            public bool Equals(RectangleD other)
            {
                return
                    this.X == other.X &&
                    this.Y == other.Y &&
                    this.Width == other.Width &&
                    this.Height == other.Height;
            }

            public override bool Equals(object obj)
            {
                return obj is RectangleD && this.Equals((RectangleD)obj);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    int hashCode = this.X.GetHashCode();
                    hashCode = hashCode * 37 + this.Y.GetHashCode();
                    hashCode = hashCode * 37 + this.Width.GetHashCode();
                    hashCode = hashCode * 37 + this.Height.GetHashCode();
                    return hashCode;
                }
            }

            #endregion
        }

        public event EventHandler<RenderUpdateEventArgs> RenderUpdate;

        /// <summary>
        /// Raised on the thread that called RenderAsync when a render ends, finished or cancelled.
        /// </summary>
        public event EventHandler<EventArgs> Done;

        /// <summary>
        /// The output settings of this MandelbrotRenderer. These settings are *not* the same settings that
        /// are being used to draw the screen at the moment.
        /// </summary>
        public MandelbrotSettings Settings { get; set; }

        /// <summary>
        /// Create a new MandelbrotRenderer with the settings specified.
        /// </summary>
        /// <param name="settings">The settings for this MandelbrotRenderer.</param>
        public MandelbrotRenderer(MandelbrotSettings settings)
        {
            this.Settings = settings;
        }

        /// <summary>
        /// Get the cached data for a pixel position. If the position is invalid, an IndexOutOfRangeException
        /// will be thrown.
        /// </summary>
        public int this[int x, int y]
        {
            // Holds the iteration count for the pixel: the escape step, or MaxIterations if the
            // point never escaped.
            get { return _computeBuffer[x, y]; }
        }


        /// <summary>
        /// Start computing the mandelbrot renderer using the specified number of tasks.
        /// </summary>
        /// <param name="threadCount">The number of tasks render with.</param>
        public Task RenderAsync(int threadCount)
        {
            if (threadCount < 1)
                throw new ArgumentOutOfRangeException("threadCount", "Must pass a positive number for threadCount");

            // While a render is running, its task is returned instead of starting a second one.
            var tempTask = _renderTask;
            if (tempTask == null)
            {
                tempTask = this._RenderAsync(threadCount);
                // The task is stored only if it is still running. A render that finished
                // synchronously (the early return) has already run its finally block, and storing
                // it would leave a finished task behind.
                if (!tempTask.IsCompleted)
                    _renderTask = tempTask;
            }

            return tempTask;
        }

        /// <summary>
        /// Wait for the render to finish.
        /// </summary>
        public async Task WaitForRenderDone()
        {
            try
            {
                if (_renderTask != null)
                    await _renderTask;
            }
            catch (OperationCanceledException) { }
        }

        private async Task _RenderAsync(int taskCount)
        {
            // Settings are copied so that edits to Settings during the render do not reach the
            // worker tasks.
            var oldSettings = _currentRenderSettings;
            this._currentRenderSettings = new MandelbrotSettings(this.Settings);
            // True when the new settings equal the previous ones.
            bool settingsUnchanged = oldSettings == _currentRenderSettings;
            bool renderComplete = _rowIsComplete != null && _rowIsComplete.All(b => b);

            // Do nothing if the renderers are the same and it's complete
            if (settingsUnchanged && renderComplete)
            {
                // Nothing to compute, so the whole image is reported invalid so it can be redrawn
                // from the buffer.
                RenderUpdate.Raise(this, new RenderUpdateEventArgs(new Int32Rect(0, 0,
                    (int)_currentRenderSettings.Size.Width, (int)_currentRenderSettings.Size.Height)));

                return;
            }

            // Do some pre-render work
            _drawBounds = _GetDrawBounds();

            if (_computeBuffer == null || _computeBuffer.GetLength(0) != _currentRenderSettings.Size.Width ||
                _computeBuffer.GetLength(1) != _currentRenderSettings.Size.Height)
            {
                _computeBuffer = new int[(int)_currentRenderSettings.Size.Width, (int)_currentRenderSettings.Size.Height];
                _rowIsComplete = new bool[(int)_currentRenderSettings.Size.Height];
            }
            else if (!settingsUnchanged)
            {
                // If the settings changed, the rows that have already been computed are no longer valid
                for (int i = 0; i < _rowIsComplete.Length; i++) _rowIsComplete[i] = false;
            }

            // Progress posts each report through the SynchronizationContext captured here, so
            // RenderUpdate handlers run on the thread that called RenderAsync rather than on the
            // workers.
            IProgress<RenderUpdateEventArgs> progress =
                new Progress<RenderUpdateEventArgs>(e =>
                {
                    _FillImage(e.Invalid);
                    this.RenderUpdate.Raise(this, e);
                });

            try
            {
                _renderCancel = new CancellationTokenSource();
                await _RunRenderTasksAsync(taskCount, progress, _renderCancel.Token);
            }
            finally
            {
                _renderCancel.Dispose();
                _renderCancel = null;
                _renderTask = null;
                Misc.Raise(Done, this);
            }
        }

        /// <summary>
        /// Stop the current render immediately. This halts all threads and cancels the render.
        /// The thread that had called RenderAsync will throw an OperationCanceledException at this point.
        /// Returns whether or not there was a current render to begin with.
        /// </summary>
        public bool CancelRender()
        {
            if (_renderCancel != null)
            {
                _renderCancel.Cancel();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Cancels a running render and frees the image.
        /// </summary>
        public void Dispose()
        {
            CancelRender();
            lock (_imageLock)
            {
                _disposed = true;
                if (_image != null)
                {
                    _image.Dispose();
                    _image = null;
                }
            }
        }

        /// <summary>
        /// Draws the image rendered so far, scaled into the rectangle.
        /// </summary>
        public void Draw(Graphics gfx, Rectangle rect)
        {
            lock (_imageLock)
            {
                if (_image != null)
                    gfx.DrawImage(_image, rect);
            }
        }

        public void SaveBmp(string path)
        {
            lock (_imageLock) _image.Save(path, ImageFormat.Bmp);
        }

        public void SavePng(string path)
        {
            lock (_imageLock) _image.Save(path, ImageFormat.Png);
        }

        /// <param name="quality">The quality of the jpeg from 0 (lowest) to 100 (highest).</param>
        public void SaveJpeg(string path, int quality)
        {
            var codec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
            using (var parameters = new EncoderParameters(1))
            {
                parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
                lock (_imageLock) _image.Save(path, codec, parameters);
            }
        }


        /// <summary>
        /// Get the complex bounds for the screen pixel offset dx, dy.
        /// </summary>
        public MandelbrotSquareBounds GetBoundsForOffset(Int32Rect drawRect, int dx, int dy)
        {
            // Converts a pixel drag into complex units. Dragging right lowers RealMin so the image
            // follows the pointer. Screen y grows downward while the imaginary axis grows upward,
            // hence +ddy.
            double ddx = (double)dx / drawRect.Width * _drawBounds.Width;
            double ddy = (double)dy / drawRect.Height * _drawBounds.Height;

            var settingsBounds = this.Settings.Bounds;
            return new MandelbrotSquareBounds(settingsBounds.RealMin - ddx,
                this.Settings.Bounds.ImaginaryMin + ddy, settingsBounds.Side);
        }

        /// <summary>
        /// Gets the updated bounds for the selection screen-space rectangle passed.
        /// </summary>
        public MandelbrotSquareBounds GetBoundsForSelectRect(Int32Rect drawRect, Int32Rect selectRect)
        {
            double newScreenBottom = (drawRect.Y + drawRect.Height) - (selectRect.Y + selectRect.Height);
            double newLeft = _drawBounds.X + (double)(selectRect.X - drawRect.X) / drawRect.Width * _drawBounds.Width;
            double newYMin = _drawBounds.Y + newScreenBottom / drawRect.Height * _drawBounds.Height;
            double newWidth = (double)selectRect.Width / drawRect.Width * _drawBounds.Width;
            double newHeight = (double)selectRect.Height / drawRect.Height * _drawBounds.Height;

            double selectWidthRatio = newWidth / _drawBounds.Width;
            double selectHeightRatio = newHeight / _drawBounds.Height;
            // The selection is widened along whichever axis it is relatively shorter in, so the
            // result covers the whole selection. For example, a selection 50% of the width and 25%
            // of the height gets its height grown to 50%, centred on the original.
            if (selectWidthRatio > selectHeightRatio)
            {
                // Scale height up
                double newRealHeight = _drawBounds.Height * selectWidthRatio;
                newYMin -= (newRealHeight - newHeight) / 2;
                newHeight = newRealHeight;
            }
            else
            {
                // Scale width up
                double newRealWidth = _drawBounds.Width * selectHeightRatio;
                newLeft -= (newRealWidth - newWidth) / 2;
                newWidth = newRealWidth;
            }

            // newWidth should be equal to newHeight
            if (newWidth < newHeight)
                return new MandelbrotSquareBounds(newLeft, newYMin + (newHeight - newWidth) / 2, newWidth);
            else
                return new MandelbrotSquareBounds(newLeft + (newWidth - newHeight) / 2, newYMin, newHeight);
        }


        private Task _RunRenderTasksAsync(int taskCount,
            IProgress<RenderUpdateEventArgs> progress, CancellationToken cancelToken)
        {
            string time = DateTime.UtcNow.ToString("HH:mm:ss");
            // Starts at -1 so the first Interlocked.Increment hands out row 0.
            _y = -1;

            var tasks = new Task[taskCount];
            for (int i = 0; i < taskCount; i++)
            {
                string threadName = time + " [" + i + "]";
                tasks[i] = Task.Run(() => _RunTask(progress, cancelToken, threadName));
            }

            return Task.WhenAll(tasks);
        }


        private int _y;
        private MandelbrotSettings _currentRenderSettings;

        private Task _renderTask;
        private CancellationTokenSource _renderCancel;

        private int[,] _computeBuffer;
        private bool[] _rowIsComplete;
        private RectangleD _drawBounds;

        private readonly object _imageLock = new object();
        private Bitmap _image;
        private bool _disposed;

        /// <summary>
        /// A rainbow of 16 hues from red through violet, as ARGB values.
        /// </summary>
        private static readonly int[] _rainbow = Enumerable.Range(0, 16).Select(i => _HueToArgb(i * 6.0 / 16)).ToArray();

        private void _RunTask(IProgress<RenderUpdateEventArgs> progress, CancellationToken cancelToken, string threadName)
        {
            // Pool threads are reused and a thread's Name can be set only once, so a second
            // assignment would throw.
            if (Thread.CurrentThread.Name == null)
                Thread.CurrentThread.Name = threadName;

            var oldPriority = Thread.CurrentThread.Priority;
            try
            {
                // We want to render in the background at the lowest possible priority.
                // Otherwise if it's rendering on the same thread as the UI dispatcher, it stalls the whole app.
                Thread.CurrentThread.Priority = ThreadPriority.BelowNormal;

                while (true)
                {
                    // Each row index goes to exactly one task. Indexes past the last row end that
                    // task.
                    int y = Interlocked.Increment(ref _y);
                    if (y >= _currentRenderSettings.Size.Height)
                        return;

                    // Rows that have been rendered already are skipped; only the update is reported for them.
                    if (!_rowIsComplete[y])
                    {
                        // Main loop
                        for (int x = 0; x < _currentRenderSettings.Size.Width; x++)
                        {
                            var c = _ComplexForPoint(x, y);
                            _computeBuffer[x, y] = _IterateComplex(c, _currentRenderSettings.MaxIterations);

                            // Cancellation is checked per pixel. An interrupted row is never
                            // marked complete, so a later render recomputes it.
                            cancelToken.ThrowIfCancellationRequested();
                        }

                        // Mark the row as complete so we don't bother redoing it
                        _rowIsComplete[y] = true;
                    }

                    progress.Report(new RenderUpdateEventArgs(new Int32Rect(0, y,
                        (int)_currentRenderSettings.Size.Width, 1)));
                }
            }
            finally
            {
                // Restored because the pool thread goes back to other work.
                Thread.CurrentThread.Priority = oldPriority;
            }
        }


        /// <summary>
        /// Colours the reported rows from the iteration buffer, as WpfBitmapRenderShim colours its
        /// bitmap: the rainbow rotated by ColorOffset, and black where a point reached
        /// MaxIterations.
        /// </summary>
        private void _FillImage(Int32Rect invalid)
        {
            var settings = _currentRenderSettings;
            int width = (int)settings.Size.Width, height = (int)settings.Size.Height;
            int offset = settings.ColorOffset % _rainbow.Length;

            lock (_imageLock)
            {
                // Reports still queued when the renderer is disposed are dropped.
                if (_disposed)
                    return;

                if (_image == null || _image.Width != width || _image.Height != height)
                {
                    if (_image != null)
                        _image.Dispose();
                    _image = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                }

                var data = _image.LockBits(new Rectangle(invalid.X, invalid.Y, invalid.Width, invalid.Height),
                    ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                try
                {
                    var row = new int[invalid.Width];
                    for (int y = 0; y < invalid.Height; y++)
                    {
                        for (int x = 0; x < invalid.Width; x++)
                        {
                            int iterations = _computeBuffer[invalid.X + x, invalid.Y + y];
                            row[x] = iterations < settings.MaxIterations
                                ? _rainbow[(iterations + offset) % _rainbow.Length]
                                : Color.Black.ToArgb();
                        }

                        Marshal.Copy(row, 0, data.Scan0 + data.Stride * y, row.Length);
                    }
                }
                finally
                {
                    _image.UnlockBits(data);
                }
            }
        }

        /// <summary>
        /// A fully saturated colour for a hue from 0 (red) to 6 (red again).
        /// </summary>
        private static int _HueToArgb(double hue)
        {
            Func<int, int> channel = k =>
            {
                double n = (k + hue) % 6;
                return (int)(255 * (1 - Math.Max(0, Math.Min(1, Math.Min(n, 4 - n)))));
            };
            return Color.FromArgb(channel(5), channel(3), channel(1)).ToArgb();
        }

        #region Private utils: point <-> complex conversion, complex iteration

        private RectangleD _GetDrawBounds()
        {
            var settings = _currentRenderSettings;

            double aspect = settings.Size.Width / settings.Size.Height;
            double left, yMin, width, height;
            // Expands the square bounds along the longer screen axis, keeping the square centred.
            // For example, 1024x512 gives an aspect of 2: the width becomes 2*Side and the left
            // edge moves by Side/2.
            if (aspect < 1)
            {
                width = settings.Bounds.Side;
                height = settings.Bounds.Side / aspect;
                left = settings.Bounds.RealMin;
                yMin = settings.Bounds.ImaginaryMin - (height - settings.Bounds.Side) / 2;
            }
            else
            {
                width = settings.Bounds.Side * aspect;
                height = settings.Bounds.Side;
                left = settings.Bounds.RealMin - (width - settings.Bounds.Side) / 2;
                yMin = settings.Bounds.ImaginaryMin;
            }

            return new RectangleD(left, yMin, width, height);
        }

        private ComplexDouble _ComplexForPoint(int x, int y)
        {
            double real = x / _currentRenderSettings.Size.Width * _drawBounds.Width + _drawBounds.X;
            // Row 0 is the top of the screen and maps to the highest imaginary value. With a
            // height of 512, row 511 maps to _drawBounds.Y.
            double imaginary = (_currentRenderSettings.Size.Height - y - 1) / _currentRenderSettings.Size.Height *
                _drawBounds.Height + _drawBounds.Y;

            return new ComplexDouble(real, imaginary);
        }

        private int _IterateComplex(ComplexDouble c, int maxIterations)
        {
            // z starts at c, which is the result of one step from 0.
            var z = c;
            for (int i = 0; i < maxIterations; i++)
            {
                // Once |z|^2 > 4 (|z| > 2), the point escapes. The step at which that happened is
                // returned.
                if (z.Real * z.Real + z.Imaginary * z.Imaginary > 4) return i;

                double real = z.Real * z.Real - z.Imaginary * z.Imaginary;
                double imaginary = z.Imaginary * z.Real * 2;
                z = new ComplexDouble(real + c.Real, imaginary + c.Imaginary);
            }
            return maxIterations;
        }

        #endregion
    }
}
