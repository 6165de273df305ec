/*
 * Grabs the primary screen into a bitmap when constructed, then shows it full-screen under a dark
 * shade so the user can drag out a rectangle. Mouse down records the start, mouse move rebuilds
 * the rectangle and repaints, and a left mouse up passes it to SelectArea. SelectArea crops the
 * bitmap and closes the form with OK or Cancel. Esc and a right click close with Cancel. The
 * screen bitmap and the hint font belong to the form and are released in Dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVel.AppForm
{
    /// <summary>
    /// 截屏: shows the screen and lets the user drag out an area; Image holds that area, or null
    /// when the user cancels with Esc or a right click.
    /// </summary>
    public class CaptureForm : Form
    {
        private readonly Bitmap screen;
        private readonly Font hintFont = new Font("微软雅黑", 12F);
        private Point start;
        private Rectangle area;
        private bool dragging;

        public CaptureForm()
        {
            var bounds = Screen.PrimaryScreen.Bounds;
            screen = new Bitmap(bounds.Width, bounds.Height);
            try
            {
                using (var g = Graphics.FromImage(screen))
                {
                    g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
                }
            }
            catch (Exception exp)
            {
                // A failed copy is only logged; the form still opens, showing the bitmap as it was
                // created rather than the screen.
                Program.Loger.Error(exp);
            }
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.Manual;
            this.Bounds = bounds;
            this.TopMost = true;
            this.ShowInTaskbar = false;
            this.Cursor = Cursors.Cross;
            this.DoubleBuffered = true;
            this.KeyPreview = true;
        }

        /// <summary>
        /// 选中的区域
        /// </summary>
        public Image Image { get; private set; }

        /// <summary>
        /// Cuts the area out of the screen picture and closes the form; an empty area gives null.
        /// </summary>
        public void SelectArea(Rectangle rect)
        {
            // Clips the rectangle to the bitmap, so a drag that runs past the edge keeps only its
            // visible part: (-10,-10,50,50) becomes (0,0,40,40).
            rect.Intersect(new Rectangle(Point.Empty, screen.Size));
            Image = rect.Width > 0 && rect.Height > 0 ? screen.Clone(rect, screen.PixelFormat) : null;
            // A click with no movement leaves area empty, so Image is null and the result is
            // Cancel.
            this.DialogResult = Image == null ? DialogResult.Cancel : DialogResult.OK;
            this.Close();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Escape)
            {
                Image = null;
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Right)
            {
                Image = null;
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                return;
            }
            // Any button other than the right one starts a drag, but only a left release in
            // OnMouseUp finishes it.
            start = e.Location;
            area = Rectangle.Empty;
            dragging = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragging)
            {
                // Taking the min and max of the two corners keeps width and height non-negative,
                // whichever way the user drags.
                area = Rectangle.FromLTRB(Math.Min(start.X, e.X), Math.Min(start.Y, e.Y), Math.Max(start.X, e.X), Math.Max(start.Y, e.Y));
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (dragging && e.Button == MouseButtons.Left)
            {
                dragging = false;
                SelectArea(area);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawImage(screen, 0, 0);
            using (var shade = new SolidBrush(Color.FromArgb(100, Color.Black)))
            {
                // The whole screen is dimmed first; the next step redraws the chosen area from the
                // unshaded bitmap so that it stands out.
                e.Graphics.FillRectangle(shade, ClientRectangle);
            }
            if (area.Width > 0 && area.Height > 0)
            {
                e.Graphics.DrawImage(screen, area, area, GraphicsUnit.Pixel);
                e.Graphics.DrawRectangle(Pens.Red, area);
            }
            TextRenderer.DrawText(e.Graphics, MainForm.LoadResFromKey("CaptureHint"), hintFont, new Point(20, 20), Color.White);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                screen.Dispose();
                hintFont.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
