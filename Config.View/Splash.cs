using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace AdvancedSplash
{
    /// <summary>
    /// The start-up splash: the product name and the copyright on a borderless window that fades
    /// in while the program starts and fades out once the main window is ready.
    /// </summary>
    public static class Splash
    {
        private const int FADE_STEPS = 10;
        private static Form splash_form;

        /// <summary>
        /// Shows the splash and fades it in over fade_in_ms milliseconds.
        /// </summary>
        public static void ShowSplash(int fade_in_ms, string copyright)
        {
            splash_form = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                StartPosition = FormStartPosition.CenterScreen,
                ShowInTaskbar = false,
                TopMost = true,
                Size = new Size(420, 200),
                BackColor = Color.White,
                Opacity = 0,
                Text = Application.ProductName
            };
            splash_form.Controls.Add(new Label { Text = copyright, Dock = DockStyle.Bottom, Height = 40, TextAlign = ContentAlignment.MiddleCenter });
            splash_form.Controls.Add(new Label { Text = Application.ProductName, Dock = DockStyle.Fill, Font = new Font("Tahoma", 20, FontStyle.Bold), TextAlign = ContentAlignment.MiddleCenter });
            splash_form.Show();
            Fade(0, 1, fade_in_ms);
        }

        /// <summary>
        /// Fades the splash out and closes it; does nothing when no splash is shown.
        /// </summary>
        public static void Fadeout()
        {
            if (splash_form == null)
                return;
            Fade(splash_form.Opacity, 0, 300);
            splash_form.Close();
            splash_form.Dispose();
            splash_form = null;
        }

        private static void Fade(double from, double to, int duration_ms)
        {
            for (int step = 1; step <= FADE_STEPS; step++)
            {
                splash_form.Opacity = from + (to - from) * step / FADE_STEPS;
                splash_form.Refresh();
                Application.DoEvents();
                Thread.Sleep(duration_ms / FADE_STEPS);
            }
        }
    }
}
