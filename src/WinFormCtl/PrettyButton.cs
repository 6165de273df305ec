/*
 * A flat button that fills its whole client area with a vertical gradient and draws its text
 * centred on top. The gradient's top colour comes from ControlState, which the mouse handlers move
 * between Normal, Hover and Pressed, or is yellow when IsSelected is set; the bottom colour is
 * GradientColorTo. The colour property setters invalidate so that changes show at once, and
 * IsAutoForeColor makes the text black or white depending on how dark the state colour is.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ObroVel.WinFormCtl
{
    public class PrettyButton : Button
    {
        /// <summary>
        /// Written by the mouse handlers and read only by OnPaint to choose the state colour.
        /// </summary>
        private ControlState ControlState { get; set; }

        private int radius;

        [Category("Me"), Browsable(true), ReadOnly(false)]
        public int Radius
        {
            get { return radius; }
            set { radius = value; Invalidate(); }
        }

        /// <summary>
        /// 当按钮处于边缘凸出样式时是否显示小关闭按钮
        /// </summary>
		[Category("Me"), Browsable(true), ReadOnly(false)]
        public ShowCloseIconWay ShowCloseIconWay { get; set; }

        Color _baseColor = Color.FromArgb(34, 54, 110);
        Color _hoverColor = Color.FromArgb(64, 158, 255);
        Color _normalColor = Color.FromArgb(34, 54, 110);
        Color _pressedColor = Color.FromArgb(58, 142, 230);
        public Color _gradientColorFrom = Color.Navy;
        public Color _gradientColorTo = Color.Black;

        /// <summary>
        /// Each DefaultValue string matches its field initializer, so the designer leaves an
        /// unchanged colour out of the generated code.
        /// </summary>
        [Category("Me"), Browsable(true), ReadOnly(false)]
        [DefaultValue(typeof(Color), "34, 54, 110")]
        public Color NormalColor
        {
            get { return _normalColor; }
            set { _normalColor = value; Invalidate(); }
        }

        [Category("Me"), Browsable(true), ReadOnly(false)]
        [DefaultValue(typeof(Color), "64, 158, 255")]
        public Color HoverColor
        {
            get { return _hoverColor; }
            set { _hoverColor = value; Invalidate(); }
        }

        [Category("Me"), Browsable(true), ReadOnly(false)]
        public bool IsAutoForeColor { get; set; }

        [Category("Me"), Browsable(true), ReadOnly(false)]
        [DefaultValue(typeof(Color), "58,142,230")]
        public Color PressedColor
        {
            get { return _pressedColor; }
            set { _pressedColor = value; Invalidate(); }
        }

        [Category("Me"), Browsable(true), ReadOnly(false)]
        public Color GradientColorFrom
        {
            get { return _gradientColorFrom; }
            set { _gradientColorFrom = value; Invalidate(); }
        }

        [Category("Me"), Browsable(true), ReadOnly(false)]
        public Color GradientColorTo
        {
            get { return _gradientColorTo; }
            set { _gradientColorTo = value; Invalidate(); }
        }

        public PrettyButton()
        {
            Radius = 15;
            FlatStyle = FlatStyle.Flat;
            Width = 140;
            Height = 50;
            FlatAppearance.BorderSize = 0;
            ControlState = ControlState.Normal;
            IsAutoForeColor = false;
            ForeColor = Color.White;
            // UserPaint hands all drawing to OnPaint, and double buffering together with
            // AllPaintingInWmPaint avoids a separate background erase.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
          ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint |
          ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            ControlState = ControlState.Hover;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            ControlState = ControlState.Normal;
        }

        bool downInclose;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Only a single left-button press counts; the second press of a double click (Clicks
            // 2) leaves the state unchanged.
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                // Records whether the press began inside the close icon area, and is false
                // whenever the icon is hidden.
                downInclose = ShowCloseIconWay != ShowCloseIconWay.Hide && _CloseIconRect.Contains(e.Location);
                ControlState = ControlState.Pressed;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                // Releasing inside the button returns to Hover and repaints; releasing after
                // dragging outside returns to Normal.
                if (ClientRectangle.Contains(e.Location))
                {
                    ControlState = ControlState.Hover;
                    Invalidate();
                }
                else
                {
                    ControlState = ControlState.Normal;
                }
            }
        }

        private bool _isSelected;

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                Invalidate();
            }
        }

        private System.Drawing.Rectangle _CloseIconRect;


        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            base.OnPaintBackground(e);

            //可以消除锯齿 
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;

            // Starting at y 2 with the full height places the centred text 2 pixels below the true
            // centre.
            Rectangle bgRect = new Rectangle(0, 2, Width, Height);

            Color bgColor;
            // GradientColorFrom remains the top colour only when the button is not selected and is
            // either disabled or in a state outside the four listed cases.
            Color rectBgColor = GradientColorFrom;
            if (this.Enabled)
            {
                switch (this.ControlState)
                {
                    case ControlState.Hover:
                        bgColor = HoverColor;
                        rectBgColor = bgColor;
                        break;
                    case ControlState.Pressed:
                        bgColor = PressedColor;
                        rectBgColor = bgColor;
                        break;
                    case ControlState.Normal:
                        bgColor = NormalColor;
                        rectBgColor = bgColor;
                        break;
                    case ControlState.Selected:
                        bgColor = Color.Black;
                        rectBgColor = bgColor;
                        break;
                    default:
                        bgColor = NormalColor;
                        break;
                }
            }
            else
            {
                bgColor = NormalColor;
            }

            // Selection overrides every state and the disabled look for the top colour, but
            // bgColor, which drives the text contrast, is unchanged.
            if (IsSelected)
            {
                rectBgColor = Color.Yellow;
            }

            // An angle of 90 degrees runs the blend from rectBgColor at the top to GradientColorTo
            // at the bottom.
            LinearGradientBrush grBrush = new LinearGradientBrush(ClientRectangle, rectBgColor,
            GradientColorTo, 90);
            e.Graphics.FillRectangle(grBrush, ClientRectangle);
            grBrush.Dispose();

            using (var bkBrush = new SolidBrush(bgColor))
            {
                // With IsAutoForeColor the text colour is picked against bgColor, not against the
                // gradient that was actually painted.
                Brush drawBrush = IsAutoForeColor ? new SolidBrush(ContrastColor(bgColor)) : new SolidBrush(ForeColor);
                StringFormat drawFormat = new StringFormat();
                drawFormat.LineAlignment = StringAlignment.Center;
                drawFormat.Alignment = StringAlignment.Center;
                if (this.Enabled)
                {
                    e.Graphics.DrawString(Text, Font, drawBrush, bgRect, drawFormat);
                }
                else
                {
                    // Disabled text ignores both ForeColor and IsAutoForeColor.
                    e.Graphics.DrawString(Text, Font, Brushes.DarkSlateBlue, bgRect, drawFormat);
                }
                drawBrush.Dispose();
                drawFormat.Dispose();
            }
        }

        /// <summary>
        /// Builds a closed path of four quarter arcs, clockwise from the top left, joined by
        /// straight edges; radius is used as the arc box size, so it acts as a diameter. For rect
        /// 0,0,140,50 and radius 15 the arc boxes sit at (0,0), (125,0), (125,35) and (0,35).
        /// </summary>
        private System.Drawing.Drawing2D.GraphicsPath GetRoundedRectPath(System.Drawing.Rectangle rect, int radius)
        {
            int diameter = radius;
            Rectangle arcRect = new Rectangle(rect.Location, new Size(diameter, diameter));
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();

            // top left arc     
            path.AddArc(arcRect, 180, 90);

            arcRect.X = rect.Right - diameter;
            path.AddArc(arcRect, 270, 90);

            arcRect.Y = rect.Bottom - diameter;
            path.AddArc(arcRect, 0, 90);

            arcRect.X = rect.Left;
            path.AddArc(arcRect, 90, 90);

            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Returns black for light colours and white for dark ones, where the value tested is one
        /// minus the weighted brightness over 255. The default normal colour 34,54,110 gives about
        /// 0.79 and so white; the default hover colour 64,158,255 gives about 0.45 and so black.
        /// </summary>
        private Color ContrastColor(Color color)
        {
            int LuminanceStd = 0;
            double Luminance = 1 - (0.299 * color.R + 0.587 * color.G + 0.114 * color.B) / 255;
            if (Luminance < 0.5)
            {
                LuminanceStd = 0;
            }
            else
            {
                LuminanceStd = 255;
            }

            return Color.FromArgb(LuminanceStd, LuminanceStd, LuminanceStd);
        }
    }
}
