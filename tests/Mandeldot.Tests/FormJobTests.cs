/*
 * Drives the Windows Forms program end to end. Each test gets a new MandeldotForm, opened after
 * the saved user settings are reset and left to finish its first render. Tests act only through
 * the form's menus, key handlers and the panel's mouse handlers. They then check the panel's
 * Settings, the files it saves, and what Properties.Settings writes to the user's config file.
 * Those settings outlive any one form, so the constructor's Reset keeps one test's saved values
 * out of the next; xUnit builds a new instance for each test and calls Dispose after it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Mandeldot.Tests
{
    /// <summary>
    /// The jobs of the Windows Forms program, driven through MandeldotForm's menus and keys.
    /// </summary>
    public class FormJobTests : IDisposable
    {
        private MandeldotForm _form;
        private MandeldotPanel _panel;

        /// <summary>
        /// Resetting before the form is built makes UseDefault true again. The form then opens on
        /// MandelbrotSettings.Default, as the Start test expects, whatever earlier tests saved.
        /// </summary>
        public FormJobTests()
        {
            Ui.Run(() =>
            {
                // Mono's Reset resets only the values already loaded, so they are loaded first.
                _ = Properties.Settings.Default.UseDefault;
                Properties.Settings.Default.Reset();
                _form = new MandeldotForm();
                _form.Show();
                _panel = Ui.Find<MandeldotPanel>(_form, "drawPanel1");
                // Waiting on _panel.Rendering here keeps the opening render from overlapping a
                // test's own steps, such as the Render test's check that its change started a
                // render.
                _WaitForRender();
            });
        }

        public void Dispose()
        {
            Ui.Run(() =>
            {
                _form.Dispose();
            });
        }

        private void _WaitForRender()
        {
            Ui.PumpUntil(() => !_panel.Rendering);
        }

        private void _Key(Keys key, string method = "OnKeyDown")
        {
            Ui.Call(_form, method, new KeyEventArgs(key));
        }

        /// <summary>
        /// A drag is a left-button press at the start point, one move, and a release at the end
        /// point.
        /// </summary>
        private void _Drag(int x1, int y1, int x2, int y2)
        {
            Ui.Call(_panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
            Ui.Call(_panel, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x2, y2, 0));
            Ui.Call(_panel, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x2, y2, 0));
        }

        private static string _TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
        }

        [Fact]
        public void Start_RendersTheDefaultRegionBlackInsideAndColouredOutside()
        {
            Ui.Run(() =>
            {
                Assert.Equal(MandelbrotSettings.Default, _panel.Settings);

                var path = _TempFile(".png");
                _panel.SavePng(path);
                using (var image = new Bitmap(path))
                {
                    Assert.Equal(new Size(512, 512), image.Size);
                    // The centre is -0.75, inside the set; the corner escapes at once.
                    Assert.Equal(Color.Black.ToArgb(), image.GetPixel(256, 256).ToArgb());
                    var corner = image.GetPixel(0, 0);
                    Assert.Equal(255, corner.A);
                    Assert.False(corner.R == corner.G && corner.G == corner.B, "corner is not coloured");
                }
                File.Delete(path);
            });
        }

        [Fact]
        public void SaveImage_WritesBmpPngAndJpegOfTheQualityGiven()
        {
            Ui.Run(() =>
            {
                string bmp = _TempFile(".bmp"), png = _TempFile(".png"), low = _TempFile(".jpg"), high = _TempFile(".jpg");
                _panel.SaveBmp(bmp);
                _panel.SavePng(png);
                _panel.SaveJpeg(low, 5);
                _panel.SaveJpeg(high, 95);

                // Each file must begin with its format's standard signature: BM for BMP, 0x89 then
                // P for PNG, and the start-of-image marker FF D8 for JPEG.
                Assert.Equal(new byte[] { 0x42, 0x4D }, File.ReadAllBytes(bmp).Take(2));
                Assert.Equal(new byte[] { 0x89, 0x50 }, File.ReadAllBytes(png).Take(2));
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, File.ReadAllBytes(high).Take(2));
                // The quality argument is checked only through file size: quality 5 must give a
                // smaller file than 95.
                Assert.True(new FileInfo(low).Length < new FileInfo(high).Length);
                foreach (var path in new[] { bmp, png, low, high })
                    File.Delete(path);
            });
        }

        [Fact]
        public void Keys_ZoomInAndOutNeverPastTheDefault_AndPreviousZoomUndoes()
        {
            Ui.Run(() =>
            {
                // Return zooms in 2x about the centre. The default side of 2.6 halves to 1.3,
                // giving a half-side MinRadius of 0.65, and the centre stays at -0.75.
                _Key(Keys.Return);
                var zoomed = _panel.Settings.Bounds;
                var centred = zoomed.ToCentered();
                Assert.Equal(-0.75, centred.RealCenter, 12);
                Assert.Equal(0.65, centred.MinRadius, 12);
                Assert.Equal(MandelbrotSettings.Default.ThreadCount, _panel.Settings.ThreadCount);

                _Key(Keys.Back);
                Assert.Equal(MandelbrotSquareBounds.Default, _panel.Settings.Bounds);
                Assert.False(Ui.Menu(_form, "Image", "Zoom out 2x").Enabled);
                _Key(Keys.Back);
                Assert.Equal(MandelbrotSquareBounds.Default, _panel.Settings.Bounds);

                // Previous zoom first undoes the zoom out, restoring the zoomed bounds, then
                // undoes the zoom in. The second Back changed nothing and left no step, so after
                // two clicks nothing is left to undo.
                Ui.Menu(_form, "Image", "Previous zoom").PerformClick();
                Assert.Equal(zoomed, _panel.Settings.Bounds);
                Ui.Menu(_form, "Image", "Previous zoom").PerformClick();
                Assert.Equal(MandelbrotSquareBounds.Default, _panel.Settings.Bounds);
                Assert.False(Ui.Menu(_form, "Image", "Previous zoom").Enabled);
            });
        }

        [Fact]
        public void ZoomIn_AtTheLimitShowsEndOfUniverseAndStops()
        {
            Ui.Run(() =>
            {
                // A side of 512·Epsilon across the default 512 pixels gives one double.Epsilon,
                // the smallest positive double, per pixel. Starting at twice that, one zoom in
                // reaches the limit and no further zoom is allowed.
                double minSide = 512 * double.Epsilon;
                _panel.Settings = _panel.Settings.SetBounds(new MandelbrotSquareBounds(-0.75, 0, 2 * minSide));
                string shown = null;
                Ui.WhenShown("End Of Universe", box => { shown = box.Text; box.Close(); });

                _Key(Keys.Return);

                Assert.Equal("End Of Universe", shown);
                Assert.Equal(minSide, _panel.Settings.Bounds.Side);
                Assert.False(_panel.CanZoomIn);
            });
        }

        [Fact]
        public void Render_CancelAndStatus_FollowTheRender()
        {
            Ui.Run(() =>
            {
                Ui.Menu(_form, "View", "Show status").PerformClick();
                // A million iterations keeps the render running long enough to check the menus
                // while it is in progress and to cancel it.
                _panel.Settings = _panel.Settings.SetIterations(1000000);
                Assert.True(_panel.Rendering);
                Assert.False(Ui.Menu(_form, "File", "Render").Enabled);
                Assert.False(Ui.Menu(_form, "File", "Save image as...").Enabled);
                Assert.True(Ui.Menu(_form, "File", "Cancel rendering").Enabled);

                // The status time must read under ten seconds, in h:mm:ss form, with four spaces
                // before the thread count.
                Ui.Pump(1300);
                var status = Ui.Find<StatusStrip>(_form, "statusStrip1");
                Assert.True(status.Visible);
                Assert.Matches(@"^Time: 0:00:0\d    Threads: " + _panel.Settings.ThreadCount + "$", status.Items[0].Text);

                _Key(Keys.Escape);
                Ui.PumpUntil(() => !_panel.Rendering, 5000);
                Assert.True(Ui.Menu(_form, "File", "Render").Enabled);
                Assert.False(Ui.Menu(_form, "File", "Cancel rendering").Enabled);

                Ui.Menu(_form, "File", "Render").PerformClick();
                Assert.True(_panel.Rendering);
                Ui.Menu(_form, "File", "Cancel rendering").PerformClick();
                Ui.PumpUntil(() => !_panel.Rendering, 5000);
            });
        }

        [Fact]
        public void Drag_FromCornerZoomsIntoTheBox_AndShiftPans()
        {
            Ui.Run(() =>
            {
                // In From corner mode, the drag's ends are opposite corners of the new square.
                // Dragging from 0,0 to the panel's middle picks the top-left quarter: the side
                // halves from 2.6 to 1.3, RealMin stays -2.05, and ImaginaryMin rises from -1.3 to
                // 0, so the top of the image is the positive imaginary end.
                Ui.Menu(_form, "View", "Drag mode", "From corner").PerformClick();
                int w = _panel.ClientSize.Width;
                Assert.Equal(new Size(w, w), _panel.ClientSize);
                _Drag(0, 0, w / 2, w / 2);
                var bounds = _panel.Settings.Bounds;
                Assert.Equal(-2.05, bounds.RealMin, 12);
                Assert.Equal(0, bounds.ImaginaryMin, 12);
                Assert.Equal(1.3, bounds.Side, 12);

                // Holding Shift switches to Pan. The panel is w pixels across a side of 1.3.
                // Moving w/4 right and w/8 down shifts the region 1.3/4 to the left and 1.3/8 up
                // the imaginary axis, so the picture follows the pointer and the side stays the
                // same.
                _Key(Keys.ShiftKey);
                Assert.Equal(DragMode.Pan, _panel.DragMode);
                _Drag(w / 8, w / 8, w / 8 + w / 4, w / 8 + w / 8);
                bounds = _panel.Settings.Bounds;
                Assert.Equal(-2.05 - 1.3 / 4, bounds.RealMin, 12);
                Assert.Equal(1.3 / 8, bounds.ImaginaryMin, 12);
                Assert.Equal(1.3, bounds.Side, 12);

                _Key(Keys.ShiftKey, "OnKeyUp");
                Assert.Equal(DragMode.FromCorner, _panel.DragMode);
            });
        }

        [Fact]
        public void ViewZoom_StepsPresetsCustomAndFitToWindow()
        {
            Ui.Run(() =>
            {
                // View zoom scales only what is shown on screen: 1.5 gives 768 pixels, and two
                // steps out from there reach 0.75.
                Ui.Menu(_form, "View", "Zoom in").PerformClick();
                Assert.Equal(1.5, Properties.Settings.Default.ViewScale);
                Assert.Equal(new Size(768, 768), _panel.ClientSize);
                Ui.Menu(_form, "View", "Zoom out").PerformClick();
                Ui.Menu(_form, "View", "Zoom out").PerformClick();
                Assert.Equal(0.75, Properties.Settings.Default.ViewScale);

                Ui.Menu(_form, "View", "Zoom", "50%").PerformClick();
                Assert.Equal(new Size(256, 256), _panel.ClientSize);
                Ui.Menu(_form, "View", "Fit window to image").PerformClick();
                Assert.Equal(new Size(256, _form.MainMenuStrip.Height + 256), _form.ClientSize);

                Ui.WhenShown("Custom Scale", dialog =>
                {
                    Ui.Find<TextBox>(dialog, "scaleTextBox").Text = "30";
                    Ui.Find<Button>(dialog, "okButton").PerformClick();
                });
                // A custom scale of 30 percent gives 0.3. 512 times 0.3 is 153.6, which shows as
                // 154 pixels.
                Ui.Menu(_form, "View", "Zoom", "Custom...").PerformClick();
                Assert.Equal(0.3, Properties.Settings.Default.ViewScale);
                Assert.Equal(new Size(154, 154), _panel.ClientSize);

                Ui.Menu(_form, "View", "Fit to window").PerformClick();
                Assert.True(Properties.Settings.Default.FitToWindow);
                Assert.Equal(DockStyle.Fill, _panel.Dock);
            });
        }

        [Fact]
        public void Exit_ClosesTheWindowAndSavesTheSettings()
        {
            Ui.Run(() =>
            {
                Ui.Menu(_form, "View", "Zoom out").PerformClick();
                // Reload rereads the user's config file, so these checks see what Exit wrote.
                // UseDefault turned false with that save.
                Ui.Menu(_form, "File", "Exit").PerformClick();

                Assert.True(_form.IsDisposed);
                Properties.Settings.Default.Reload();
                Assert.Equal(0.75, Properties.Settings.Default.ViewScale);
                Assert.False(Properties.Settings.Default.UseDefault);
            });
        }

        [Fact]
        public void Options_EachFieldReachesTheNextRender()
        {
            Ui.Run(() =>
            {
                Ui.WhenShown("Options", dialog =>
                {
                    // With centred bounds checked, the real and imaginary fields are a centre and
                    // the side field is a half-side. So 0.5 gives a side of 1, and the unchanged
                    // centre of -0.75 + 0i gives RealMin -1.25 and ImaginaryMin -0.5.
                    Ui.Find<CheckBox>(dialog, "centeredCheckBox").Checked = true;
                    Assert.Equal("Real centre:", Ui.Find<Label>(dialog, "realLabel").Text);
                    Ui.Find<TextBox>(dialog, "widthTextBox").Text = "64";
                    Ui.Find<TextBox>(dialog, "heightTextBox").Text = "32";
                    Ui.Find<TextBox>(dialog, "iterationsTextBox").Text = "50";
                    Ui.Find<TextBox>(dialog, "threadsTextBox").Text = "3";
                    Ui.Find<TextBox>(dialog, "colorOffsetTextBox").Text = "7";
                    Ui.Find<TextBox>(dialog, "sideTextBox").Text = "0.5";
                    Ui.Find<Button>(dialog, "okButton").PerformClick();
                });
                Ui.Menu(_form, "Image", "Options...").PerformClick();

                var bounds = _panel.Settings.Bounds;
                Assert.Equal(-1.25, bounds.RealMin, 12);
                Assert.Equal(-0.5, bounds.ImaginaryMin, 12);
                Assert.Equal(1, bounds.Side, 12);
                Assert.Equal(new MandelbrotSettings(new System.Windows.Size(64, 32), 50, bounds, 3, 7), _panel.Settings);
                Assert.True(Properties.Settings.Default.OptionsCenteredBounds);
                Assert.True(_panel.Rendering);
                _WaitForRender();
            });
        }

        [Fact]
        public void Settings_AreSavedAfterARenderAndShownAtTheNextStart()
        {
            Ui.Run(() =>
            {
                Ui.Menu(_form, "View", "Show status").PerformClick();
                Ui.Menu(_form, "View", "Zoom in").PerformClick();
                // Once the zoom's render ends, Reload must already show UseDefault false and the
                // 1.5 view scale on disk.
                _Key(Keys.Return);
                _WaitForRender();
                var settings = _panel.Settings;

                Properties.Settings.Default.Reload();
                Assert.False(Properties.Settings.Default.UseDefault);
                Assert.Equal(1.5, Properties.Settings.Default.ViewScale);

                // A second form must open on exactly the settings the first one last rendered.
                using (var next = new MandeldotForm())
                {
                    next.Show();
                    var panel = Ui.Find<MandeldotPanel>(next, "drawPanel1");
                    Assert.Equal(settings, panel.Settings);
                    Ui.PumpUntil(() => !panel.Rendering);
                    Ui.Menu(next, "File", "Exit").PerformClick();
                }

                Properties.Settings.Default.Reload();
                Assert.True(Properties.Settings.Default.ShowStatus);
                using (var third = new MandeldotForm())
                {
                    third.Show();
                    Assert.True(Ui.Find<StatusStrip>(third, "statusStrip1").Visible);
                }
            });
        }
    }
}
