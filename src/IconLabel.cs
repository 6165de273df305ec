/*
 * A label that paints everything itself: it fills the client area with BackColor, draws the
 * optional Image as a square on the left edge, and draws the text vertically centred in the
 * remaining width. When AutoSize is on, OnTextChanged recomputes only the width so that the text
 * and the image square fit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVel
{
    public class IconLabel : Label
    {
        public IconLabel()
        {
            // UserPaint hands all drawing to OnPaint, and ResizeRedraw is needed because the image
            // square is centred on the current Height.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
            ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint |
            ControlStyles.OptimizedDoubleBuffer, true);
            Margin = new Padding(0);
            AutoSize = false;
        }

        /// <summary>
        /// This auto-property replaces the base Label setting without calling it, so only
        /// OnTextChanged reacts to it.
        /// </summary>
        [DefaultValue(false)]
        public override bool AutoSize { get; set; }


        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Only the width follows the text: measured width plus the image slot that OnPaint
            // draws, one text height plus 10, e.g. text 80x17 gives width 107.
            if (AutoSize)
            {
                var Size = TextRenderer.MeasureText(Text, Font);
                Size.Width += Size.Height + 10;
                Width = Size.Width;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            base.OnPaintBackground(e);
            var TextSize = TextRenderer.MeasureText(Text, Font);
            TextSize.Height += 10;
            // The square side is the text height plus 10, centred vertically: Height 40 with a
            // text height of 17 gives side 27 at y 6.
            Rectangle ImageRect = new Rectangle(0, (Height - TextSize.Height) / 2, TextSize.Height, TextSize.Height);
            Rectangle TextRect = new Rectangle(Image != null ? ImageRect.Width : 0, 0, Width - (Image != null ? ImageRect.Width : 0), Height);
            using (SolidBrush drawBrush = new SolidBrush(ForeColor))
            {
             
                Brush bkbrush = new SolidBrush(BackColor);
                e.Graphics.FillRectangle(bkbrush, ClientRectangle);
                bkbrush.Dispose();
                StringFormat drawFormat = new StringFormat();
                drawFormat.LineAlignment = StringAlignment.Center;
                if (Image != null)
                {
                    e.Graphics.DrawImage(Image, ImageRect);
                }

                e.Graphics.DrawString(Text, Font, drawBrush, TextRect, drawFormat);
                drawFormat.Dispose();
            }
        }
    }
}
