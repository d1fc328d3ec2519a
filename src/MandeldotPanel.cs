/*
 * A WinForms panel that shows the image from a MandelbrotRenderer, scaled to fit and centered in
 * the client area, and turns mouse drags and zoom commands into new view bounds. Each change of
 * Settings may push the old bounds onto an undo stack, recomputes the zoom limit, starts a new
 * asynchronous render and raises SettingsChanged. While rendering, progress events are mapped from
 * image pixels to panel pixels so only the changed strip is repainted. A drag is recorded from
 * mouse down to mouse up, previewed as an outline or a shifted image, and then turned into bounds
 * by the renderer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using Harveyosity.Util;
using System.Collections.Generic;
using System.ComponentModel;

namespace Mandeldot {
    public class MandeldotPanel : Panel {
        private System.ComponentModel.IContainer components;

        private bool _rendering;
        private MandelbrotRenderer _renderer;
        private MandelbrotSettings _settings;
        /// <summary>
        /// Smallest bounds side that CanZoomIn still allows; recomputed from the image size by
        /// _UpdateZoomLimit.
        /// </summary>
        private double _minSide;

        /// <summary>Point where the drag started in drag mode, or null if not currently dragging.</summary>
        private Point? _ptDragStart;
        /// <summary>
        /// Current mouse position during a drag; it has meaning only while _ptDragStart has a
        /// value.
        /// </summary>
        private Point _ptDragCur;

        private DragMode _dragMode;

        /// <summary>
        /// Bounds in effect before each settings change that altered them, except changes made by
        /// UndoZoom; UndoZoom pops from here.
        /// </summary>
        private Stack<MandelbrotSquareBounds> _boundsHistory = new Stack<MandelbrotSquareBounds>();

        public MandeldotPanel() {
            InitializeComponent();

            // Double buffering keeps the many partial repaints during rendering and dragging from
            // flickering.
            DoubleBuffered = true;
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null)
                {
                    components.Dispose();
                }

                _DisposeRenderer();
            }
            base.Dispose(disposing);
        }

        public void SaveBmp(string path) {
            // The save methods need a renderer, which exists only after Render has run at least
            // once.
            _renderer.SaveBmp(path);
        }

        public void SavePng(string path) {
            _renderer.SavePng(path);
        }

        public void SaveJpeg(string path, int quality) {
            _renderer.SaveJpeg(path, quality);
        }

        public void Render() {
            _DisposeRenderer();
            _renderer = new MandelbrotRenderer(Settings);
            // ReSharper disable AccessToDisposedClosure
            _renderer.RenderUpdate += (sender, e) => {
                // Events from a renderer that a later Render call has replaced are ignored,
                // because the lambdas compare the sender with the current field.
                if (sender == _renderer) {
                    Rectangle drect = _GetDrawRect();
                    // Scale from image pixels to displayed pixels. For example, an 800x600 image
                    // drawn into a 400x300 rectangle gives 0.5, so an invalid strip at Y=100 with
                    // height 10 becomes Y=drect.Y+50 with height 5.
                    double parX = drect.Width / (double)_renderer.Settings.Size.Width;
                    double parY = drect.Height / (double)_renderer.Settings.Size.Height;
                    var corner = new Point(
                        drect.X + (int)(e.Invalid.X * parX + 0.5),
                        drect.Y + (int) (e.Invalid.Y * parY + 0.5)
                    );
                    var size = new Size(
                        (int) (e.Invalid.Width * parX + 0.5),
                        (int) (e.Invalid.Height * parY + 0.5)
                    );
                    var rect = new Rectangle(corner, size);
                    // The strip grows by 2 pixels above and below to cover rounding and the blur
                    // that bicubic scaling spreads across the strip edges.
                    rect.Inflate(0, 2);
                    Invalidate(rect);
                }
            };
            _renderer.Done += (sender, e) => {
                if (sender == _renderer) {
                    Invalidate();

                    Rendering = false;
                }
            };
            // ReSharper restore AccessToDisposedClosure
            _renderer.RenderAsync(Settings.ThreadCount);

            Invalidate();

            Rendering = true;
        }

        public void CancelRender() {
            if (_renderer != null)
            {
                _renderer.CancelRender();
            }
        }

        [Browsable(false)]
        public bool Rendering {
            get { return _rendering; }
            private set {
                // RenderingChanged is raised only when the value actually changes.
                if (value != _rendering) {
                    _rendering = value;
                    Misc.Raise(RenderingChanged, this);
                }
            }
        }

        [Browsable(false)]
        public bool CanUndoZoom => _boundsHistory.Count > 0;

        [Browsable(false)]
        public bool CanZoomOut => Settings.Bounds != MandelbrotSquareBounds.Default;

        [Browsable(false)]
        public bool CanZoomIn => Settings.Bounds.Side > _minSide;

        public void UndoZoom() {
            if (CanUndoZoom) {
                // Passing true keeps the popped bounds from being pushed back onto the history.
                _SetSettings(Settings.SetBounds(_boundsHistory.Pop()), true);
            }
        }

        public void ZoomOut2x() {
            if (CanZoomOut) {
                MandelbrotCenteredBounds curBounds = _settings.Bounds.ToCentered();

                // Doubles the radius but caps it at the default radius. With default radius R, a
                // radius of 0.3R becomes 0.6R, and 0.7R becomes R.
                double radius = Math.Min(MandelbrotCenteredBounds.Default.MinRadius, curBounds.MinRadius*2);

                // The center is clamped to within centerSlack of the default center so that the
                // enlarged view stays inside the default view. At full radius the slack is zero
                // and the view snaps back to the default.
                double centerSlack = MandelbrotCenteredBounds.Default.MinRadius - radius;
                double cr = Math.Max(MandelbrotCenteredBounds.Default.RealCenter - centerSlack, Math.Min(MandelbrotCenteredBounds.Default.RealCenter + centerSlack, curBounds.RealCenter)),
                       ci = Math.Max(MandelbrotCenteredBounds.Default.ImaginaryCenter - centerSlack, Math.Min(MandelbrotCenteredBounds.Default.ImaginaryCenter + centerSlack, curBounds.ImaginaryCenter));

                var newBounds = new MandelbrotCenteredBounds(cr, ci, radius);
                _SetNewBounds(newBounds);
            }
        }

        public void ZoomIn2x() {
            if (CanZoomIn) {
                MandelbrotCenteredBounds cb = _settings.Bounds.ToCentered();
                // Halves the radius, but never below half of _minSide.
                _SetNewBounds(new MandelbrotCenteredBounds(cb.RealCenter, cb.ImaginaryCenter, Math.Max(_minSide / 2d, cb.MinRadius / 2d)));
            }
        }

        private void _SetNewBounds(MandelbrotCenteredBounds newBounds) {
            // Goes through the Settings setter, so the history push, render and event all happen.
            Settings = Settings.SetBounds(newBounds.ToSquare());
        }

        private void _DisposeRenderer() {
            if (_renderer != null) {
                // Rendering is cleared before the old renderer is disposed, so listeners see
                // rendering stop.
                Rendering = false;
                _renderer.Dispose();
            }
        }

        [Browsable(false)]
        public MandelbrotSettings Settings {
            get {
                return _settings;
            }
            set {
                if (value != _settings) {
                    _SetSettings(value, false);
                }
            }
        }

        private void _SetSettings(MandelbrotSettings value, bool fromUndo)
        {
            // Bounds are pushed only when they change and the change is not an undo. The first
            // assignment has no previous settings to push.
            if (_settings != null && !fromUndo && _settings.Bounds != value.Bounds) {
                _boundsHistory.Push(_settings.Bounds);
            }

            _settings = value;
            _UpdateZoomLimit();
            Render();
            Misc.Raise(SettingsChanged, this);
        }

        private void _UpdateZoomLimit() {
            // Double.Epsilon is the smallest positive double. For an 800x600 image the limit is
            // 600 times that value.
            _minSide = Math.Min(_settings.Size.Width, _settings.Size.Height) * Double.Epsilon;
        }

        [Browsable(false)]
        public Size DisplaySize => _GetDrawRect().Size;

        public DragMode DragMode {
            get {
                return _dragMode;
            }
            set {
                if (value != _dragMode) {
                    // During a drag the old outline is invalidated before the switch and the new
                    // one after, so both areas get repainted.
                    if (_ptDragStart != null) {
                        _InvalidateForDrag();
                        _dragMode = value;
                        _InvalidateForDrag();
                    } else {
                        _dragMode = value;
                    }

                    Cursor = _dragMode == DragMode.Pan ? Cursors.Hand : Cursors.Cross;
                }
            }
        }

        [Category("Mandeldot"), SuppressMessage("ReSharper", "InvokeAsExtensionMethod")]
        public event EventHandler<EventArgs> RenderingChanged;
        [Category("Mandeldot"), SuppressMessage("ReSharper", "InvokeAsExtensionMethod")]
        public event EventHandler<EventArgs> SettingsChanged;

        protected override void OnMouseDown(MouseEventArgs e) {
            // A drag starts only once a renderer exists, because OnMouseUp calls renderer methods.
            if (_renderer != null) {
                _ptDragStart = _ptDragCur = e.Location;
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            if (_ptDragStart != null) {
                // Invalidates the outline at its old position, then at its new one.
                _InvalidateForDrag();
                _ptDragCur = e.Location;
                _InvalidateForDrag();
            }
            base.OnMouseMove(e);
        }

        private void _InvalidateForDrag() {
            if (_dragMode == DragMode.Pan) {
                // Panning moves the whole image, so the whole panel is repainted.
                Invalidate();
                return;
            }

            Rectangle rect = _GetDragRect();
            // DrawRectangle covers Width+1 by Height+1 pixels, so the rectangle is grown by one.
            // Removing the rectangle shrunk by 1 leaves a one-pixel frame as the region to
            // repaint.
            rect.Width++;
            rect.Height++;

            var rgn = new Region(rect);
            rect.Inflate(-1, -1);
            rgn.Exclude(rect);
            Invalidate(rgn);
            rgn.Dispose();
        }

        private Rectangle _GetDragRect() {
            var fromCenter = _dragMode == DragMode.FromCenter;
            Point pt1 = _ptDragStart.Value;
            int x1 = pt1.X;
            int x2 = _ptDragCur.X;
            int y1 = pt1.Y;
            int y2 = _ptDragCur.Y;

            // Sorts the corners so that x1<=x2 and y1<=y2 whatever the drag direction.
            if (x1 > x2) {
                int tmp = x1;
                x1 = x2;
                x2 = tmp;
            }

            if (y1 > y2) {
                int tmp = y1;
                y1 = y2;
                y2 = tmp;
            }

            var size = new Size(x2 - x1, y2 - y1);

            // The smaller drag dimension grows to match the image aspect ratio. With an 800x600
            // image (r1≈1.333) and a 200x100 drag (r2=2), r1<r2, so the height becomes 150. A
            // zero-height drag gives an infinite r2 and takes the same branch.
            double r1 = (double) _settings.Size.Width/_settings.Size.Height;
            double r2 = (double) size.Width/size.Height;

            size = r1 < r2
                ? new Size(size.Width, (int) (size.Width/r1 + 0.5))
                : new Size((int) (size.Height*r1 + 0.5), size.Height);

            Point loc;
            if (fromCenter) {
                // In FromCenter mode the start point is the center and size is the half extent. A
                // start at (300,200) with size 200x150 gives location (100,50) and size 400x300.
                loc = pt1 - size;
                size += size;
            }
            else {
                loc = new Point(x1, y1);
            }

            return new Rectangle(loc, size);
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            if (_ptDragStart != null) {
                // A click without movement changes nothing except clearing the drag.
                if (_ptDragStart.Value != _ptDragCur) {
                    MandelbrotSquareBounds bounds;

                    if (_dragMode != DragMode.Pan) {
                        // Select modes map the drag rectangle, relative to the drawn image
                        // rectangle, to new bounds.
                        bounds = _renderer.GetBoundsForSelectRect(_ToInt32Rect(_GetDrawRect()), _ToInt32Rect(_GetDragRect()));
                    }
                    else {
                        bounds = _renderer.GetBoundsForOffset(_ToInt32Rect(_GetDrawRect()), _ptDragCur.X - _ptDragStart.Value.X, _ptDragCur.Y - _ptDragStart.Value.Y);
                    }

                    Settings = Settings.SetBounds(bounds);
                    Render();
                }
                // Erases the drag preview while _ptDragStart still holds the drag state that
                // _InvalidateForDrag needs.
                _InvalidateForDrag();
                _ptDragStart = null;
            }
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs pe) {
            base.OnPaint(pe);
            _Draw(pe.Graphics);
        }

        private void _Draw(Graphics gfx) {
            if (_renderer != null) {
                Rectangle rect = _GetDrawRect();

                if (_ptDragStart != null && _dragMode == DragMode.Pan) {
                    // While panning, the image is drawn shifted by the drag offset as a preview.
                    rect.Offset(_ptDragCur.X - _ptDragStart.Value.X, _ptDragCur.Y - _ptDragStart.Value.Y);
                }

                gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
                gfx.SmoothingMode = SmoothingMode.HighQuality;

                _renderer.Draw(gfx, rect);

                if (_ptDragStart != null && _dragMode != DragMode.Pan) {
                    // The outline is drawn after the image so it lies on top.
                    gfx.DrawRectangle(Pens.White, _GetDragRect());
                }
            }
        }

        private Rectangle _GetDrawRect() {
            // Uses the smaller of the two scale factors so the whole image fits. A 1000x500 client
            // and an 800x600 image give min(1.25, 0.833), so the image is drawn at 667x500 with
            // x=166.
            double par = Math.Min((double) ClientSize.Width/Settings.Size.Width, (double) ClientSize.Height/Settings.Size.Height);

            int w = (int) (Settings.Size.Width*par + 0.5);
            int h = (int) (Settings.Size.Height*par + 0.5);

            return new Rectangle((ClientSize.Width - w)/2, (ClientSize.Height - h)/2, w, h);
        }

        /// <summary>
        /// Converts to the WPF Int32Rect that the renderer's bounds methods take.
        /// </summary>
        private static System.Windows.Int32Rect _ToInt32Rect(Rectangle rect) {
            return new System.Windows.Int32Rect(rect.X, rect.Y, rect.Width, rect.Height);
        }

        protected override void OnClientSizeChanged(EventArgs e) {
            // The drawn rectangle depends on the client size, so the whole panel is repainted.
            Invalidate();
            base.OnClientSizeChanged(e);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
