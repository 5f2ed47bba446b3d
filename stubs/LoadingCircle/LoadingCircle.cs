// Stand-in for MRG's LoadingCircle control: a plain control that draws its spokes while Active,
// with the properties the main window's designer code sets.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MRG.Controls.UI
{
    public class LoadingCircle : Control
    {
        public enum StylePresets { MacOSX, Firefox, IE7, Custom }

        private readonly Timer timer = new Timer();
        private int step;

        public LoadingCircle()
        {
            DoubleBuffered = true;
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            timer.Tick += (s, e) => { step = (step + 1) % Math.Max(1, NumberSpoke); Invalidate(); };
        }

        public Color Color { get; set; } = Color.DarkGray;
        public int InnerCircleRadius { get; set; } = 5;
        public int OuterCircleRadius { get; set; } = 11;
        public int NumberSpoke { get; set; } = 12;
        public int SpokeThickness { get; set; } = 2;
        public StylePresets StylePreset { get; set; }
        public int RotationSpeed { get => timer.Interval; set => timer.Interval = Math.Max(1, value); }
        public bool Active { get => timer.Enabled; set => timer.Enabled = value; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var center = new PointF(Width / 2f, Height / 2f);
            for (int i = 0; i < NumberSpoke; i++)
            {
                double angle = 2 * Math.PI * i / NumberSpoke;
                int alpha = 255 * ((i - step + NumberSpoke) % NumberSpoke + 1) / NumberSpoke;
                using (var pen = new Pen(Color.FromArgb(alpha, Color), SpokeThickness))
                    e.Graphics.DrawLine(pen, center.X + (float)(InnerCircleRadius * Math.Cos(angle)), center.Y + (float)(InnerCircleRadius * Math.Sin(angle)),
                        center.X + (float)(OuterCircleRadius * Math.Cos(angle)), center.Y + (float)(OuterCircleRadius * Math.Sin(angle)));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
