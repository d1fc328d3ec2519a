/*
 * Main window of a Mandelbrot viewer. It keeps view state (drag mode, view scale and the two fit
 * modes) in dependency properties that are saved to application settings, and it creates a
 * WpfBitmapRenderShim on Loaded that does the rendering and saving. Commands, zoom steps and mouse
 * drags each produce new square bounds, which are assigned as new shim Settings. Every change the
 * shim reports goes through wpfBitmapRenderShim_PropertyChanged, which records undo history,
 * updates zoom availability and queues a deferred save that cancels and restarts rendering. The
 * displayed scale comes from a MultiBinding into EffectiveViewScale, and the previous and next
 * zoom steps in the "zoomValues" resource are derived from it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Harveyosity.Util;
using Harveyosity.Util.Wpf;
using Microsoft.Win32;

namespace Mandeldot
{
  /// <summary>
  /// Interaction logic for MainWindow.xaml
  /// </summary>
  partial class MainWindow : Window
  {
    /// <summary>
    /// The default comes from saved settings, or default(DragMode) when none is stored. The coerce
    /// callback lets a held modifier key replace the effective value without touching the base
    /// value that the menu commands set.
    /// </summary>
    public static readonly DependencyProperty DragModeProperty = DependencyProperty.Register(
      nameof(DragMode),
      typeof(DragMode),
      typeof(MainWindow),
      new PropertyMetadata(Mandeldot.Properties.Settings.Default.DragMode ?? default(DragMode),
                           _OnDragModeChanged,
                           _OnCoerceDragMode));

    /// <summary>
    /// The default comes from saved settings. The change callback switches SizeToContent and
    /// ResizeMode and persists the new value.
    /// </summary>
    public static readonly DependencyProperty FitWindowToImageProperty = DependencyProperty.Register(
      nameof(FitWindowToImage),
      typeof(bool),
      typeof(MainWindow),
      new PropertyMetadata(Mandeldot.Properties.Settings.Default.FitWindowToImage, _OnFitWindowToImageChanged));

    /// <summary>
    /// Starts false and is recomputed from each new render bounds in
    /// wpfBitmapRenderShim_PropertyChanged. The zoom-out command's CanExecute handler reads it.
    /// </summary>
    public static readonly DependencyProperty CanZoomRenderOutProperty = DependencyProperty.Register(
      nameof(CanZoomRenderOut),
      typeof(bool),
      typeof(MainWindow),
      new PropertyMetadata(false));

    /// <summary>
    /// Starts true and is recomputed from each new render bounds by comparing the side with
    /// _minSide. It gates the zoom-in render command.
    /// </summary>
    public static readonly DependencyProperty CanZoomRenderInProperty = DependencyProperty.Register(
      nameof(CanZoomRenderIn),
      typeof(bool),
      typeof(MainWindow),
      new PropertyMetadata(true));

    /// <summary>
    /// The scale the user chose. While FitImageToWindow is on, the displayed scale can differ from
    /// it, and EffectiveViewScale reports that displayed scale.
    /// </summary>
    public static readonly DependencyProperty ViewScaleProperty = DependencyProperty.Register(
      nameof(ViewScale),
      typeof(double),
      typeof(MainWindow),
      new PropertyMetadata(Mandeldot.Properties.Settings.Default.ViewScale, _OnViewScaleChanged));

    public static readonly DependencyProperty FitImageToWindowProperty = DependencyProperty.Register(
      nameof(FitImageToWindow),
      typeof(bool),
      typeof(MainWindow),
      new PropertyMetadata(Mandeldot.Properties.Settings.Default.FitImageToWindow, _OnFitImageToWindowChanged));

    /// <summary>
    /// Nearest entry of _zoomValues below EffectiveViewScale, or null if there is none. Set only by
    /// _EnsurePreviousNextViewScale.
    /// </summary>
    public static readonly DependencyProperty PreviousZoomScaleProperty = DependencyProperty.Register(
      nameof(PreviousZoomScale),
      typeof(double?),
      typeof(MainWindow));

    /// <summary>
    /// Nearest entry of _zoomValues above EffectiveViewScale, or null if there is none. Set only by
    /// _EnsurePreviousNextViewScale.
    /// </summary>
    public static readonly DependencyProperty NextZoomScaleProperty = DependencyProperty.Register(
      nameof(NextZoomScale),
      typeof(double?),
      typeof(MainWindow));

    /// <summary>
    /// Target of the MultiBinding set in the constructor. It is recomputed whenever ViewScale or
    /// viewbox1's actual size changes.
    /// </summary>
    public static readonly DependencyProperty EffectiveViewScaleProperty = DependencyProperty.Register(
      nameof(EffectiveViewScale),
      typeof(double),
      typeof(MainWindow));

    /// <summary>
    /// Undo stack of earlier render bounds. An entry is pushed only when a Settings change alters
    /// the bounds, and an entry is popped by the undo command.
    /// </summary>
    private readonly Stack<MandelbrotSquareBounds> _boundsHistory = new Stack<MandelbrotSquareBounds>();

    /// <summary>
    /// Null until mainWindow1_Loaded creates it, so handlers that read it depend on Loaded having
    /// run.
    /// </summary>
    private WpfBitmapRenderShim _renderShim;
    /// <summary>
    /// _EnsurePreviousNextViewScale walks this array from the start and stops at the first entry
    /// above the current scale, so it expects ascending order and at least one entry.
    /// </summary>
    private readonly double[] _zoomValues;
    /// <summary>
    /// Non-null only while Shift, Ctrl or Alt is held. _OnCoerceDragMode returns it in place of the
    /// base DragMode.
    /// </summary>
    private DragMode? _dragModeOverride;
    /// <summary>
    /// Smallest square side allowed when zooming in. It is recomputed on each Settings change as
    /// the image's shorter dimension times double.Epsilon.
    /// </summary>
    private double _minSide;
    /// <summary>
    /// True from the moment a save is queued until the queued callback runs. Further
    /// _QueueSettingsSave calls in that window do nothing, including any restartRendering they
    /// pass.
    /// </summary>
    private bool _settingsDirty;
    /// <summary>
    /// Lets _RenderAsync tell a cancel from the Cancel command apart from a cancel caused by a
    /// settings restart.
    /// </summary>
    private bool _renderCanceledByUser;
    /// <summary>
    /// Non-null from mouse down until mouse capture is lost. Its presence marks a drag in progress.
    /// </summary>
    private MouseDrag _mouseDrag;

    public MainWindow()
    {
      InitializeComponent();

      // Set after InitializeComponent because the binding refers to viewbox1 and contentGrid,
      // which are created there.
      _SetViewboxEffectiveViewScaleBinding(this, EffectiveViewScaleProperty);

      Width = Mandeldot.Properties.Settings.Default.WindowSize.Width;
      Height = Mandeldot.Properties.Settings.Default.WindowSize.Height;
      // Has to be loaded before _OnViewScaleChangedImpl runs on the next line, because that method
      // indexes this array.
      _zoomValues = (double[])FindResource("zoomValues");

      // Property change callbacks do not fire for the default values taken from settings, so the
      // three handlers are called directly to apply those defaults. Each one also queues a
      // settings save without a render restart.
      _OnViewScaleChangedImpl();
      _OnFitWindowToImageChangedImpl();
      _OnFitImageToWindowChangedImpl();

      statusBar1.Visibility = Mandeldot.Properties.Settings.Default.ShowStatus ? Visibility.Visible : Visibility.Collapsed;
    }

    public DragMode DragMode
    {
      get { return (DragMode)GetValue(DragModeProperty); }
      set { SetValue(DragModeProperty, value); }
    }

    private static void _OnDragModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var window = (MainWindow)d;

      // Update the drag operation if and only if one is currently in progress, or it wouldn't be reflected in _GetSelectionRect, which is called from _UpdateForMouseMove.
      if(window._mouseDrag != null)
      {
        window._UpdateForMouseMove();
      }
    }

    /// <summary>
    /// Because CoerceValue is re-run on every key press and release, the base value set by the menu
    /// commands comes back as soon as _dragModeOverride is cleared.
    /// </summary>
    private static object _OnCoerceDragMode(DependencyObject d, object baseValue)
    {
      var window = (MainWindow)d;

      return window._dragModeOverride == null ? baseValue : window._dragModeOverride;
    }

    public bool FitWindowToImage
    {
      get { return (bool)GetValue(FitWindowToImageProperty); }
      set { SetValue(FitWindowToImageProperty, value); }
    }

    private static void _OnFitWindowToImageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      ((MainWindow)d)._OnFitWindowToImageChangedImpl();
    }

    /// <summary>
    /// When on, the window sizes itself to its content and the user can't resize it, only minimize
    /// it. When off, sizing is manual again.
    /// </summary>
    private void _OnFitWindowToImageChangedImpl()
    {
      if(FitWindowToImage)
      {
        SizeToContent = SizeToContent.WidthAndHeight;
        ResizeMode = ResizeMode.CanMinimize;
      }
      else
      {
        SizeToContent = SizeToContent.Manual;
        ResizeMode = ResizeMode.CanResize;
      }

      Mandeldot.Properties.Settings.Default.FitWindowToImage = FitWindowToImage;
      _QueueSettingsSave();
    }

    public double ViewScale
    {
      get { return (double)GetValue(ViewScaleProperty); }
      set { SetValue(ViewScaleProperty, value); }
    }

    private static void _OnViewScaleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      ((MainWindow)d)._OnViewScaleChangedImpl();
    }

    /// <summary>
    /// Recomputes the neighbouring zoom steps and persists the new ViewScale through the shared
    /// deferred save.
    /// </summary>
    private void _OnViewScaleChangedImpl()
    {
      _EnsurePreviousNextViewScale();

      Mandeldot.Properties.Settings.Default.ViewScale = ViewScale;
      _QueueSettingsSave();
    }

    /// <summary>
    /// Scans ascending _zoomValues for the entries around EffectiveViewScale. With values 0.5, 1,
    /// 2: a scale of 1 stops on the exact match and gives previous 0.5 and next 2. A scale of 1.5
    /// gives 1 and 2. A scale of 0.25 breaks at once and gives null and 0.5. A scale of 3 runs off
    /// the end and gives 2 and null.
    /// </summary>
    private void _EnsurePreviousNextViewScale()
    {
      var currentViewScale = EffectiveViewScale;
      double? previous = null;
      double? next = _zoomValues[0];

      for(var i = 0; i < _zoomValues.Length; i++)
      {
        if(currentViewScale < _zoomValues[i])
        {
          break;
        }

        next = i + 1 < _zoomValues.Length ? _zoomValues[i + 1] : (double?)null;

        if(currentViewScale == _zoomValues[i])
        {
          break;
        }

        previous = _zoomValues[i];
      }

      PreviousZoomScale = previous;
      NextZoomScale = next;
    }

    public bool CanZoomRenderOut
    {
      get { return (bool)GetValue(CanZoomRenderOutProperty); }
      set { SetValue(CanZoomRenderOutProperty, value); }
    }

    public bool CanZoomRenderIn
    {
      get { return (bool)GetValue(CanZoomRenderInProperty); }
      set { SetValue(CanZoomRenderInProperty, value); }
    }

    public bool FitImageToWindow
    {
      get { return (bool)GetValue(FitImageToWindowProperty); }
      set { SetValue(FitImageToWindowProperty, value); }
    }

    private static void _OnFitImageToWindowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      ((MainWindow)d)._OnFitImageToWindowChangedImpl();
    }

    /// <summary>
    /// Moves contentGrid between the Viewbox (fit mode) and the ScrollViewer (fixed scale). Its old
    /// parent is cleared before it is attached to the new one, because an element can have only one
    /// logical parent. The shown host is removed and re-added so it becomes the last child of
    /// dockPanel1.
    /// </summary>
    private void _OnFitImageToWindowChangedImpl()
    {
      if(FitImageToWindow)
      {
        dockPanel1.Children.Remove(viewbox1);
        dockPanel1.Children.Add(viewbox1);
        scrollViewer1.Content = null;
        scrollViewer1.Visibility = Visibility.Collapsed;
        viewbox1.Child = contentGrid;
        viewbox1.Visibility = Visibility.Visible;
      }
      else
      {
        dockPanel1.Children.Remove(scrollViewer1);
        dockPanel1.Children.Add(scrollViewer1);
        viewbox1.Child = null;
        viewbox1.Visibility = Visibility.Collapsed;
        scrollViewer1.Content = contentGrid;
        scrollViewer1.Visibility = Visibility.Visible;

        // The binding should already be going, but it didn't work for me when I resized the window. Perhaps because Visibility.Collapsed stops the binding somehow.
        BindingOperations.GetMultiBindingExpression(this, EffectiveViewScaleProperty).UpdateTarget();
      }

      Mandeldot.Properties.Settings.Default.FitImageToWindow = FitImageToWindow;
      _QueueSettingsSave();
    }

    public double? PreviousZoomScale
    {
      get { return (double?)GetValue(PreviousZoomScaleProperty); }
      set { SetValue(PreviousZoomScaleProperty, value); }
    }

    public double? NextZoomScale
    {
      get { return (double?)GetValue(NextZoomScaleProperty); }
      set { SetValue(NextZoomScaleProperty, value); }
    }

    public double EffectiveViewScale
    {
      get { return (double)GetValue(EffectiveViewScaleProperty); }
      set { SetValue(EffectiveViewScaleProperty, value); }
    }

    /// <summary>
    /// One-way binding to this window's own ViewScale. It is the first input of the effective-scale
    /// MultiBinding.
    /// </summary>
    private Binding _CreateDirectViewScaleBinding()
    {
      return new Binding
      {
        Source = this,
        Path = new PropertyPath(ViewScaleProperty),
        Mode = BindingMode.OneWay
      };
    }

    /// <summary>
    /// Combines ViewScale with viewbox1's ActualWidth and ActualHeight, so
    /// EffectiveViewScaleConverter re-runs on a scale change or a layout resize. contentGrid is
    /// passed to the converter as its parameter.
    /// </summary>
    private void _SetViewboxEffectiveViewScaleBinding(DependencyObject target, DependencyProperty property)
    {
      var binding = new MultiBinding();

      binding.Bindings.Add(_CreateDirectViewScaleBinding());

      // We only care about viewbox1.ActualWidth, ActualHeight. viewbox1.Width, Height will always be NaN.
      binding.Bindings.Add(new Binding
      {
        Source = viewbox1,
        Path = new PropertyPath(ActualWidthProperty),
        Mode = BindingMode.OneWay
      });
      binding.Bindings.Add(new Binding
      {
        Source = viewbox1,
        Path = new PropertyPath(ActualHeightProperty),
        Mode = BindingMode.OneWay
      });

      // It doesn't actually matter what the value of these properties are, we just want to trigger the converter to recalculate ViewScale.
      binding.Converter = new EffectiveViewScaleConverter();
      binding.ConverterParameter = contentGrid;
      binding.Mode = BindingMode.OneWay;

      BindingOperations.SetBinding(target, property, binding);
    }

    /// <summary>
    /// PresentationSource.FromVisual needs the window to be connected to a presentation source,
    /// which is why the shim is set up on Loaded and not in the constructor. The handler is
    /// attached before Settings and ThreadCount are assigned, so any change events they raise reach
    /// wpfBitmapRenderShim_PropertyChanged.
    /// </summary>
    private void mainWindow1_Loaded(object sender, RoutedEventArgs e)
    {
      _renderShim = new WpfBitmapRenderShim();
      _renderShim.PropertyChanged += wpfBitmapRenderShim_PropertyChanged;

      _renderShim.Settings = App.WpfMandelbrotSettings;
      _renderShim.ThreadCount = App.ThreadCount;

      // Need to multiply by the DPI scaling factor to get the actual pixel count that will need to be rendered
      var transformToDevice = PresentationSource.FromVisual(this).CompositionTarget.TransformToDevice;
      // Device scale factors from the DPI transform. At 150% scaling, M11 and M22 are 1.5, so 400
      // units of width need 600 rendered pixels.
      _renderShim.DisplayScale = new Size(transformToDevice.M11, transformToDevice.M22);
      // XAML bindings against the DataContext resolve to the render shim.
      DataContext = _renderShim;

      WindowState = WindowState.Normal;
    }

    /// <summary>
    /// Writes the final window state and saves synchronously, without going through the queued
    /// save.
    /// </summary>
    protected override void OnClosed(EventArgs e)
    {
      Mandeldot.Properties.Settings.Default.DragMode = DragMode;
      Mandeldot.Properties.Settings.Default.FitWindowToImage = FitWindowToImage;
      Mandeldot.Properties.Settings.Default.ShowStatus = statusBar1.Visibility == Visibility.Visible;
      Mandeldot.Properties.Settings.Default.WindowSize = new Size(Width, Height);
      Mandeldot.Properties.Settings.Default.ViewScale = ViewScale;

      Mandeldot.Properties.Settings.Default.Save();

      base.OnClosed(e);
    }

    /// <summary>
    /// Alt arrives as Key.System with the real key in SystemKey, so both are checked. Shift forces
    /// Pan, Ctrl FromCorner and Alt FromCenter. CoerceValue re-runs _OnCoerceDragMode, which in
    /// turn redraws a drag in progress.
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e)
    {
      switch(e.Key == Key.System ? e.SystemKey : e.Key)
      {
        case Key.LeftShift:
        case Key.RightShift:
          _dragModeOverride = DragMode.Pan;
          CoerceValue(DragModeProperty);
          e.Handled = true;
          break;

        case Key.LeftCtrl:
        case Key.RightCtrl:
          _dragModeOverride = DragMode.FromCorner;
          CoerceValue(DragModeProperty);
          e.Handled = true;
          break;

        case Key.LeftAlt:
        case Key.RightAlt:
          _dragModeOverride = DragMode.FromCenter;
          CoerceValue(DragModeProperty);
          e.Handled = true;
          break;
      }

      base.OnKeyDown(e);
    }

    /// <summary>
    /// Releasing any of the six modifier keys clears the override, even if another modifier is
    /// still held.
    /// </summary>
    protected override void OnKeyUp(KeyEventArgs e)
    {
      switch(e.Key == Key.System ? e.SystemKey : e.Key)
      {
        case Key.LeftShift:
        case Key.RightShift:
        case Key.LeftCtrl:
        case Key.RightCtrl:
        case Key.LeftAlt:
        case Key.RightAlt:
          _dragModeOverride = null;
          CoerceValue(DragModeProperty);
          e.Handled = true;
          break;
      }

      base.OnKeyUp(e);
    }

    /// <summary>
    /// Doubles the radius, capped at the default radius. The centre is clamped to within delta of
    /// the default centre, where delta is how far the new radius falls short of the default. If the
    /// default radius were 2 and the current radius 0.75, the new radius is 1.5 and the centre may
    /// move at most 0.5 from the default centre. At the full default radius, delta is 0 and the
    /// view snaps back to the default centre.
    /// </summary>
    private void _ZoomRenderOut2x()
    {
      if(CanZoomRenderOut)
      {
        var currentBounds = _renderShim.Settings.Bounds.ToCentered();
        var radius = Math.Min(MandelbrotCenteredBounds.Default.MinRadius, currentBounds.MinRadius * 2);
        var delta = MandelbrotCenteredBounds.Default.MinRadius - radius;
        var real = Math.Max(MandelbrotCenteredBounds.Default.RealCenter - delta, Math.Min(MandelbrotCenteredBounds.Default.RealCenter + delta, currentBounds.RealCenter));
        var imaginary = Math.Max(MandelbrotCenteredBounds.Default.ImaginaryCenter - delta, Math.Min(MandelbrotCenteredBounds.Default.ImaginaryCenter + delta, currentBounds.ImaginaryCenter));
        var centeredBounds = new MandelbrotCenteredBounds(real, imaginary, radius);

        _SetNewBounds(centeredBounds.ToSquare());
      }
    }

    /// <summary>
    /// Halves the radius around the same centre, but never below _minSide / 2.
    /// </summary>
    private void _ZoomRenderIn2x()
    {
      if(CanZoomRenderIn)
      {
        var currentBounds = _renderShim.Settings.Bounds.ToCentered();
        _SetNewBounds(new MandelbrotCenteredBounds(currentBounds.RealCenter, currentBounds.ImaginaryCenter, Math.Max(_minSide / 2, currentBounds.MinRadius / 2)).ToSquare());
      }
    }

    /// <summary>
    /// Settings are replaced, not mutated. The assignment goes through
    /// wpfBitmapRenderShim_PropertyChanged, which pushes undo history and restarts rendering.
    /// </summary>
    private void _SetNewBounds(MandelbrotSquareBounds newBounds)
    {
      _renderShim.Settings = (WpfMandelbrotSettings)_renderShim.Settings.SetBounds(newBounds);
    }

    private void RenderCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      _RenderAsync();
    }

    private void RenderCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      // The render command is disabled while a render is already running.
      e.CanExecute = !_renderShim.IsRendering;
      e.Handled = true;
    }

    /// <summary>
    /// While a selection rectangle is shown, Cancel releases mouse capture so
    /// image1_LostMouseCapture can discard the drag. Otherwise it cancels the render, and the flag
    /// is set first so _RenderAsync reports the cancel.
    /// </summary>
    private void CancelCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      if(dragRect.Visibility == Visibility.Visible)
      {
        Mouse.Capture(null);
      }
      else
      {
        _renderCanceledByUser = true;
        _renderShim.CancelRender();
      }
    }

    private void CancelCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      // During a pan drag dragRect is hidden, so Cancel is available then only if a render is
      // running.
      e.CanExecute = _renderShim.IsRendering || dragRect.Visibility == Visibility.Visible;
      e.Handled = true;
    }

    /// <summary>
    /// Suggests a file name built from the centred bounds and restores the last folder and format.
    /// An empty SavePath and a SaveFormat of 0 mean nothing was stored. FilterIndex is 1-based: 1
    /// is BMP, 2 PNG, 3 JPEG.
    /// </summary>
    private void SaveCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      var dialog = new SaveFileDialog
      {
        Filter = "Windows Bitmap (*.bmp)|*.bmp|PNG (*.png)|*.png|JPEG (*.jpg, *.jpeg)|*.jpeg;*.jpg",
        Title = "Save Mandelbrot Image"
      };
      var currentBounds = _renderShim.Settings.Bounds.ToCentered();
      dialog.FileName = $"{currentBounds.RealCenter}, {currentBounds.ImaginaryCenter}, {currentBounds.MinRadius} (centered)";

      if(Mandeldot.Properties.Settings.Default.SavePath != "")
      {
        dialog.InitialDirectory = Mandeldot.Properties.Settings.Default.SavePath;
      }

      if(Mandeldot.Properties.Settings.Default.SaveFormat != 0)
      {
        dialog.FilterIndex = Mandeldot.Properties.Settings.Default.SaveFormat;
      }

      if(dialog.ShowDialog(this) == true)
      {
        // GetDirectoryName can return null, for example for a root path, so the dialog's initial
        // directory is kept then.
        Mandeldot.Properties.Settings.Default.SavePath = System.IO.Path.GetDirectoryName(dialog.FileName) ?? dialog.InitialDirectory;
        Mandeldot.Properties.Settings.Default.SaveFormat = dialog.FilterIndex;

        Action<string> saveAction = null;

        switch(dialog.FilterIndex)
        {
          case 1: saveAction = _renderShim.SaveBmp; break;
          case 2: saveAction = _renderShim.SavePng; break;
          case 3:
            var jpegQuality = new JpegQualityDialog {Quality = Mandeldot.Properties.Settings.Default.SaveJpegQuality};
            // If the JPEG quality dialog is cancelled, saveAction stays null and no file is
            // written, although the chosen path and format are still saved.
            if(jpegQuality.ShowDialog() == true)
            {
              Mandeldot.Properties.Settings.Default.SaveJpegQuality = jpegQuality.Quality;
              saveAction = fileName => _renderShim.SaveJpeg(fileName, jpegQuality.Quality);
            }
            break;
        }

        Mandeldot.Properties.Settings.Default.Save();

        if(saveAction != null)
        {
          try
          {
            saveAction(dialog.FileName);
          }
          catch(System.IO.IOException ex)
          {
            // Only IOException is caught and shown. Other exceptions from the save propagate.
            MessageBox.Show("Error occurred while trying to save file. Exception message: " + ex.Message, "File save error", MessageBoxButton.OK, MessageBoxImage.Error);
          }
        }
      }
    }

    private void ExitCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      Close();
    }

    /// <summary>
    /// Handles change notifications from the render shim.
    /// </summary>
    private void wpfBitmapRenderShim_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      switch(e.PropertyName)
      {
        case nameof(WpfBitmapRenderShim.Settings):
          // The event args are cast to PropertyChangedExEventArgs, so the shim is expected to
          // raise that type for Settings changes.
          var oldSettings = (WpfMandelbrotSettings)((PropertyChangedExEventArgs)e).OldValue;
          var newSettings = (WpfMandelbrotSettings)((PropertyChangedExEventArgs)e).NewValue;

          if(newSettings != null)
          {
            // Don't add null to the stack - We never want to undo from the application's default settings, and we shouldn't have to.
            // This typically happens when the user quits the application, the app's WpfMandelbrotSettings.Default value is set to the application's last settings,
            // and then this event gets called with these nulls.
            if(oldSettings != null && oldSettings.Bounds != newSettings.Bounds)
            {
              // Only a change of bounds is recorded, so changing other settings adds no undo
              // entry.
              _boundsHistory.Push(oldSettings.Bounds);
            }

            // For an 800 by 600 image, _minSide is 600 × double.Epsilon.
            _minSide = Math.Min(newSettings.Size.Width, newSettings.Size.Height) * double.Epsilon;
            CanZoomRenderIn = newSettings.Bounds.Side > _minSide;
            // Zoom-out is disabled only when the bounds equal the default square exactly.
            CanZoomRenderOut = newSettings.Bounds != MandelbrotSquareBounds.Default;
          }

          Mandeldot.Properties.Settings.Default.WpfMandelbrotSettings = _renderShim.Settings;
          break;

        case nameof(WpfBitmapRenderShim.ThreadCount):
          Mandeldot.Properties.Settings.Default.ThreadCount = _renderShim.ThreadCount;
          break;
      }

      // Runs for every property the shim reports, not only the two above, so each change queues a
      // save and a render restart.
      _QueueSettingsSave(restartRendering: true);
    }

    /// <summary>
    /// Collapses any number of calls made before the dispatcher gets to the queued callback into
    /// one save. The callback clears the flag before saving, so later calls queue again. With
    /// restartRendering, it waits for a running render to cancel before starting a new one. That
    /// cancel leaves _renderCanceledByUser false, so no message is shown.
    /// </summary>
    private void _QueueSettingsSave(bool restartRendering = false)
    {
      if(!_settingsDirty)
      {
        _settingsDirty = true;

        Dispatcher.InvokeAsync((Func<Task>)(async () =>
        {
          _settingsDirty = false;
          Mandeldot.Properties.Settings.Default.Save();

          if(restartRendering)
          {
            if(_renderShim.IsRendering)
            {
              await _renderShim.CancelRender();
            }

            _RenderAsync();
          }
        }));
      }
    }

    private static Int32Rect _Int32RectFromRect(Rect rect)
    {
      // We have to Round here instead of converting from double to int implicitly because we really don't want numbers such as 20.999999999999996 coming through like that - it should be converted to 21.
      return new Int32Rect((int)Math.Round(rect.X), (int)Math.Round(rect.Y), (int)Math.Round(rect.Width), (int)Math.Round(rect.Height));
    }

    /// <summary>
    /// The flag is reset before each render, so only a Cancel command issued during this render
    /// shows the message. Other exceptions, and cancels from settings restarts, leave this method
    /// through its returned task.
    /// </summary>
    private async Task _RenderAsync()
    {
      _renderCanceledByUser = false;
      try
      {
        await _renderShim.RenderAsync();
      }
      // A render cancelled so that a settings change can restart it is not reported.
      catch(OperationCanceledException) when(_renderCanceledByUser)
      {
        // The message box is posted to the dispatcher, not shown from inside the catch.
        Dispatcher.InvokeAsync((Func<MessageBoxResult>)(() => MessageBox.Show(this, "The rendering operation was canceled by the user", "Rendering canceled")));
      }
    }

    /// <summary>
    /// The second Pop depends on wpfBitmapRenderShim_PropertyChanged running synchronously inside
    /// _SetNewBounds and pushing the bounds that were just replaced.
    /// </summary>
    private void UndoRenderBoundsCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      // The stack MUST have at least 1 items, otherwise this command will probably be disabled
      if(_boundsHistory.Count > 0)
      {
        var popped = _boundsHistory.Pop();
        _SetNewBounds(popped);

        // _renderShim.PropertyChanged will be called because the settings have changed.
        // When it's invoked, _renderShim.PropertyChanged will push the settings onto the bounds stack - we don't want that now because we're undoing the last operation.
        _boundsHistory.Pop();
      }
    }

    private void UndoRenderBoundsCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = _boundsHistory.Count > 0;
      e.Handled = true;
    }

    private void ZoomRenderInCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      _ZoomRenderIn2x();
    }

    private void ZoomRenderInCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = CanZoomRenderIn;
      e.Handled = true;
    }

    private void ZoomRenderOutCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      _ZoomRenderOut2x();
    }

    private void ZoomRenderOutCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = CanZoomRenderOut;
      e.Handled = true;
    }

    /// <summary>
    /// ThreadCount is assigned before Settings, and each assignment raises the change handler. Both
    /// land in the same queued save and render restart. Reassigning Settings with unchanged bounds
    /// adds no undo entry.
    /// </summary>
    private void OptionsCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      var dialog = new OptionsDialog();
      dialog.Settings = _renderShim.Settings;
      dialog.ThreadCount = _renderShim.ThreadCount;
      dialog.CenteredBounds = Mandeldot.Properties.Settings.Default.OptionsCenteredBounds;

      if(dialog.ShowDialog() == true)
      {
        _renderShim.ThreadCount = dialog.ThreadCount;
        _renderShim.Settings = dialog.Settings;
        Mandeldot.Properties.Settings.Default.OptionsCenteredBounds = dialog.CenteredBounds;
      }
    }

    /// <summary>
    /// Sets the base DragMode. While a modifier key is held, the coerced override is still the
    /// effective value.
    /// </summary>
    private void DragFromCenterCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      DragMode = DragMode.FromCenter;
    }

    private void DragFromCornerCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      DragMode = DragMode.FromCorner;
    }

    private void DragPansCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      DragMode = DragMode.Pan;
    }

    private void ZoomViewInCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      if(NextZoomScale != null)
      {
        _SetCurrentViewScale((double)NextZoomScale);
      }
    }

    /// <summary>
    /// The neighbours are recomputed on each query because EffectiveViewScale can change through
    /// the binding, for example on a window resize in fit mode, without ViewScale changing.
    /// </summary>
    private void ZoomViewInCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      _EnsurePreviousNextViewScale();
      e.CanExecute = NextZoomScale != null;
      e.Handled = true;
    }

    private void ZoomViewOutCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      if(PreviousZoomScale != null)
      {
        _SetCurrentViewScale((double)PreviousZoomScale);
      }
    }

    /// <summary>
    /// Same recomputation as for zoom-in, so the command reflects the scale shown right now.
    /// </summary>
    private void ZoomViewOutCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      _EnsurePreviousNextViewScale();
      e.CanExecute = PreviousZoomScale != null;
      e.Handled = true;
    }

    /// <summary>
    /// Maps the clicked menu item back to its data item in zoomMenu, which is cast to double, so
    /// the menu's items are expected to be doubles.
    /// </summary>
    private void ZoomViewSetCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      var newScale = (double)zoomMenu.ItemContainerGenerator.ItemFromContainer((MenuItem)e.OriginalSource);
      _SetCurrentViewScale(newScale);
    }

    /// <summary>
    /// Choosing an explicit scale turns fit-to-window off first, so the new ViewScale is shown
    /// through the ScrollViewer.
    /// </summary>
    private void _SetCurrentViewScale(double scale)
    {
      FitImageToWindow = false;
      ViewScale = scale;
    }

    private void ZoomCustomCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      var dialog = new CustomScaleDialog {Scale = EffectiveViewScale};
      if(dialog.ShowDialog() == true)
      {
        _SetCurrentViewScale(dialog.Scale);
      }
    }

    private void ZoomFitImageToWindowCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      _EnsureCurrentViewScaleForFitImage();
      FitImageToWindow = !FitImageToWindow;
    }

    /// <summary>
    /// Runs before the toggle, so it copies the scale only while fit mode is still on, just before
    /// it is switched off. The scroll view then starts at the scale that was displayed.
    /// </summary>
    private void _EnsureCurrentViewScaleForFitImage()
    {
      // If we're toggling on fit image to window mode, then we have to first make sure the current view scale matches the effective view scale, otherwise it will fit to the window but use the last ViewScale value.
      if(FitImageToWindow)
      {
        ViewScale = EffectiveViewScale;
      }
    }

    private double _GetCurrentEffectiveScale()
    {
      // The visual that holds the ScaleTransform is the parent of contentGrid
      if(!(VisualTreeHelper.GetParent(contentGrid) is ContainerVisual parent))
      {
        // Assume parent is not there so don't need to account for it, so just return current ViewScale
        return ViewScale;
      }

      var scaleTransform = (ScaleTransform)parent.Transform;
      return ViewScale * scaleTransform.ScaleX;
    }

    /// <summary>
    /// The change callback applies the sizing mode and persists it.
    /// </summary>
    private void FitWindowToImageCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      FitWindowToImage = !FitWindowToImage;
    }

    /// <summary>
    /// Not saved here. The visibility is persisted in OnClosed.
    /// </summary>
    private void ShowHideStatusToggleCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      bool statusVisible = statusBar1.Visibility == Visibility.Visible;
      statusBar1.Visibility = statusVisible ? Visibility.Collapsed : Visibility.Visible;
    }

    /// <summary>
    /// Starts a drag at the press point and draws its initial state right away.
    /// </summary>
    private void image1_MouseDown(object sender, MouseButtonEventArgs e)
    {
      _mouseDrag = new MouseDrag((IInputElement)sender, e);
      _UpdateForMouseMove();
    }

    private void image1_MouseMove(object sender, MouseEventArgs e)
    {
      if(_mouseDrag != null)
      {
        _mouseDrag.MouseMove(e);
        _UpdateForMouseMove();
      }
    }

    private void _UpdateForMouseMove()
    {
      if(DragMode != DragMode.Pan)
      {
        // Show our drag rectangle...
        dragRect.Visibility = Visibility.Visible;
        // Clears any pan translation so the selection rectangle is drawn over the untranslated
        // image.
        image1.RenderTransform = Transform.Identity;

        // ...then figure out the image area...
        var selectRect = _GetSelectionRect();

        // ...and draw our selection rect to display it.
        Canvas.SetLeft(dragRect, selectRect.X);
        Canvas.SetTop(dragRect, selectRect.Y);
        dragRect.Width = selectRect.Width;
        dragRect.Height = selectRect.Height;

        // Keep the stroke one screen pixel thick whatever the view scale.
        dragRect.StrokeThickness = 1.0 / EffectiveViewScale;
      }
      else
      {
        dragRect.Visibility = Visibility.Hidden;

        // Example: with a current translation of (20, 0), DragStart (100, 100) and DragCurrent
        // (110, 100), the transformed point is (130, 100) and the new translation is (30, 0).
        var transformedMousePos = image1.RenderTransform == null ? _mouseDrag.DragCurrent : image1.RenderTransform.Transform(_mouseDrag.DragCurrent);
        // Work out the delta, and use that as pan translate so the image moves with the mouse.
        image1.RenderTransform = new TranslateTransform(transformedMousePos.X - _mouseDrag.DragStart.X, transformedMousePos.Y - _mouseDrag.DragStart.Y);
      }
    }

    /// <summary>
    /// Builds a rectangle with the image's aspect ratio from the drag. The smaller side of the drag
    /// is grown and rounded with (int)(x + 0.5). With an 800 by 600 image, a 200 by 100 drag
    /// becomes 200 by 150, and a 100 by 200 drag becomes 267 by 200. Pan mode throws
    /// NotSupportedException, and _UpdateForMouseMove calls this only for the other modes.
    /// </summary>
    private Rect _GetSelectionRect()
    {
      // If start is >= end, swap the values around so start is always < end
      var startX = _mouseDrag.DragStart.X;
      var startY = _mouseDrag.DragStart.Y;
      var endX = _mouseDrag.DragCurrent.X;
      var endY = _mouseDrag.DragCurrent.Y;
      if(endX < startX)
      {
        Misc.Swap(ref startX, ref endX);
      }
      if(endY < startY)
      {
        Misc.Swap(ref startY, ref endY);
      }

      var imageSize = _renderShim.Settings.Size;
      var selectSize = new Size(endX - startX, endY - startY);
      var imageAspectRatio = imageSize.Width / imageSize.Height;
      var selectAspectRatio = selectSize.Width / selectSize.Height;

      // Need to compare aspect ratios to find the larger/smaller value - can't just compare width/width and height/height, because we want the final rectangle to have the same aspect ratio as the image
      selectSize = imageAspectRatio < selectAspectRatio ?
        new Size(selectSize.Width, (int)(selectSize.Width / imageAspectRatio + 0.5)) :      // use the width as the left and right, height must be recalculated to keep the new aspect ratio
        new Size((int)(selectSize.Height * imageAspectRatio + 0.5), selectSize.Height);    // and vice versa

      Point topLeft;
      switch(DragMode)
      {
        case DragMode.FromCenter:
          // FromCenter builds the rectangle from DragStart and selectSize using Subtract and Add.
          // FromCorner starts at the normalized start corner instead.
          topLeft = _mouseDrag.DragStart.Subtract(selectSize);
          selectSize = selectSize.Add(selectSize);
          break;

        case DragMode.FromCorner:
          topLeft = new Point(startX, startY);
          break;

        default: throw new NotSupportedException();
      }

      // Work out what area the user wants to view
      return new Rect(topLeft, selectSize);
    }

    /// <summary>
    /// In selection modes the RenderTransform is identity, so newPosition equals DragCurrent. In
    /// pan mode it includes the translation, as in _UpdateForMouseMove. A click with no movement
    /// changes no bounds and only releases capture.
    /// </summary>
    private void image1_MouseUp(object sender, MouseButtonEventArgs e)
    {
      if(_mouseDrag != null)
      {
        _mouseDrag.MouseMove(e);

        var newPosition = image1.RenderTransform.Transform(_mouseDrag.DragCurrent);
        if(_mouseDrag.DragStart != newPosition)
        {
          // Work out the current selection sizes
          var viewSize = new Int32Rect(0, 0, (int)Math.Round(image1.ActualWidth), (int)Math.Round(image1.ActualHeight));

          var newBounds = DragMode == DragMode.Pan
            ? _renderShim.GetBoundsForOffset(viewSize, (int)Math.Round(newPosition.X - _mouseDrag.DragStart.X), (int)Math.Round(newPosition.Y - _mouseDrag.DragStart.Y))
            : _renderShim.GetBoundsForSelectRect(viewSize, _Int32RectFromRect(_GetSelectionRect()));

          // Assigning Settings goes through wpfBitmapRenderShim_PropertyChanged, which pushes undo
          // history and restarts rendering.
          _renderShim.Settings = (WpfMandelbrotSettings)_renderShim.Settings.SetBounds(newBounds);
        }
        Mouse.Capture(null);
      }
    }

    /// <summary>
    /// Single reset point for a drag. It runs after mouse up and after Cancel release capture,
    /// clearing the drag state, the rectangle and any pan translation.
    /// </summary>
    private void image1_LostMouseCapture(object sender, MouseEventArgs e)
    {
      _mouseDrag = null;
      dragRect.Visibility = Visibility.Hidden;
      image1.RenderTransform = Transform.Identity;
    }

    private void ViewHelpCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      // Opens the help address with Process.Start.
      Process.Start("http://docs.example/viewer/#documentation");
    }

    private void AboutCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      // The About dialog is owned by this window and shown modally.
      var aboutDialog = new AboutDialog
      {
        Owner = this
      };
      aboutDialog.ShowDialog();
    }
  }
}
