using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ObroVel.AppForm.UserControls
{
    /// <summary>
    /// 图像对比: pictures added are shown side by side; saving ends the comparison and hands on one picture made of them.
    /// </summary>
    public class PicCompareControl : UserControl
    {
        private readonly List<Image> pictures = new List<Image>();
        private readonly FlowLayoutPanel toolBar;
        private readonly Button buttonSave, buttonClear, buttonClose;
        private readonly Panel canvas;

        public PicCompareControl()
        {
            toolBar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 40, Name = "toolBar", BackColor = Color.FromArgb(19, 89, 185) };
            buttonSave = PicEditControl.ToolButton("buttonSave", ButtonSave_Click);
            buttonClear = PicEditControl.ToolButton("buttonClear", (s, e) => ClearPics());
            buttonClose = PicEditControl.ToolButton("buttonClose", (s, e) => EndComparison());
            toolBar.Controls.AddRange(new Control[] { buttonSave, buttonClear, buttonClose });
            canvas = new Panel { Dock = DockStyle.Fill, BackColor = Color.Black, Name = "canvas" };
            canvas.Paint += (s, e) => DrawSideBySide(e.Graphics, canvas.ClientRectangle);
            canvas.Resize += (s, e) => canvas.Invalidate();
            this.Controls.Add(canvas);
            this.Controls.Add(toolBar);
            OnInputLanguageChange(AppConfig.Lange);
        }

        /// <summary>
        /// 对比后的图像
        /// </summary>
        public event Action<Bitmap> OnSaved;

        /// <summary>
        /// 关闭对比
        /// </summary>
        public event Action OnClosed;

        public void Add(Image image)
        {
            if (image == null)
            {
                return;
            }
            pictures.Add(new Bitmap(image));
            canvas.Invalidate();
        }

        public void ClearPics()
        {
            foreach (var picture in pictures)
            {
                picture.Dispose();
            }
            pictures.Clear();
            canvas.Invalidate();
        }

        /// <summary>
        /// Saving ends the comparison as 退出 does, then hands on the picture made of the pictures compared.
        /// </summary>
        private void ButtonSave_Click(object sender, EventArgs e)
        {
            if (pictures.Count == 0)
            {
                return;
            }
            var composite = Composite();
            EndComparison();
            OnSaved?.Invoke(composite);
        }

        private void EndComparison()
        {
            ClearPics();
            Hide();
            OnClosed?.Invoke();
        }

        public void OnInputLanguageChange(MulLang.Language language)
        {
            buttonSave.Text = MainForm.LoadResFromKey("uiButtonSaveBtn");
            buttonClear.Text = MainForm.LoadResFromKey("ClearPics");
            buttonClose.Text = MainForm.LoadResFromKey("uiButtonClose");
        }

        /// <summary>
        /// The pictures side by side, each as tall as the tallest one.
        /// </summary>
        private Bitmap Composite()
        {
            int height = pictures.Max(p => p.Height);
            int width = pictures.Sum(p => p.Width * height / p.Height);
            var bmp = new Bitmap(width, height);
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Black);
                DrawSideBySide(g, new Rectangle(0, 0, width, height));
            }
            return bmp;
        }

        /// <summary>
        /// Lays the pictures in a row, each scaled to one height, the row zoomed to fit the area and centred.
        /// </summary>
        private void DrawSideBySide(Graphics g, Rectangle area)
        {
            if (pictures.Count == 0)
            {
                return;
            }
            int height = pictures.Max(p => p.Height);
            float total = pictures.Sum(p => (float)p.Width * height / p.Height);
            float scale = Math.Min(area.Width / total, (float)area.Height / height);
            float x = area.X + (area.Width - total * scale) / 2;
            float y = area.Y + (area.Height - height * scale) / 2;
            foreach (var picture in pictures)
            {
                float w = (float)picture.Width * height / picture.Height * scale;
                g.DrawImage(picture, x, y, w, height * scale);
                x += w;
            }
        }
    }
}
