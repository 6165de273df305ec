/*
 * A table layout panel with a translucent background and a one-pixel solid border, built the same
 * way: Opacity, clamped to 0-255, sets the alpha of BackColor while keeping its RGB, and
 * BorderColor repaints only when it changes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace ObroVel.WinFormCtl
{
    public class TransTableLayout: TableLayoutPanel
    {
        private int _opacity = 20;
        private Color _borderColor = Color.FromArgb(0, 94, 177);

        public TransTableLayout()
        {
            this.DoubleBuffered = true;
            // The protected DoubleBuffered property is set again through reflection.
            this.GetType().GetProperty("DoubleBuffered",
        BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this, true, null);
            BackColor = Color.FromArgb(_opacity, BackColor);
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            // Scrolling repaints the whole control so that the translucent background and border
            // are redrawn in full rather than only in the newly exposed area.
            Invalidate();
        }

        [Bindable(true)]
        [Category("Custom")]
        [DefaultValue(20)]
        [Description("背景的透明度. 有效值0-255")]
        public int Opacity
        {
            get { return _opacity; }
            set
            {
                // 300 becomes 255 and -5 becomes 0.
                if (value > 255)
                    value = 255;
                else if (value < 0)
                    value = 0;
                _opacity = value;
                BackColor = Color.FromArgb(value, BackColor);
                Invalidate();
            }
        }

        [Bindable(true)]
        [Category("Custom")]
        [Description("边框颜色")]
        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                if (_borderColor != value)
                {
                    _borderColor = value;
                    Invalidate();
                }
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            // The border is drawn before base.OnPaint, so the base painting and any Paint handlers
            // draw after it and can cover it.
            ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle,
                BorderColor, 1, ButtonBorderStyle.Solid,
                BorderColor, 1, ButtonBorderStyle.Solid,
                BorderColor, 1, ButtonBorderStyle.Solid,
                BorderColor, 1, ButtonBorderStyle.Solid);
            base.OnPaint(e);
        }
    }
}
