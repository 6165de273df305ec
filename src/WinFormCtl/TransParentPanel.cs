/*
 * A panel with a translucent background and a one-pixel solid border. Opacity, clamped to 0-255,
 * becomes the alpha of BackColor, and OnPaint draws the border in BorderColor after the base
 * painting.
 */
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace ObroVel.WinFormCtl
{
    public class TransParentPanel : Panel
    {
        private int _opacity = 20;
        private Color _borderColor = Color.FromArgb(0, 94, 177);

        public TransParentPanel()
        {
            this.DoubleBuffered = true;
            // The same protected property is set again through reflection on the runtime type.
            this.GetType()
            .GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(this, true, null);
            // Only the alpha changes and the current RGB is kept, so the default gives alpha 20.
            BackColor = Color.FromArgb(_opacity, BackColor);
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
                // Out-of-range values are clamped, not rejected: 300 becomes 255 and -5 becomes 0.
                if (value > 255)
                    value = 255;
                else if (value < 0)
                    value = 0;
                _opacity = value;
                // Because only the alpha is replaced, setting Opacity repeatedly keeps the same
                // RGB.
                BackColor = Color.FromArgb(_opacity, BackColor);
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
                // Assigning the same colour skips the repaint.
                if (_borderColor != value)
                {
                    _borderColor = value;
                    Invalidate();
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Drawn after base.OnPaint so that the border lies over anything painted there.
            ControlPaint.DrawBorder(e.Graphics, this.ClientRectangle,
                BorderColor, 1, ButtonBorderStyle.Solid,
                BorderColor, 1, ButtonBorderStyle.Solid,
                BorderColor, 1, ButtonBorderStyle.Solid,
                BorderColor, 1, ButtonBorderStyle.Solid);
        }
    }
}
