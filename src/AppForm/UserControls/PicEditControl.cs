/*
 * Lets the user draw lines, free strokes and text over a picture shown zoomed to fit a canvas,
 * then hands on a copy with the drawing in it. ToPicture turns mouse positions into picture
 * pixels, so every shape is stored at the picture's own scale. Canvas_Paint repeats the zoom and
 * offset as a transform, while saving draws the same shapes onto a full-size copy without one. A
 * drag builds its shape in drawing until mouse up moves it into shapes. Text goes through a
 * floating text box, committed on leave, on the next text click or on save.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace ObroVel.AppForm.UserControls
{
    /// <summary>
    /// 图像编辑: draws lines, free pen strokes and texts (the shapes of PopWriteControl.cs) over
    /// ToothPic; saving hands on a copy of the picture with the drawing burnt into it.
    /// </summary>
    public class PicEditControl : UserControl
    {
        private readonly FlowLayoutPanel toolBar;
        private readonly Button buttonLine, buttonPen, buttonText, buttonColor, buttonClear, buttonSave;
        private readonly Label labelWidth;
        private readonly ComboBox comboWidth;
        private readonly Panel canvas;
        private readonly TextBox textBoxInput;
        /// <summary>
        /// Finished shapes in picture pixels, drawn in the order they were added.
        /// </summary>
        private readonly List<MyShape> shapes = new List<MyShape>();
        private Bitmap toothPic;
        private ShapeType shapeType = ShapeType.Line;
        private Color color = Color.Red;
        /// <summary>
        /// The shape under an open drag, or null; it is painted after the finished shapes but is
        /// saved only once mouse up adds it to them.
        /// </summary>
        private MyShape drawing;

        public PicEditControl()
        {
            toolBar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 40, Name = "toolBar", BackColor = Color.FromArgb(19, 89, 185) };
            buttonLine = ToolButton("buttonLine", (s, e) => shapeType = ShapeType.Line);
            buttonPen = ToolButton("buttonPen", (s, e) => shapeType = ShapeType.Writer);
            buttonText = ToolButton("buttonText", (s, e) => shapeType = ShapeType.Text);
            buttonColor = ToolButton("buttonColor", ButtonColor_Click);
            labelWidth = new Label { AutoSize = true, ForeColor = Color.White, Margin = new Padding(8, 10, 0, 0) };
            comboWidth = new ComboBox { Name = "comboWidth", DropDownStyle = ComboBoxStyle.DropDownList, Width = 50, Margin = new Padding(3, 7, 3, 3) };
            comboWidth.Items.AddRange(new object[] { 1, 2, 3, 4, 5, 6, 8, 10 });
            // Index 2 selects a width of 3.
            comboWidth.SelectedIndex = 2;
            buttonClear = ToolButton("buttonClear", (s, e) => ClearHisDraws());
            buttonSave = ToolButton("buttonSave", ButtonSave_Click);
            toolBar.Controls.AddRange(new Control[] { buttonLine, buttonPen, buttonText, buttonColor, labelWidth, comboWidth, buttonClear, buttonSave });
            buttonColor.BackColor = color;

            // Double buffering keeps the canvas from flickering while it is repainted on every
            // mouse move of a drag.
            canvas = new DoubleBufferedPanel { Dock = DockStyle.Fill, BackColor = Color.Black, Name = "canvas", Cursor = Cursors.Cross };
            canvas.Paint += Canvas_Paint;
            canvas.MouseDown += Canvas_MouseDown;
            canvas.MouseMove += Canvas_MouseMove;
            canvas.MouseUp += Canvas_MouseUp;
            textBoxInput = new TextBox { Name = "textBoxInput", Visible = false, Width = 200 };
            textBoxInput.KeyDown += TextBoxInput_KeyDown;
            // Leaving the text box commits its text, so clicking elsewhere keeps what was typed.
            textBoxInput.Leave += (s, e) => CommitText();
            canvas.Controls.Add(textBoxInput);
            this.Controls.Add(canvas);
            this.Controls.Add(toolBar);
            OnInputLanguageChange(AppConfig.Lange);
        }

        /// <summary>
        /// 编辑后的图像
        /// </summary>
        public event Action<Bitmap> OnSaved;

        /// <summary>
        /// 要编辑的图像
        /// </summary>
        public Bitmap ToothPic
        {
            get { return toothPic; }
            set
            {
                // A new picture keeps the existing shapes; ClearHisDraws removes them.
                toothPic = value;
                canvas.Invalidate();
            }
        }

        /// <summary>
        /// 清除所有的绘制
        /// </summary>
        public void ClearHisDraws()
        {
            shapes.Clear();
            drawing = null;
            // Any text still being typed is dropped, not committed.
            textBoxInput.Visible = false;
            canvas.Invalidate();
        }

        public void OnInputLanguageChange(MulLang.Language language)
        {
            buttonLine.Text = MainForm.LoadResFromKey("DrawLine");
            buttonPen.Text = MainForm.LoadResFromKey("DrawPen");
            buttonText.Text = MainForm.LoadResFromKey("DrawText");
            buttonColor.Text = MainForm.LoadResFromKey("DrawColor");
            labelWidth.Text = MainForm.LoadResFromKey("DrawWidth");
            buttonClear.Text = MainForm.LoadResFromKey("ClearDraw");
            buttonSave.Text = MainForm.LoadResFromKey("uiButtonSaveBtn");
        }

        /// <summary>
        /// A button of the tool bar along the top of the editing and comparing views.
        /// </summary>
        internal static Button ToolButton(string name, EventHandler click)
        {
            var button = new Button { Name = name, AutoSize = true, Height = 32, FlatStyle = FlatStyle.Flat, ForeColor = Color.White, Margin = new Padding(3, 4, 3, 3) };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Falls back to 3 when nothing is selected; the list holds ints, which are converted here
        /// to float.
        /// </summary>
        private float LineWidth => Convert.ToSingle(comboWidth.SelectedItem ?? 3);

        /// <summary>
        /// The picture's place on the canvas: zoomed to fit and centred.
        /// </summary>
        private RectangleF PictureRect
        {
            get
            {
                if (toothPic == null || canvas.Width == 0 || canvas.Height == 0)
                {
                    return RectangleF.Empty;
                }
                // The smaller ratio keeps the whole picture visible: a 1600×800 picture on an
                // 800×500 canvas gets 0.5, becomes 800×400 and sits at (0, 50).
                float scale = Math.Min((float)canvas.Width / toothPic.Width, (float)canvas.Height / toothPic.Height);
                float w = toothPic.Width * scale, h = toothPic.Height * scale;
                return new RectangleF((canvas.Width - w) / 2, (canvas.Height - h) / 2, w, h);
            }
        }

        private Point ToPicture(Point p)
        {
            var r = PictureRect;
            // Undoes PictureRect: in that example, the canvas point (400, 250) maps to (800, 400).
            // Callers check toothPic first. Points off the picture give coordinates outside it,
            // possibly negative, and these are kept as they are.
            float scale = r.Width / toothPic.Width;
            return new Point((int)((p.X - r.X) / scale), (int)((p.Y - r.Y) / scale));
        }

        private void ButtonColor_Click(object sender, EventArgs e)
        {
            using (var dialog = new ColorDialog { Color = color })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    color = dialog.Color;
                    buttonColor.BackColor = color;
                }
            }
        }

        private void Canvas_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a left press with a picture loaded does anything.
            if (toothPic == null || e.Button != MouseButtons.Left)
            {
                return;
            }
            var p = ToPicture(e.Location);
            if (shapeType == ShapeType.Line)
            {
                drawing = new MyLine { From = p, To = p, Color = color, Width = LineWidth };
            }
            else if (shapeType == ShapeType.Writer)
            {
                var writer = new MyWriter { Color = color, Width = LineWidth };
                writer.Points.Add(p);
                drawing = writer;
            }
            else
            {
                // A text still open is committed before the box moves to the new place.
                CommitText();
                textBoxInput.Location = e.Location;
                // The box sits at the canvas position, while its Tag keeps the picture position at
                // which the text will be stored.
                textBoxInput.Tag = p;
                textBoxInput.Text = string.Empty;
                textBoxInput.Visible = true;
                textBoxInput.Focus();
            }
        }

        private void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (drawing == null)
            {
                return;
            }
            var p = ToPicture(e.Location);
            // A line only moves its end point; a free stroke gains one point for each mouse move
            // event.
            if (drawing is MyLine line)
            {
                line.To = p;
            }
            else if (drawing is MyWriter writer)
            {
                writer.Points.Add(p);
            }
            canvas.Invalidate();
        }

        private void Canvas_MouseUp(object sender, MouseEventArgs e)
        {
            if (drawing == null)
            {
                return;
            }
            // Replaying the move adds the release position, so a stroke ends where the button went
            // up; a click without movement thus gives a stroke of two equal points.
            Canvas_MouseMove(sender, e);
            shapes.Add(drawing);
            drawing = null;
            canvas.Invalidate();
        }

        private void TextBoxInput_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Hiding the box makes the Leave handler's CommitText return at once, so Esc
                // throws the text away.
                textBoxInput.Visible = false;
            }
        }

        private void CommitText()
        {
            if (!textBoxInput.Visible)
            {
                return;
            }
            textBoxInput.Visible = false;
            // Whitespace-only text adds nothing; any other text is stored untrimmed, with the
            // current color and line width.
            if (textBoxInput.Text.Trim().Length > 0 && textBoxInput.Tag is Point p)
            {
                shapes.Add(new MyText { X = p.X, Y = p.Y, Text = textBoxInput.Text, Color = color, Width = LineWidth });
                canvas.Invalidate();
            }
        }

        private void ButtonSave_Click(object sender, EventArgs e)
        {
            // Text still being typed is committed first so that the copy includes it; an
            // unfinished drag is not included.
            CommitText();
            if (toothPic == null)
            {
                return;
            }
            // Shapes are drawn onto the copy with no transform, since they are already in picture
            // pixels; toothPic itself is left as it was.
            var bmp = new Bitmap(toothPic);
            using (var g = Graphics.FromImage(bmp))
            {
                DrawShapes(g, shapes);
            }
            OnSaved?.Invoke(bmp);
        }

        private void Canvas_Paint(object sender, PaintEventArgs e)
        {
            if (toothPic == null)
            {
                return;
            }
            var r = PictureRect;
            e.Graphics.DrawImage(toothPic, r);
            // Save and Restore keep the transform from reaching any later painting on this
            // Graphics.
            var state = e.Graphics.Save();
            e.Graphics.TranslateTransform(r.X, r.Y);
            // One factor serves both axes because the zoom keeps the picture's aspect ratio.
            e.Graphics.ScaleTransform(r.Width / toothPic.Width, r.Width / toothPic.Width);
            DrawShapes(e.Graphics, drawing == null ? shapes : shapes.Concat(new[] { drawing }));
            e.Graphics.Restore(state);
        }

        /// <summary>
        /// Draws the shapes in the picture's own pixels; a text is sized from the line width.
        /// </summary>
        private static void DrawShapes(Graphics g, IEnumerable<MyShape> list)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            foreach (var shape in list)
            {
                // A pen is made for every shape, text included, and is disposed at the end of each
                // pass.
                using (var pen = new Pen(shape.Color, shape.Width) { StartCap = LineCap.Round, EndCap = LineCap.Round, LineJoin = LineJoin.Round })
                {
                    if (shape is MyLine line)
                    {
                        g.DrawLine(pen, line.From, line.To);
                    }
                    else if (shape is MyWriter writer && writer.Points.Count > 1)
                    {
                        // DrawLines needs at least two points, so a stroke with only one is
                        // skipped.
                        g.DrawLines(pen, writer.Points.ToArray());
                    }
                    else if (shape is MyText text)
                    {
                        // The font size in pixels grows with the line width: width 3 gives 12 + 3
                        // × 4 = 24 pixels.
                        using (var font = new Font("微软雅黑", 12 + shape.Width * 4, GraphicsUnit.Pixel))
                        using (var brush = new SolidBrush(shape.Color))
                        {
                            g.DrawString(text.Text, font, brush, text.X, text.Y);
                        }
                    }
                }
            }
        }

        private class DoubleBufferedPanel : Panel
        {
            public DoubleBufferedPanel()
            {
                // Turns on the protected DoubleBuffered setting, which Panel does not expose
                // publicly.
                this.DoubleBuffered = true;
            }
        }
    }
}
