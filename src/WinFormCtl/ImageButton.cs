/*
 * A flat, borderless button with a hand cursor that draws its Image at the top centre and its text
 * centred in a strip along the bottom. Mouse enter and leave flip MyCapture and repaint, and
 * OnPaint draws the text bold and slightly larger while the pointer is over the button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVel.WinFormCtl
{
    public class ImageButton : Button
    {
        private bool MyCapture { get; set; }

        public ImageButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            BackColor = Color.Transparent;
            Cursor = Cursors.Hand;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            base.OnPaintBackground(e);

            //绘制文字
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            if (Image != null)
            {
                var x = (Width - Image.Width) / 2;
                var y = (Height - Image.Height) / 2;
                // The image keeps its own pixel size and sits at the top edge, centred across: a
                // width of 80 with a 48-pixel image gives x 16.
                e.Graphics.DrawImage(Image, new Rectangle(x, 0, Image.Width, Image.Height));
            }

            StringFormat drawFormat = new StringFormat();

            drawFormat.LineAlignment = StringAlignment.Center;
            drawFormat.Alignment = StringAlignment.Center;
            //Draw  String
            SolidBrush drawBrush = new SolidBrush(ForeColor);
            // The text strip starts at four fifths of the height and is one fifth plus 3 tall:
            // Height 100 gives y 80 and height 23.
            Rectangle TextRect = new Rectangle(0, Height * 4 / 5, Width, Height / 5 + 3);
            if (MyCapture)
            {
                // The bold font is rebuilt on each hover paint and released by the using block.
                using (Font bold = new Font(Font.FontFamily, Font.Size + 0.3F,FontStyle.Bold))
                    e.Graphics.DrawString(Text, bold, drawBrush, TextRect, drawFormat);
            }
            else
            {
                e.Graphics.DrawString(Text, Font, drawBrush, TextRect, drawFormat);
            }
            drawBrush.Dispose();
            drawFormat.Dispose();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            MyCapture = true;
            Invalidate();

        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            MyCapture = false;
            Invalidate();
        }
    }
}
