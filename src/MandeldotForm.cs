/*
 * Hosts a MandeldotPanel inside a scrolling panel, sends menu and keyboard commands to it, and
 * keeps render settings and view state in Properties.Settings. On load it restores the render
 * settings, falling back to MandelbrotSettings.Default if that throws. It then builds the
 * drag-mode and zoom menus and sizes the draw panel. With fit-to-window on, the panel is docked to
 * fill; otherwise it is sized to the image size times ViewScale, centred, and the window's
 * MaximumSize is capped to the exact size that shows it. Settings are saved when the form closes
 * and by a one-shot handler after each render starts.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Harveyosity.Util;
using Harveyosity.Util.Forms;
using Harveyosity.Util.Forms.Interop;

using Keys = System.Windows.Forms.Keys;

namespace Mandeldot
{
    public partial class MandeldotForm : Form
    {
        /// <summary>
        /// Preset view scales in ascending order. Each preset zoom menu item stores its index here
        /// as Tag, and _GetNextScale/_GetPreviousScale depend on the ascending order.
        /// </summary>
        private static readonly double[] _scaleValues = new[] { 0.25, 0.33, 0.5, 0.67, 0.75, 1, 1.5, 2 };
        private readonly ToolStripMenuItem[] _dragModeMenuItems;
        /// <summary>
        /// Drag mode chosen in the menu. The panel's DragMode differs from it only while Alt, Ctrl
        /// or Shift is held, and is reset to it afterwards.
        /// </summary>
        private DragMode _currentDragMode;
        /// <summary>
        /// True only between ResizeBegin and ResizeEnd. In fit-to-window mode, this lets a user's
        /// drag-resize update ViewScale while programmatic size changes do not.
        /// </summary>
        private bool _resizing;

        public MandeldotForm()
        {
            // Read before InitializeComponent because the designer's ClientSize assignment can
            // raise OnSizeChanged, which overwrites the stored WindowSize with the designer size.
            var size = Properties.Settings.Default.WindowSize;
            InitializeComponent();

            // Backspace, Enter and Esc are handled in OnKeyDown, so those items only display the
            // key text. The Ctrl+= and Ctrl+- strings replace the names shown for the
            // Oemplus/OemMinus shortcuts.
            undoZoomToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.Back;
            zoomImageOutToolStripMenuItem.ShortcutKeyDisplayString = "Backspace";
            zoomImageInToolStripMenuItem.ShortcutKeyDisplayString = "Enter";
            cancelRenderingToolStripMenuItem.ShortcutKeyDisplayString = "Esc";
            zoomViewInToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+=";
            zoomViewOutToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+-";

            // Setting Checked to true raises CheckedChanged, so a saved true value shows the
            // status strip and applies fit-to-window docking here. A saved false value matches the
            // designer default and raises nothing.
            showStatusToolStripMenuItem.Checked = Properties.Settings.Default.ShowStatus;
            fitToWindowToolStripMenuItem.Checked = Properties.Settings.Default.FitToWindow;

            // An empty size means no window size has been stored yet, so the designer size is
            // kept.
            if (!size.IsEmpty)
                Size = size;
            _dragModeMenuItems = new[] { fromCenterToolStripMenuItem, fromCornerToolStripMenuItem, panToolStripMenuItem };
        }

        #region Overrides

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                // Any exception from reading or parsing the stored values, such as a malformed
                // Bounds string, falls back to the default settings.
                drawPanel1.Settings = Properties.Settings.Default.UseDefault ? MandelbrotSettings.Default : _LoadSettings();
            }
            catch
            {
                drawPanel1.Settings = MandelbrotSettings.Default;
            }
            // Order matters: the menus are initialised first, and _SetDrawSize needs
            // drawPanel1.Settings, which was assigned just above.
            _InitDragModeMenu();
            _InitViewZoomMenu();
            _SetDrawSize();
            // With a fixed scale, the window is shrunk or grown to exactly fit the scaled image
            // plus the menu and status strips.
            if (!Properties.Settings.Default.FitToWindow)
                _FitWindowToImage();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // A modifier key released after focus is lost would not reach OnKeyUp, so the
            // temporary drag mode is undone here.
            drawPanel1.DragMode = _currentDragMode;
            base.OnLostFocus(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Back:
                    // Ctrl+Backspace is left to the Previous zoom shortcut.
                    if (!e.Control)
                    {
                        _DoZoomOut2x();
                        e.Handled = true;
                    }
                    break;
                case Keys.Return:
                    _DoZoomIn2x();
                    e.Handled = true;
                    break;
                case Keys.Escape:
                    drawPanel1.CancelRender();
                    e.Handled = true;
                    break;
                // Alt, Ctrl and Shift choose a temporary drag mode that lasts until the key is
                // released in OnKeyUp.
                case Keys.Menu: // Alt
                    drawPanel1.DragMode = DragMode.FromCenter;
                    e.Handled = true;
                    break;
                case Keys.ControlKey:
                    drawPanel1.DragMode = DragMode.FromCorner;
                    e.Handled = true;
                    break;
                case Keys.ShiftKey:
                    drawPanel1.DragMode = DragMode.Pan;
                    e.Handled = true;
                    break;
            }
            base.OnKeyDown(e);
        }

        private void _DoZoomOut2x()
        {
            if (drawPanel1.CanZoomOut)
                drawPanel1.ZoomOut2x();
        }

        private void _DoZoomIn2x()
        {
            if (drawPanel1.CanZoomIn)
            {
                drawPanel1.ZoomIn2x();
                // CanZoomIn is checked before and after the zoom, so the message appears only on
                // the zoom that reaches the limit.
                if (!drawPanel1.CanZoomIn)
                    MessageBox.Show("You have reached the limits of the numeric format used in this program. No smaller-scale details can be displayed.", "End Of Universe");
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.ShiftKey:
                case Keys.ControlKey:
                case Keys.Menu:
                    drawPanel1.DragMode = _currentDragMode;
                    break;
            }
            base.OnKeyUp(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _SaveSettings();
            base.OnFormClosed(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // With a fixed scale, the panel is re-centred and the cap is refreshed. In fit mode
            // during a user drag, ViewScale follows the fitted scale, the smaller axis ratio. For
            // example, a 800x500 panel showing a 1000x1000 image gives min(0.8, 0.5) = 0.5.
            if (!Properties.Settings.Default.FitToWindow)
                _AdjustWindowForResize();
            else if (_resizing)
                Properties.Settings.Default.ViewScale = Math.Min(drawPanel1.Width / (double)drawPanel1.Settings.Size.Width,
                                                                 drawPanel1.Height / (double)drawPanel1.Settings.Size.Height);
            Properties.Settings.Default.WindowSize = Size;
        }

        protected override void OnResizeBegin(EventArgs e)
        {
            _resizing = true;
            base.OnResizeBegin(e);
        }

        protected override void OnResizeEnd(EventArgs e)
        {
            _resizing = false;
            base.OnResizeEnd(e);
        }

        protected override void WndProc(ref Message message)
        {
            switch ((MessageId)message.Msg)
            {
                case MessageId.SysCommand:
                    // Maximize is intercepted before base handling so that MaximumSize is cleared
                    // first; otherwise the fixed-scale cap would stop the window from filling the
                    // screen.
                    switch (message.GetSysCommand())
                    {
                        case SysCommand.Maximize:
                            _SetMaximumSize(true);
                            break;
                    }
                    break;
            }
            base.WndProc(ref message);
        }

        #endregion

        #region Properties.Settings load / save

        private MandelbrotSettings _LoadSettings()
        {
            // Values come straight from stored settings; _ParseBounds may throw, and OnLoad
            // catches it.
            return new MandelbrotSettings(Properties.Settings.Default.Size, Properties.Settings.Default.MaxIterations, _ParseBounds(Properties.Settings.Default.Bounds), Properties.Settings.Default.Threads,
                Properties.Settings.Default.ColorOffset);
        }

        private void _SaveSettings()
        {
            var settings = drawPanel1.Settings;
            Properties.Settings.Default.Size = settings.Size;
            Properties.Settings.Default.MaxIterations = settings.MaxIterations;
            Properties.Settings.Default.Threads = settings.ThreadCount;
            Properties.Settings.Default.Bounds = _FormatBounds(settings.Bounds);
            Properties.Settings.Default.ColorOffset = settings.ColorOffset;
            // Clearing UseDefault makes the next start load these stored values instead of the
            // defaults.
            Properties.Settings.Default.UseDefault = false;
            Properties.Settings.Default.Save();
        }

        private static string _FormatBounds(MandelbrotSquareBounds bounds)
        {
            // Tab-separated and written in the invariant culture with 17 significant digits, so
            // _ParseBounds reads back the exact doubles.
            return string.Format(CultureInfo.InvariantCulture, "{0:G17}\t{1:G17}\t{2:G17}", bounds.RealMin, bounds.ImaginaryMin, bounds.Side);
        }

        private static MandelbrotSquareBounds _ParseBounds(string bounds)
        {
            // Expects three tab-separated invariant-culture numbers. Fewer fields throw
            // IndexOutOfRangeException and bad text throws FormatException; OnLoad catches both.
            string[] values = bounds.Split('\t');
            var invariant = CultureInfo.InvariantCulture;
            return new MandelbrotSquareBounds(double.Parse(values[0], NumberStyles.Float, invariant), double.Parse(values[1], NumberStyles.Float, invariant), double.Parse(values[2], NumberStyles.Float, invariant));
        }
        #endregion

        private void drawPanel1_RenderingChanged(object sender, EventArgs e)
        {
            var drawPanel = (MandeldotPanel)sender;
            renderToolStripMenuItem.Enabled = !drawPanel.Rendering;
            cancelRenderingToolStripMenuItem.Enabled = drawPanel.Rendering;
            saveImageAsToolStripMenuItem.Enabled = !drawPanel.Rendering;
            // On each render start, a one-second timer writes the elapsed time to the status
            // label. A self-removing handler disposes that timer, saves settings and detaches on a
            // following RenderingChanged, so each start gets its own timer and stopwatch.
            if (drawPanel.Rendering)
            {
                var timer = new Timer();
                var sw = new Stopwatch();
                EventHandler<EventArgs> renderChangedHandler = null;
                renderChangedHandler = (sender1, e1) =>
                {
                    timer.Dispose();
                    _SaveSettings();
                    drawPanel.RenderingChanged -= renderChangedHandler;
                };
                drawPanel.RenderingChanged += renderChangedHandler;
                timer.Interval = 1000;
                timer.Tick += (sender1, e1) => _FormatStatus(sw);
                timer.Start();
                sw.Start();
            }
        }

        private void _FormatStatus(Stopwatch sw)
        {
            // The label is visible only when the status strip is shown, but it is updated
            // regardless.
            toolStripStatusLabel1.Text = string.Format("Time: {0}    Threads: {1}", Misc.Format(sw.Elapsed), drawPanel1.Settings.ThreadCount);
        }

        private void drawPanel1_SettingsChanged(object sender, EventArgs e)
        {
            // Zoom command availability changes whenever the panel's settings change, for example
            // after a zoom or an undo.
            undoZoomToolStripMenuItem.Enabled = drawPanel1.CanUndoZoom;
            zoomImageInToolStripMenuItem.Enabled = drawPanel1.CanZoomIn;
            zoomImageOutToolStripMenuItem.Enabled = drawPanel1.CanZoomOut;
        }

        private void _SetDrawSize()
        {
            // Fit mode lets docking size the panel; otherwise the panel gets the fixed scaled
            // size. The maximum size is recomputed in both cases.
            if (Properties.Settings.Default.FitToWindow)
                drawPanel1.Dock = DockStyle.Fill;
            else
            {
                drawPanel1.Dock = DockStyle.None;
                _AdjustWindowForResize();
            }

            _SetMaximumSize(WindowState == FormWindowState.Maximized);
        }

        private void _AdjustWindowForResize()
        {
            // The panel is centred inside panel1 and clamped at 0, so a panel larger than the
            // viewport starts at the origin and AutoScroll scrolls it. The cap is skipped while
            // maximized so the window is not shrunk.
            drawPanel1.ClientSize = _GetScaledPanelSize();
            drawPanel1.Location = _GetPanelLocation();
            if (WindowState != FormWindowState.Maximized)
                _SetMaximumSize(false);
        }

        private Point _GetPanelLocation()
        {
            // Example: panel1 600 wide with a 500-wide draw panel gives x = 50; with a 700-wide
            // draw panel, x is clamped to 0.
            return new Point(Math.Max(0, (panel1.Width - drawPanel1.Width) / 2), Math.Max(0, (panel1.Height - drawPanel1.Height) / 2));
        }

        private Size _GetScaledPanelSize()
        {
            // Falls back to the stored Size because this can run from OnSizeChanged during
            // InitializeComponent, before OnLoad assigns drawPanel1.Settings.
            var size = drawPanel1 != null && drawPanel1.Settings != null
                        ? drawPanel1.Settings.Size
                        : Properties.Settings.Default.Size;
            // Adding .5 before truncating rounds positive values to the nearest integer; for
            // example, 333 × 0.67 = 223.11 becomes 223.
            return new Size((int)(size.Width * Properties.Settings.Default.ViewScale + .5),
                            (int)(size.Height * Properties.Settings.Default.ViewScale + .5));
        }

        private Size _GetExactClientSize()
        {
            var size = drawPanel1.Size;
            // Client height is the menu plus the draw panel plus the status strip only when
            // visible, so Visible must already be up to date when this is called.
            return new Size(size.Width, menuStrip1.Height + size.Height + (statusStrip1.Visible ? statusStrip1.Height : 0));
        }

        private Size _GetExactWindowSize()
        {
            // Adds the non-client border and title size (Size − ClientSize) to the exact client
            // size.
            return Size - ClientSize + _GetExactClientSize();
        }

        private void _SetMaximumSize(bool maximized)
        {
            if (WindowState == FormWindowState.Minimized) return;

            // An empty Size means no maximum limit, which is used when maximized or in fit mode.
            if (maximized || Properties.Settings.Default.FitToWindow)
            {
                MaximumSize = new Size();
                return;
            }

            var actualSize = _GetExactWindowSize();
            // Each dimension is kept at least MinimumSize so the cap never falls below the minimum
            // window size.
            MaximumSize = new Size(Math.Max(MinimumSize.Width, actualSize.Width), Math.Max(MinimumSize.Height, actualSize.Height));
        }

        private void renderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            drawPanel1.Render();
        }

        private void cancelRenderingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            drawPanel1.CancelRender();
        }

        private void saveImageAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog())
            {
                var bounds = drawPanel1.Settings.Bounds.ToCentered();
                dialog.Filter = "Windows Bitmap (*.bmp)|*.bmp|PNG (*.png)|*.png|JPEG (*.jpg, *.jpeg)|*.jpeg;*.jpg";
                dialog.Title = "Save Mandelbrot Image";
                // The suggested file name comes from the centred form of the current bounds.
                dialog.FileName = string.Format("{0}, {1}, {2} (centered)", bounds.RealCenter, bounds.ImaginaryCenter, bounds.MinRadius);
                if (Properties.Settings.Default.SavePath != "")
                    dialog.InitialDirectory = Properties.Settings.Default.SavePath;
                // SaveFormat 0 means no format has been stored yet. FilterIndex is 1-based: 1 is
                // BMP, 2 is PNG and 3 is JPEG, matching the switch below.
                if (Properties.Settings.Default.SaveFormat != 0)
                    dialog.FilterIndex = Properties.Settings.Default.SaveFormat;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // GetDirectoryName returns null for a root path, in which case the previous
                    // directory is kept.
                    Properties.Settings.Default.SavePath = Path.GetDirectoryName(dialog.FileName) ?? dialog.InitialDirectory;
                    Properties.Settings.Default.SaveFormat = dialog.FilterIndex;
                    switch (dialog.FilterIndex)
                    {
                        case 1:
                            drawPanel1.SaveBmp(dialog.FileName);
                            break;
                        case 2:
                            drawPanel1.SavePng(dialog.FileName);
                            break;
                        case 3:
                            // The path and format are already stored, but cancelling the quality
                            // dialog saves no image.
                            using (var jpg = new JpegQualityDialog())
                            {
                                jpg.Quality = Properties.Settings.Default.SaveJpegQuality;
                                if (jpg.ShowDialog(this) == DialogResult.OK)
                                {
                                    Properties.Settings.Default.SaveJpegQuality = jpg.Quality;
                                    drawPanel1.SaveJpeg(dialog.FileName, jpg.Quality);
                                }
                            }
                            break;
                    }
                }
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void previousZoomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            drawPanel1.UndoZoom();
        }

        private void zoomIn2xCtrlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _DoZoomIn2x();
        }

        private void zoomOut2xToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _DoZoomOut2x();
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var dialog = new OptionsDialog())
            {
                dialog.Settings = drawPanel1.Settings;
                dialog.CenteredBounds = Properties.Settings.Default.OptionsCenteredBounds;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    drawPanel1.Settings = dialog.Settings;
                    Properties.Settings.Default.OptionsCenteredBounds = dialog.CenteredBounds;
                    // The new settings may change the image size, so the draw panel and window cap
                    // are recomputed.
                    _SetDrawSize();
                }
            }
        }

        private void dragModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var menuItem = (ToolStripMenuItem)sender;
            // Tags hold DragMode values only after _InitDragModeMenu has converted them from
            // strings. The menu sets both the remembered mode and the active mode.
            _currentDragMode = drawPanel1.DragMode = (DragMode)menuItem.Tag;
            foreach (var item in _dragModeMenuItems)
                item.Checked = ReferenceEquals(menuItem, item);
        }

        private void zoomMenu_Click(object sender, EventArgs e)
        {
            // Unchecking raises fitToWindowToolStripMenuItem_Click, which writes the fitted scale
            // into ViewScale. The chosen preset must therefore be applied afterwards, or it would
            // be overwritten.
            fitToWindowToolStripMenuItem.Checked = false;
            _SetScale(_scaleValues[(int)((ToolStripMenuItem)sender).Tag]);
        }

        private void _UpdateViewZoomMenu()
        {
            bool anyChecked = false;
            // Only preset items have an int Tag. The Custom item's string Tag holds its default
            // text.
            foreach (ToolStripMenuItem item in zoomToolStripMenuItem.DropDownItems)
                if (item.Tag is int)
                {
                    // Exact double comparison is used. A scale taken from a preset, or a custom
                    // 33% giving 33/100.0 == 0.33, matches; a fitted scale usually does not.
                    item.Checked = _scaleValues[(int)item.Tag] == Properties.Settings.Default.ViewScale;
                    if (item.Checked)
                        anyChecked = true;
                }

            customToolStripMenuItem.Checked = !anyChecked;
            // When no preset matches, the Custom item shows the current percentage; for example,
            // 0.4 shows "&Custom (40%)...".
            customToolStripMenuItem.Text = anyChecked
                                               ? (string)customToolStripMenuItem.Tag
                                               : string.Format("&Custom ({0}%)...",
                                                               (int)(Properties.Settings.Default.ViewScale * 100 + .5));
        }

        private void zoomViewInToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _SetScale(_GetNextScale());
        }

        private void zoomViewOutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _SetScale(_GetPreviousScale());
        }

        private void _SetScale(double scale)
        {
            Properties.Settings.Default.ViewScale = scale;
            _SetDrawSize();
        }

        private double _GetNextScale()
        {
            // Below 0.25, the scale steps by 0.05 up to 0.25; from 2 upward, it steps by 1. In
            // between, it returns the first larger preset. Examples: 0.1 gives 0.15, 0.6 gives
            // 0.67, and 2 gives 3.
            if (Properties.Settings.Default.ViewScale < _scaleValues[0])
                return Math.Min(_scaleValues[0], Properties.Settings.Default.ViewScale + .05);
            if (Properties.Settings.Default.ViewScale >= _scaleValues[_scaleValues.Length - 1])
                return Properties.Settings.Default.ViewScale + 1;

            foreach (var value in _scaleValues)
                if (Properties.Settings.Default.ViewScale < value)
                    return value;

            throw new ApplicationException("Failed to find next scale value. Should never happen!");
        }

        private double _GetPreviousScale()
        {
            // Mirror of _GetNextScale. At or below 0.25, the scale steps down by 0.05 with a floor
            // of 0.05. Above 2, it steps down by 1 but not below 2. Otherwise it returns the
            // largest smaller preset. Examples: 3.5 gives 2.5, 2.5 gives 2, and 0.7 gives 0.67.
            if (Properties.Settings.Default.ViewScale <= _scaleValues[0])
                return Math.Max(.05, Properties.Settings.Default.ViewScale - .05);
            if (Properties.Settings.Default.ViewScale > _scaleValues[_scaleValues.Length - 1])
                return Math.Max(_scaleValues[_scaleValues.Length - 1], Properties.Settings.Default.ViewScale - 1);

            foreach (var value in _scaleValues.Reverse())
                if (Properties.Settings.Default.ViewScale > value)
                    return value;

            throw new ApplicationException("Failed to find previous scale value. Should never happen!");
        }

        private void fitToWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var ctrl = (ToolStripMenuItem)sender;
            Properties.Settings.Default.FitToWindow = ctrl.Checked;
            // When fit is turned off, the current fitted scale becomes ViewScale so the image
            // keeps its displayed size. The panel size is read before _SetDrawSize undocks it.
            if (!Properties.Settings.Default.FitToWindow)
                Properties.Settings.Default.ViewScale = Math.Min(drawPanel1.Width / (double)drawPanel1.Settings.Size.Width,
                                                                 drawPanel1.Height / (double)drawPanel1.Settings.Size.Height);
            _SetDrawSize();
        }

        private void fitWindowToImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _FitWindowToImage();
        }

        private void _FitWindowToImage()
        {
            // A maximized window is restored to Normal after the exact client size is set.
            ClientSize = _GetExactClientSize();
            if (WindowState == FormWindowState.Maximized)
                WindowState = FormWindowState.Normal;
        }

        private void showStatusToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            var ctrl = (ToolStripMenuItem)sender;
            // The visibility check skips redundant resizing. When the strip is shown, the cap is
            // raised before growing so the old MaximumSize does not clamp the new client size.
            // When it is hidden, the client shrinks first and then the cap is tightened.
            if (statusStrip1.Visible != ctrl.Checked)
            {
                statusStrip1.Visible = ctrl.Checked;
                if (statusStrip1.Visible)
                {
                    _SetMaximumSize(WindowState == FormWindowState.Maximized);
                    ClientSize = _GetExactClientSize();
                }
                else
                {
                    ClientSize = _GetExactClientSize();
                    _SetMaximumSize(WindowState == FormWindowState.Maximized);
                }
            }
            Properties.Settings.Default.ShowStatus = ctrl.Checked;
        }

        private void _InitDragModeMenu()
        {
            // The designer stores enum names as string Tags; this parses each one into a DragMode
            // once. A second run would fail casting a DragMode Tag to string.
            _currentDragMode = drawPanel1.DragMode;
            foreach (var ctrl in _dragModeMenuItems)
            {
                var mode = (DragMode)Enum.Parse(typeof(DragMode), (string)ctrl.Tag);
                ctrl.Tag = mode;
                ctrl.Checked = _currentDragMode == mode;
            }
        }

        private void _InitViewZoomMenu()
        {
            for (int i = 0; i < _scaleValues.Length; ++i)
            {
                // Presets are inserted at indexes 0 to 7, ahead of Custom. The text truncates, so
                // 0.33 shows "33%" and 1.5 shows "150%". The Tag is the index into _scaleValues
                // that zoomMenu_Click uses.
                var item = new ToolStripMenuItem(string.Concat((int)(_scaleValues[i] * 100), "%"), null, zoomMenu_Click) { Tag = i };
                item.Checked = _scaleValues[i] == Properties.Settings.Default.ViewScale;
                zoomToolStripMenuItem.DropDownItems.Insert(i, item);
            }
        }

        private void customToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var dialog = new CustomScaleDialog())
            {
                // The dialog works in whole percent; for example, a ViewScale of 0.667 is shown as
                // 67. Fit is unchecked before applying, for the same reason as in zoomMenu_Click.
                dialog.ViewScale = (int)(Properties.Settings.Default.ViewScale * 100 + .5);
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    fitToWindowToolStripMenuItem.Checked = false;
                    _SetScale(dialog.ViewScale / 100.0);
                }
            }
        }

        private void zoomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Wired to DropDownOpening, so the check marks and Custom text are refreshed every
            // time the menu opens.
            _UpdateViewZoomMenu();
        }
    }
}
