// Stand-in for the Stimulsoft report engine (a plain stand-in). A template is plain text kept as
// bytes; {Table.Column} stands for a value of the registered data, and a line that names a table
// with several rows is repeated for each row. Render turns template and data into pages of text
// (with the pictures of byte[] columns), Show opens a window with them, Print hands them to the
// printer stand-in (text files in PRINTER_STANDIN_DIR, default a folder "printed" beside the
// executable), ExportDocument writes them as a PDF, and Design opens a small template editor.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report
{
    public enum StiExportFormat { Pdf, Text }

    public class StiReport : IDisposable
    {
        const string DefaultTemplate = "{SysParam.CompName}\r\n{SysParam.Address}  {SysParam.Tel}\r\n\r\n{Treatment.Name}  {Treatment.Sex}  {Treatment.Age}  {Treatment.Mobil}  {Treatment.CheckTime}\r\n{Treatment.KndName}\r\n{Treatment.Result}\r\n{Treatment.Advice}\r\n{TreatmentFiles.Pic}";
        readonly Dictionary<string, DataTable> data = new Dictionary<string, DataTable>(StringComparer.OrdinalIgnoreCase);

        public string Template { get; set; } = DefaultTemplate;
        public bool IsModified { get; set; }
        public List<StiPage> RenderedPages { get; } = new List<StiPage>();

        public void Load(byte[] bytes) { Template = Encoding.UTF8.GetString(bytes); IsModified = false; }

        public void Save(Stream stream) { var b = Encoding.UTF8.GetBytes(Template); stream.Write(b, 0, b.Length); }

        public void RegData(string name, DataSet dataSet)
        {
            foreach (DataTable t in dataSet.Tables) data[t.TableName] = t;
        }

        public void RegData(string name, DataTable table) => data[name] = table;

        public void Render(bool showProgress)
        {
            RenderedPages.Clear();
            var page = new StiPage();
            foreach (var line in Template.Replace("\r\n", "\n").Split('\n'))
            {
                var tables = Regex.Matches(line, @"\{(\w+)\.(\w+)\}").Cast<Match>().Select(m => m.Groups[1].Value).Distinct()
                    .Where(data.ContainsKey).Select(t => data[t]).ToList();
                int rows = tables.Count == 0 ? 1 : tables.Max(t => t.Rows.Count);
                for (int r = 0; r < rows; r++)
                {
                    var pictures = new List<Image>();
                    var text = Regex.Replace(line, @"\{(\w+)\.(\w+)\}", m =>
                    {
                        if (!data.TryGetValue(m.Groups[1].Value, out var t) || !t.Columns.Contains(m.Groups[2].Value) || t.Rows.Count == 0) return "";
                        var v = t.Rows[Math.Min(r, t.Rows.Count - 1)][m.Groups[2].Value];
                        if (v is byte[] b) { try { pictures.Add(Image.FromStream(new MemoryStream(b))); } catch (ArgumentException) { } return ""; }
                        return Convert.ToString(v);
                    });
                    if (page.Lines.Count >= 40) { RenderedPages.Add(page); page = new StiPage(); }
                    page.Lines.Add(text);
                    page.Pictures.AddRange(pictures);
                }
            }
            RenderedPages.Add(page);
        }

        public void Show()
        {
            var form = new Form { Text = "Report", Width = 800, Height = 1000, StartPosition = FormStartPosition.CenterScreen };
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
            foreach (var p in RenderedPages) panel.Controls.Add(new PictureBox { Image = p.ToBitmap(), SizeMode = PictureBoxSizeMode.Zoom, Width = 740, Height = 1046 });
            form.Controls.Add(panel);
            form.Show();
        }

        public void Print(bool showPrintDialog)
        {
            var dir = Environment.GetEnvironmentVariable("PRINTER_STANDIN_DIR") ?? Path.Combine(Application.StartupPath, "printed");
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".txt"), string.Join("\f", RenderedPages.Select(p => string.Join(Environment.NewLine, p.Lines))));
        }

        public void ExportDocument(StiExportFormat format, string file)
        {
            if (format == StiExportFormat.Text) File.WriteAllText(file, string.Join("\f", RenderedPages.Select(p => string.Join(Environment.NewLine, p.Lines))));
            else PdfWriter.Write(file, RenderedPages);
        }

        public void Design()
        {
            using (var editor = new Form { Text = "Report designer", Width = 700, Height = 500, StartPosition = FormStartPosition.CenterScreen })
            {
                var box = new TextBox { Multiline = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both, Text = Template, Font = new Font(FontFamily.GenericMonospace, 10), Name = "template" };
                box.TextChanged += (s, e) => { Template = box.Text; IsModified = true; };
                editor.Controls.Add(box);
                editor.FormClosing += (s, e) =>
                {
                    var cancel = new System.ComponentModel.CancelEventArgs();
                    StiOptions.Engine.GlobalEvents.RaiseClosingDesigner(editor, cancel);
                    if (cancel.Cancel) { e.Cancel = true; return; }
                    StiOptions.Engine.GlobalEvents.RaiseSavingReportInDesigner(new StiDesignerControl { Report = this }, new StiSavingObjectEventArgs(StiSaveEventSource.Close));
                };
                editor.ShowDialog();
            }
        }

        public void Dispose() { }
    }

    /// <summary>One rendered page: its lines of text and the pictures placed on it.</summary>
    public class StiPage
    {
        public List<string> Lines { get; } = new List<string>();
        public List<Image> Pictures { get; } = new List<Image>();

        public Bitmap ToBitmap()
        {
            var bmp = new Bitmap(1240, 1754);
            using (var g = Graphics.FromImage(bmp))
            using (var font = new Font(FontFamily.GenericSansSerif, 22, GraphicsUnit.Pixel))
            {
                g.Clear(Color.White);
                float y = 80;
                foreach (var line in Lines) { g.DrawString(line, font, Brushes.Black, 80, y); y += 34; }
                int x = 80;
                foreach (var pic in Pictures)
                {
                    if (x + 340 > bmp.Width) { x = 80; y += 270; }
                    g.DrawImage(pic, x, y + 10, 320, 240);
                    x += 340;
                }
            }
            return bmp;
        }
    }
}
