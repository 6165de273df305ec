/*
 * A PictureBox tile that draws its Id as white centred text across its lower edge, a yellow border
 * while hovered or selected, and a delete icon in a 30-pixel top-right square while hovered. A
 * single left press outside that square selects this tile and clears every sibling. A press and
 * release both inside the square, or a DeleteMe call, raise OnClosing; unless a handler cancels,
 * the tile leaves its parent, raises OnDeleted and disposes itself. mouseIn, downInclose and
 * _isSelected carry state from the mouse handlers to OnPaint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVel
{
    /// <summary>
    /// 可关闭自绘图片
    /// </summary>
    public class MyPicture : PictureBox
    {
        private bool mouseIn;
        /// <summary>
        /// Records whether the last single left press hit the close square, so OnMouseUp closes
        /// only when press and release both land there.
        /// </summary>
        private bool downInclose;

        private bool _isSelected;

        /// <summary>
        /// 选中
        /// </summary>
        public event EventHandler OnSelected;

        /// <summary>
        /// 正在关闭面板
        /// </summary>
        public event CancelEventHandler OnClosing;

        /// <summary>
        /// 图片已删除
        /// </summary>
        public event Action<MyPicture> OnDeleted;

        /// <summary>
        /// 文件在本机保存的路径
        /// </summary>
        public string FileFullPath { get; set; }

        public string Id { get; set; }

        /// <summary>
        /// 选框颜色
        /// </summary>
        [Category("Me")]
        [Browsable(true)]
        [ReadOnly(false)]
        public Color HoverColor { get; set; }

        /// <summary>
        /// Starts empty, so Contains is false until OnResize places it.
        /// </summary>
        private Rectangle _CloseIconRect;


        public MyPicture()
        {

            HoverColor = Color.FromArgb(88, 113, 188);
            Font = new Font("宋体", 9f, FontStyle.Regular);
            Padding = new Padding(0);
        }

        #region 鼠标事件
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Clicks == 1 skips the second press of a double click.
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                downInclose = _CloseIconRect.Contains(e.Location);

                if (!downInclose)
                {
                    OnSelected?.Invoke(this, EventArgs.Empty);
                    // Each sibling is cast to MyPicture, so the parent must hold only MyPicture
                    // controls; another control type throws InvalidCastException.
                    foreach (MyPicture i in Parent.Controls)
                    {
                        i.IsSelected = false;
                    }
                    IsSelected = true;
                    Parent.Invalidate();
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (downInclose && _CloseIconRect.Contains(e.Location))
            {
                CancelEventArgs ce = new CancelEventArgs(false);
                OnClosing?.Invoke(this, ce);
                if (!ce.Cancel)
                {
                    // Removal and OnDeleted come before Dispose so handlers still see a live
                    // control; the return skips Invalidate on the disposed tile.
                    Parent.Controls.Remove(this);
                    OnDeleted?.Invoke(this);
                    Dispose();
                    return;
                }

            }
            Invalidate();
        }


        /// <summary>
        /// 删除自己
        /// </summary>
        public void DeleteMe()
        {
            // Same cancellable close sequence as the close-icon click, but with no mouse check.
            CancelEventArgs ce = new CancelEventArgs(false);
            OnClosing?.Invoke(this, ce);
            if (!ce.Cancel)
            {
                Parent.Controls.Remove(this);
                OnDeleted?.Invoke(this);
                Dispose();
            }
        }
        #endregion
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Repaints only on a real change, so clearing already-unselected siblings draws
                // nothing.
                if (_isSelected != value)
                {
                    _isSelected = value;
                    Invalidate();
                }
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            mouseIn = true;
            BackColor = HoverColor;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            mouseIn = false;
            BackColor = Color.Transparent;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // For Width 120 the close square is X=90, Y=0, 30 by 30.
            Size size = new Size(30, 30);
            _CloseIconRect.X = Width - size.Width;
            _CloseIconRect.Y = 0;
            _CloseIconRect.Width = size.Width;
            _CloseIconRect.Height = size.Height;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            StringFormat format = new StringFormat();
            format.LineAlignment = StringAlignment.Center;
            format.Alignment = StringAlignment.Center;
            Brush brush = new SolidBrush(Color.White);
            // Lower fifth plus 3 pixels: for 120 by 100 the text box is (0, 80, 120, 23).
            Rectangle textrect = new Rectangle(0, Height * 4 / 5, Width, Height / 5 + 3);
            e.Graphics.DrawString(Id, Font, brush, textrect, format);
            brush.Dispose();
            format.Dispose();

            if (mouseIn || IsSelected)
            {

                if (mouseIn)
                {

                    // The icon appears only while hovered; selection alone shows just the border.
                    e.Graphics.DrawImage(Properties.Resources.delete, _CloseIconRect);


                }
                var rect = ClientRectangle;
                // Shrinks by 2 on each side so the 2-pixel pen stays inside; a 120 by 100 client
                // gives (2, 2, 116, 96).
                rect.Inflate(-2, -2);
                Pen pen = new Pen(Color.Yellow, 2);
                e.Graphics.DrawRectangle(pen, rect);
                pen.Dispose();
            }
        }
    }
}
