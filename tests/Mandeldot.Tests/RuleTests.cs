/*
 * Checks the renderer's rules against worked numbers: conversion between corner and centre bounds,
 * turning a select rectangle or a drag into new bounds, which settings survive the Set methods and
 * count in equality, colour rotation, cancellation on Dispose, the text round trip of the WPF
 * settings and the Options dialog's rejection of bad fields. Tests that need a finished render go
 * through _Rendered, which runs on the single forms thread of Ui and pumps messages there while
 * progress events arrive.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Xunit;

namespace Mandeldot.Tests
{
    /// <summary>
    /// The rules the jobs rest on: bounds conversions, the select rectangle, the pan offset, the
    /// settings a zoom keeps, the colouring and the checks of the Options dialog.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Returns a renderer whose whole image is done, with 50 iterations and 2 threads, blocking
        /// the caller until the reported rows add up to the image height.
        /// </summary>
        private static MandelbrotRenderer _Rendered(System.Windows.Size size, MandelbrotSquareBounds bounds, int colorOffset = 0)
        {
            var renderer = new MandelbrotRenderer(new MandelbrotSettings(size, 50, bounds, 2, colorOffset));
            // Rows are coloured on the thread that started the render, as on the program's UI
            // thread, each before it is reported.
            int rows = 0;
            // Each update covers Invalid.Height rows, so the sum reaches the height once every row
            // has been reported.
            renderer.RenderUpdate += (s, e) => rows += e.Invalid.Height;
            Ui.Run(() =>
            {
                renderer.RenderAsync(2);
                // The updates are handled on this thread, so it must pump messages for the count
                // to grow; otherwise the wait ends in the 20-second timeout.
                Ui.PumpUntil(() => rows == (int)size.Height);
            });
            return renderer;
        }

        [Fact]
        public void Bounds_ConvertBetweenCornerAndCentre_AndRejectANegativeSide()
        {
            var centred = MandelbrotSquareBounds.Default.ToCentered();
            Assert.Equal(-0.75, centred.RealCenter, 12);
            Assert.Equal(0, centred.ImaginaryCenter, 12);
            Assert.Equal(1.3, centred.MinRadius);
            // The converted default must equal the centred default exactly, so both defaults
            // describe the same view.
            Assert.Equal(MandelbrotCenteredBounds.Default, centred);
            // Centre (1, 2) with radius 0.5 gives corner (1 − 0.5, 2 − 0.5) = (0.5, 1.5) and side
            // 2 × 0.5 = 1.
            var square = new MandelbrotCenteredBounds(1, 2, 0.5).ToSquare();
            Assert.Equal(new MandelbrotSquareBounds(0.5, 1.5, 1), square);
            Assert.Throws<ArgumentOutOfRangeException>(() => new MandelbrotSquareBounds(0, 0, -1));
        }

        [Fact]
        public void SelectRect_IsWidenedAlongItsShorterSideAroundItsCentre()
        {
            // Side 1 over 100 pixels makes each pixel 0.01 wide.
            var renderer = _Rendered(new System.Windows.Size(100, 100), new MandelbrotSquareBounds(0, 0, 1));
            var draw = new Int32Rect(0, 0, 100, 100);

            // The 40×20 rectangle centred at (30, 30) widens to 40×40, covering x 10..50 and y
            // 10..50; x 10 gives real 0.1, and because the imaginary axis runs upward, the bottom
            // edge y 50 gives 1 − 0.5 = 0.5.
            var wide = renderer.GetBoundsForSelectRect(draw, new Int32Rect(10, 20, 40, 20));
            Assert.Equal(0.1, wide.RealMin, 12);
            Assert.Equal(0.5, wide.ImaginaryMin, 12);
            Assert.Equal(0.4, wide.Side, 12);

            // Centred at (20, 40), the 20×40 rectangle widens to x 0..40 and y 20..60, giving real
            // 0 and imaginary 1 − 0.6 = 0.4.
            var tall = renderer.GetBoundsForSelectRect(draw, new Int32Rect(10, 20, 20, 40));
            Assert.Equal(0, tall.RealMin, 12);
            Assert.Equal(0.4, tall.ImaginaryMin, 12);
            Assert.Equal(0.4, tall.Side, 12);
        }

        [Fact]
        public void Offset_MovesTheBoundsAgainstTheDrag_OnAWideImageToo()
        {
            var renderer = _Rendered(new System.Windows.Size(200, 100), new MandelbrotSquareBounds(0, 0, 1));
            // On a 200×100 image the side spans the 100-pixel height, so a pixel is 0.01 on both
            // axes and the drag of (20, −10) shifts the corner by (−0.2, −0.1).
            var moved = renderer.GetBoundsForOffset(new Int32Rect(0, 0, 200, 100), 20, -10);
            Assert.Equal(new MandelbrotSquareBounds(-0.2, -0.1, 1), moved);
        }

        [Fact]
        public void Settings_SetMethodsKeepThreadsAndColourOffset_WhichEqualityCounts()
        {
            var settings = new MandelbrotSettings(new System.Windows.Size(10, 10), 5, MandelbrotSquareBounds.Default, 3, 4);
            var zoomed = settings.SetBounds(new MandelbrotSquareBounds(0, 0, 1)).SetSize(new System.Windows.Size(20, 20)).SetIterations(6);
            Assert.Equal(3, zoomed.ThreadCount);
            Assert.Equal(4, zoomed.ColorOffset);
            Assert.Equal(settings, new MandelbrotSettings(settings));
            // This and the next line differ from settings only in colour offset, then only in
            // thread count.
            Assert.NotEqual(settings, new MandelbrotSettings(settings.Size, 5, settings.Bounds, 3, 5));
            Assert.NotEqual(settings, new MandelbrotSettings(settings.Size, 5, settings.Bounds, 2, 4));
        }

        [Fact]
        public void Colours_RotateWithTheOffsetAroundTheTable_AndInsideStaysBlack()
        {
            var size = new System.Windows.Size(32, 32);
            Func<int, Bitmap> draw = offset =>
            {
                var bitmap = new Bitmap(32, 32);
                using (var gfx = Graphics.FromImage(bitmap))
                    _Rendered(size, MandelbrotSquareBounds.Default, offset).Draw(gfx, new Rectangle(0, 0, 32, 32));
                return bitmap;
            };
            // An offset of 16 is expected to give the same colours as 0, because the offset wraps
            // around the table.
            Bitmap plain = draw(0), rotated = draw(1), wrapped = draw(16);

            // Pixel (20, 16) of the default view lies inside the set, where the offset changes
            // nothing.
            Assert.Equal(Color.Black.ToArgb(), rotated.GetPixel(20, 16).ToArgb());
            Assert.NotEqual(plain.GetPixel(0, 0), rotated.GetPixel(0, 0));
            for (int x = 0; x < 32; x++)
                Assert.Equal(plain.GetPixel(x, 3), wrapped.GetPixel(x, 3));
        }

        [Fact]
        public void Dispose_CancelsARunningRenderWhichRaisesDone()
        {
            // Ten million iterations keep the render running long enough for Dispose to catch it.
            var renderer = new MandelbrotRenderer(MandelbrotSettings.Default.SetIterations(10000000));
            using (var done = new ManualResetEventSlim())
            {
                renderer.Done += (s, e) => done.Set();
                var task = renderer.RenderAsync(2);
                renderer.Dispose();
                Assert.True(done.Wait(10000));
                // Task.Wait wraps the cancellation in an AggregateException.
                var error = Assert.Throws<AggregateException>(() => task.Wait(10000));
                Assert.IsAssignableFrom<OperationCanceledException>(error.InnerException);
            }
        }

        [Fact]
        public void WpfSettings_RoundTripThroughTheirStoredTextAndKeepTheirTypeWhenSet()
        {
            var settings = new WpfMandelbrotSettings(new System.Windows.Size(640, 480), 700,
                new MandelbrotSquareBounds(-0.12345678901234567, 0.1 + 0.2, 1e-300), 5);
            var converter = TypeDescriptor.GetConverter(typeof(WpfMandelbrotSettings));

            var text = converter.ConvertToInvariantString(settings);
            Assert.Equal(settings, converter.ConvertFromInvariantString(text));

            var zoomed = settings.SetBounds(MandelbrotSquareBounds.Default).SetSize(new System.Windows.Size(1, 2)).SetIterations(3);
            // The Set methods must return WpfMandelbrotSettings with the thread count 5 kept, not
            // the base type.
            Assert.Equal(new WpfMandelbrotSettings(new System.Windows.Size(1, 2), 3, MandelbrotSquareBounds.Default, 5), zoomed);
        }

        [Theory]
        [InlineData("threadsTextBox", "0")]
        [InlineData("colorOffsetTextBox", "-1")]
        [InlineData("realTextBox", "abc")]
        [InlineData("realTextBox", "NaN")]
        [InlineData("sideTextBox", "-1")]
        public void Options_RejectsFieldsOutOfRange(string field, string text)
        {
            Ui.Run(() =>
            {
                using (var dialog = new OptionsDialog())
                {
                    dialog.Settings = MandelbrotSettings.Default;
                    dialog.Show();
                    Ui.Find<TextBox>(dialog, field).Text = text;
                    bool warned = false;
                    // The hook is registered before the click because the warning box is modal and
                    // PerformClick returns only once it closes; the timer ticks inside that modal
                    // loop.
                    Ui.WhenShown("Options", box => { warned = true; box.Close(); });

                    Ui.Find<System.Windows.Forms.Button>(dialog, "okButton").PerformClick();

                    Assert.True(warned);
                    Assert.NotEqual(DialogResult.OK, dialog.DialogResult);
                    // A rejected field leaves the settings as they were assigned.
                    Assert.Equal(MandelbrotSettings.Default, dialog.Settings);
                }
            });
        }
    }
}
