/*
 * Shows the notifier popup twice with an Interval and TimeOut of 1. It pumps the message loop
 * until the popup hides, then checks the start position, the child controls, the highest point the
 * slide reached and that at least a second passed.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using RenleLia;
using Xunit;

namespace RenleLia.Tests {
    public class NotifierTests {
        [Fact]
        public void ShowInfoSlidesUpWaitsTimeOutThenSlidesDownAndHides() {
            QuaveNorNotifierInfo popup = new QuaveNorNotifierInfo();
            popup.Info = "3 programs";
            popup.Image = SystemIcons.Information.ToBitmap();
            popup.Interval = 1;
            popup.TimeOut = 1;
            Rectangle screen = Screen.PrimaryScreen.Bounds;
            // The second run checks that the popup can be shown again after it has hidden.
            for (int run = 0; run < 2; run++) {
                popup.ShowInfo();
                // ShowInfo starts the popup just below the primary screen, 50 pixels left of its
                // right edge.
                Assert.Equal(new Point(screen.Right - popup.Width - 50, screen.Bottom), popup.Location);
                Assert.Equal("3 programs", popup.Controls["_lblInfo"].Text);
                Assert.Same(popup.Image, ((PictureBox)popup.Controls["_pctLogo"]).Image);
                int top = popup.Top;
                Stopwatch watch = Stopwatch.StartNew();
                // DoEvents lets the popup's timers run, and top keeps the smallest Top seen, which
                // is the peak of the slide. The 10-second cap ends the loop if the popup never
                // hides.
                while (popup.Visible && watch.ElapsedMilliseconds < 10000) {
                    Application.DoEvents();
                    top = Math.Min(top, popup.Top);
                }
                Assert.False(popup.Visible);
                // The peak puts the whole popup 30 pixels above the bottom: a screen bottom of
                // 1080 and a height of 100 give 950.
                Assert.Equal(screen.Bottom - popup.Height - 30, top);
                // A TimeOut of 1 must keep the popup up for at least 1000 ms.
                Assert.True(watch.ElapsedMilliseconds >= 1000);
            }
            popup.Dispose();
        }
    }
}
