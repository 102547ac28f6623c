// Stand-in for the outside knob control (KnobControl.KnobControl) that the main window uses for
// volts per division, offset, trigger level and sample rate. It is written only from what the
// program calls: a stepped knob from Minimum to Maximum with a label for each step, turned with
// the mouse (drag the body, or click beside it to step once) and with the arrow keys.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace KnobControl
{
    public delegate void ValueChangedEventHandler(object Sender);

    public class KnobControl : UserControl
    {
        /// <summary>
        /// Raised after Value has changed, whether by the user or by code. Setting Value to the
        /// step it already has raises nothing.
        /// </summary>
        public event ValueChangedEventHandler ValueChanged;

        /// <summary>
        /// The label of each step, read at index Value. It always holds at least Maximum + 1
        /// entries, so the callers can fill it index by index after setting Maximum.
        /// </summary>
        public string[] ItemStgList = new string[11];

        /// <summary>The knob body image, drawn by SetKnobBodyColor and setDimensions.</summary>
        public Bitmap bKnob;

        private int mValue = 0;
        private int mMinimum = 0;
        private int mMaximum = 10;
        private bool mShowSmallScale = true;
        private bool mShowLargeScale = true;
        private bool mShowValue = true;

        private Color BodyColor = SystemColors.Control;
        private int BodyShade = 55;

        // The scale sweeps 270 degrees clockwise from the lower left (135 degrees, y pointing
        // down) to the lower right, leaving the gap at the bottom.
        private const float StartAngle = 135f;
        private const float SweepAngle = 270f;

        private Point Centre;
        private int BodyRadius;
        private Rectangle LabelArea;
        private bool Dragging;

        public KnobControl()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            setDimensions();
        }

        /// <summary>
        /// The current step. A value outside Minimum..Maximum is held at the nearer end.
        /// </summary>
        public int Value
        {
            get { return mValue; }
            set
            {
                if (value > mMaximum) value = mMaximum;
                if (value < mMinimum) value = mMinimum;
                if (value == mValue) return;

                mValue = value;
                Invalidate();
                if (ValueChanged != null) ValueChanged(this);
            }
        }

        public int Minimum
        {
            get { return mMinimum; }
            set { mMinimum = value; Invalidate(); }
        }

        public int Maximum
        {
            get { return mMaximum; }
            set
            {
                mMaximum = value;
                if (ItemStgList.Length <= value) Array.Resize(ref ItemStgList, value + 1);
                Invalidate();
            }
        }

        /// <summary>A short tick at every step.</summary>
        public bool ShowSmallScale
        {
            get { return mShowSmallScale; }
            set { mShowSmallScale = value; Invalidate(); }
        }

        /// <summary>A long tick at both ends and at every fifth step.</summary>
        public bool ShowLargeScale
        {
            get { return mShowLargeScale; }
            set { mShowLargeScale = value; Invalidate(); }
        }

        /// <summary>The label of the current step under the knob.</summary>
        public bool ShowValue
        {
            get { return mShowValue; }
            set { mShowValue = value; setDimensions(); Invalidate(); }
        }

        /// <summary>
        /// Draws a new knob body (bKnob) in the given colour, lit from the upper left; shade is how
        /// much lighter and darker its two sides are (0 gives a flat body).
        /// </summary>
        public void SetKnobBodyColor(Color color, int shade)
        {
            BodyColor = color;
            BodyShade = shade;

            int d = Math.Max(2 * BodyRadius, 1);
            bKnob = new Bitmap(d, d);
            using (Graphics g = Graphics.FromImage(bKnob))
            using (LinearGradientBrush br = new LinearGradientBrush(new Rectangle(0, 0, d, d), Shift(color, shade), Shift(color, -shade), 45f))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.FillEllipse(br, 0, 0, d - 1, d - 1);
                g.DrawEllipse(SystemPens.ControlDarkDark, 0, 0, d - 1, d - 1);
            }
        }

        /// <summary>
        /// Lays the knob, its scale and its label out in the control's present size and redraws the
        /// body to fit.
        /// </summary>
        public void setDimensions()
        {
            int labelHeight = mShowValue ? 2 * Font.Height : 0;
            int side = Math.Min(ClientSize.Width, ClientSize.Height - labelHeight);

            BodyRadius = Math.Max(side / 2 - 8, 1);
            Centre = new Point(ClientSize.Width / 2, Math.Max(side, 0) / 2);
            LabelArea = new Rectangle(0, Math.Max(side, 0), ClientSize.Width, labelHeight);

            if (bKnob != null) bKnob.Dispose();
            SetKnobBodyColor(BodyColor, BodyShade);
        }

        private static Color Shift(Color c, int amount)
        {
            return Color.FromArgb(c.A, Clip(c.R + amount), Clip(c.G + amount), Clip(c.B + amount));
        }

        private static int Clip(int v)
        {
            return v < 0 ? 0 : (v > 255 ? 255 : v);
        }

        // Angle of a step on the scale, in degrees clockwise from the positive x axis.
        private float AngleOf(int step)
        {
            if (mMaximum <= mMinimum) return StartAngle;
            return StartAngle + SweepAngle * (step - mMinimum) / (mMaximum - mMinimum);
        }

        // The step nearest the direction of point p seen from the centre. A point in the gap at
        // the bottom goes to the nearer end.
        private int StepAt(Point p)
        {
            double a = Math.Atan2(p.Y - Centre.Y, p.X - Centre.X) * 180.0 / Math.PI;
            double rel = ((a - StartAngle) % 360.0 + 360.0) % 360.0;
            if (rel > SweepAngle) rel = (rel > (360.0 + SweepAngle) / 2) ? 0 : SweepAngle;
            return mMinimum + (int)Math.Round(rel / SweepAngle * (mMaximum - mMinimum));
        }

        private PointF OnCircle(float angle, float radius)
        {
            double r = angle * Math.PI / 180.0;
            return new PointF(Centre.X + (float)(radius * Math.Cos(r)), Centre.Y + (float)(radius * Math.Sin(r)));
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            setDimensions();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            setDimensions();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Color ink = Enabled ? ForeColor : SystemColors.GrayText;

            using (Pen pen = new Pen(ink))
            {
                for (int i = mMinimum; i <= mMaximum; i++)
                {
                    bool large = mShowLargeScale && (i == mMinimum || i == mMaximum || (i - mMinimum) % 5 == 0);
                    if (large || mShowSmallScale)
                        g.DrawLine(pen, OnCircle(AngleOf(i), BodyRadius + 2), OnCircle(AngleOf(i), BodyRadius + (large ? 8 : 5)));
                }
            }

            if (bKnob != null)
                g.DrawImage(bKnob, Centre.X - BodyRadius, Centre.Y - BodyRadius, 2 * BodyRadius, 2 * BodyRadius);

            using (Pen pointer = new Pen(ink, 2))
            {
                g.DrawLine(pointer, OnCircle(AngleOf(mValue), BodyRadius * 0.3f), OnCircle(AngleOf(mValue), BodyRadius - 3));
            }

            if (mShowValue && mValue >= 0 && mValue < ItemStgList.Length && ItemStgList[mValue] != null)
            {
                using (StringFormat sf = new StringFormat())
                using (Brush br = new SolidBrush(ink))
                {
                    sf.Alignment = StringAlignment.Center;
                    g.DrawString(ItemStgList[mValue], Font, br, LabelArea, sf);
                }
            }

            if (Focused) ControlPaint.DrawFocusRectangle(g, ClientRectangle);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Button != MouseButtons.Left) return;

            int dx = e.X - Centre.X, dy = e.Y - Centre.Y;
            if (dx * dx + dy * dy <= BodyRadius * BodyRadius)
            {
                // On the body: the knob follows the mouse until the button is let go.
                Dragging = true;
            }
            else
            {
                // Beside the body: one step towards the side clicked.
                int target = StepAt(e.Location);
                if (target > mValue) Value = mValue + 1;
                else if (target < mValue) Value = mValue - 1;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (Dragging) Value = StepAt(e.Location);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Dragging = false;
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            switch (e.KeyCode)
            {
                case Keys.Up:
                case Keys.Right:
                    Value = mValue + 1;
                    e.Handled = true;
                    break;
                case Keys.Down:
                case Keys.Left:
                    Value = mValue - 1;
                    e.Handled = true;
                    break;
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }
    }
}
