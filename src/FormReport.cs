/*
 * Edits the report fields of one Treatment row and drives printing or export from it. The
 * constructor fills the controls from the row: text from Result and Advice, the kind from Knd, and
 * 32 tooth toggles from the columns named in ToothColumns, labelled by the chosen chart. It also
 * lists every TreatmentTemplate row and loads the treatment's photos as checked toggles. Save
 * copies the controls back into the row and stores its table. Preview, print and export call Save
 * first, then pass the row id and the ids of the checked photos to MainForm.PrintOneTreatment.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ObroVel
{
    /// <summary>
    /// 检查报告: the report of one Treatment row. Result and advice can be filled from a template, the
    /// 32 tooth flags are marked on the adult or child chart, and the photos
    /// of the examination are chosen for the report; preview, print and export go through
    /// MainForm.PrintOneTreatment.
    /// </summary>
    public class FormReport : Form
    {
        /// <summary>
        /// Column names in checkbox order (LT1–LT8, RT1–RT8, LB1–LB8, RB1–RB8), so teeth[i] always
        /// reads and writes ToothColumns[i].
        /// </summary>
        private static readonly string[] ToothColumns = Enumerable.Range(1, 8).Select(i => "LT" + i)
            .Concat(Enumerable.Range(1, 8).Select(i => "RT" + i))
            .Concat(Enumerable.Range(1, 8).Select(i => "LB" + i))
            .Concat(Enumerable.Range(1, 8).Select(i => "RB" + i)).ToArray();

        private readonly DataRow treatment;
        private readonly DataTable templates;
        private readonly ComboBox comboKnd, comboTemplate;
        private readonly TextBox textResult, textAdvice, textUrl;
        private readonly RadioButton radioAdult, radioChild;
        private readonly CheckBox[] teeth = new CheckBox[32];
        private readonly FlowLayoutPanel panelPics;

        public FormReport(DataRow treatment)
        {
            this.treatment = treatment;
            this.Text = MainForm.LoadResFromKey("TreatmentPrinterTittle") + " - " + treatment["Name"];
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = this.MaximizeBox = this.ShowInTaskbar = false;
            this.ClientSize = new Size(960, 720);
            this.Font = new Font("微软雅黑", 9F);

            templates = SQLiteHelper.LoadDataTable("TreatmentTemplate");
            AddLabel("labetempType", 20, 15);
            comboKnd = new ComboBox { Name = "comboKnd", DropDownStyle = ComboBoxStyle.DropDownList, Bounds = new Rectangle(120, 12, 200, 25) };
            // Knd stores the kind's index in this list, so the order of these five entries must
            // not change.
            comboKnd.Items.AddRange(new object[] {
                MainForm.LoadResFromKey("gingivitis"), MainForm.LoadResFromKey("decayed tooth"), MainForm.LoadResFromKey("dental calculus"),
                MainForm.LoadResFromKey("wearing facet"), MainForm.LoadResFromKey("lingual fossa deformity") });
            AddLabel("labelAllTemp", 350, 15);
            comboTemplate = new ComboBox { Name = "comboTemplate", DropDownStyle = ComboBoxStyle.DropDownList, Bounds = new Rectangle(450, 12, 250, 25), DisplayMember = "Name" };
            comboTemplate.SelectedIndexChanged += ComboTemplate_SelectedIndexChanged;
            // Adding items selects none, so the change handler does not overwrite the result and
            // advice taken from the row.
            ListTemplates();
            AddLabel("HeaderDescription", 20, 50);
            textResult = new TextBox { Name = "textResult", Multiline = true, ScrollBars = ScrollBars.Vertical, Bounds = new Rectangle(120, 47, 820, 70), Text = treatment["Result"].ToString() };
            AddLabel("Addvice", 20, 125);
            textAdvice = new TextBox { Name = "textAdvice", Multiline = true, ScrollBars = ScrollBars.Vertical, Bounds = new Rectangle(120, 122, 820, 70), Text = treatment["Advice"].ToString() };
            this.Controls.AddRange(new Control[] { comboKnd, comboTemplate, textResult, textAdvice });

            // The adult chart is the default when the form opens.
            radioAdult = new RadioButton { Name = "radioAdult", Text = MainForm.LoadResFromKey("AdultTeeth"), Bounds = new Rectangle(20, 205, 150, 25), Checked = true };
            radioChild = new RadioButton { Name = "radioChild", Text = MainForm.LoadResFromKey("ChildTeeth"), Bounds = new Rectangle(180, 205, 150, 25) };
            // CheckedChanged on radioAdult fires on both check and uncheck, so switching either
            // way relabels the chart.
            radioAdult.CheckedChanged += (s, e) => LabelTeeth();
            this.Controls.AddRange(new Control[] { radioAdult, radioChild });
            for (int i = 0; i < 32; i++)
            {
                // Indices 0–15 form the top row and 16–31 the bottom, and an 8-pixel gap splits
                // each row at column 8. Tooth index 9 (RT2) lands at x = 20 + 9 × 57 + 8 = 541, y
                // = 240.
                int col = i % 16, row = i / 16;
                // A null flag column starts unchecked.
                teeth[i] = new CheckBox
                {
                    Name = "checkTooth" + (i + 1),
                    Appearance = Appearance.Button,
                    TextAlign = ContentAlignment.MiddleCenter,
                    Bounds = new Rectangle(20 + col * 57 + (col >= 8 ? 8 : 0), 240 + row * 42, 52, 36),
                    Checked = treatment[ToothColumns[i]] != DBNull.Value && Convert.ToBoolean(treatment[ToothColumns[i]])
                };
                this.Controls.Add(teeth[i]);
            }
            // Runs after the toggles exist; it may uncheck flags loaded above wherever the chosen
            // chart has no tooth.
            LabelTeeth();

            AddLabel("TBImageHeader", 20, 335);
            panelPics = new FlowLayoutPanel { Name = "panelPics", Bounds = new Rectangle(20, 360, 920, 250), AutoScroll = true, BorderStyle = BorderStyle.FixedSingle };
            this.Controls.Add(panelPics);
            LoadPictures();

            AddLabel("ExportUrl", 20, 625);
            textUrl = new TextBox { Name = "textUrl", ReadOnly = true, Bounds = new Rectangle(120, 622, 820, 25) };
            this.Controls.Add(textUrl);
            int x = 300;
            // Five buttons 125 pixels apart, at x = 300, 425, 550, 675 and 800.
            foreach (var (name, key, click) in new (string, string, EventHandler)[] {
                ("buttonSave", "uiButtonSaveBtn", ButtonSave_Click),
                ("buttonPreview", "PrintPreview", (s, e) => Print(MainForm.PrintOperation.PrintView)),
                ("buttonPrint", "Print", (s, e) => Print(MainForm.PrintOperation.Print)),
                ("buttonExport", "ExportPdf", ButtonExport_Click),
                ("buttonClose", "uiButtonClose", (s, e) => Close()) })
            {
                var button = new Button { Name = name, Text = MainForm.LoadResFromKey(key), Bounds = new Rectangle(x, 665, 110, 36) };
                button.Click += click;
                this.Controls.Add(button);
                x += 125;
            }

            // Set last, once the whole form exists; a stored value outside 0–4 makes this
            // assignment throw.
            if (treatment["Knd"] != DBNull.Value)
            {
                comboKnd.SelectedIndex = Convert.ToInt32(treatment["Knd"]);
            }
        }

        /// <summary>
        /// Every label is 100 pixels wide, which fixes the indent of the fields beside it at x =
        /// 120.
        /// </summary>
        private void AddLabel(string key, int x, int y)
        {
            this.Controls.Add(new Label { Text = MainForm.LoadResFromKey(key), Bounds = new Rectangle(x, y, 100, 22) });
        }

        /// <summary>
        /// Every template, whatever its kind: the template dialog keeps its kind selector hidden.
        /// </summary>
        private void ListTemplates()
        {
            foreach (DataRow row in templates.Rows)
            {
                comboTemplate.Items.Add(new TemplateItem(row));
            }
        }

        private void ComboTemplate_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboTemplate.SelectedItem is TemplateItem item)
            {
                // Choosing a template replaces both texts outright.
                textResult.Text = item.Row["Result"].ToString();
                textAdvice.Text = item.Row["Advice"].ToString();
            }
        }

        /// <summary>
        /// Labels the chart from SysDatabase.ToothLabel; a place with no tooth on the child chart
        /// cannot be marked.
        /// </summary>
        private void LabelTeeth()
        {
            if (radioAdult.Checked)
            {
                // One of these two calls is made before ToothLabel's first row is read; that row's
                // columns P1–P32 give the labels.
                SysDatabase.FillHenYa();
            }
            else
            {
                SysDatabase.FillYuYa();
            }
            var labels = SysDatabase.ToothLabel.Rows[0];
            for (int i = 0; i < 32; i++)
            {
                teeth[i].Text = labels["P" + (i + 1)].ToString();
                // An empty label disables the place and clears its flag, so saving stores false
                // for it.
                teeth[i].Enabled = teeth[i].Text.Length > 0;
                if (!teeth[i].Enabled)
                {
                    teeth[i].Checked = false;
                }
            }
        }

        private void LoadPictures()
        {
            var id = Convert.ToInt64(treatment["Id"]);
            // Only TreatmentFiles rows with cls 1 for this treatment are listed, in id order,
            // which is also the order ChosenPictures returns.
            var files = SQLiteHelper.QueryTable("select Id from TreatmentFiles where TreatmentId=@id and cls=1 order by id", new[] { new SQLiteParameter("@id", id) }, "TreatmentFiles");
            foreach (DataRow row in files.Rows)
            {
                var picId = row["Id"].ToString();
                // The folder is the first 8 characters of the id, followed by the row's Name: id
                // 12345678901 is read from PicRootPath\12345678\<Name>\12345678901.jpg. An id
                // shorter than 8 characters makes Substring throw.
                var path = $"{MainForm.PicRootPath}\\{picId.Substring(0, 8)}\\{treatment["Name"]}\\{picId}.jpg";
                var image = MainForm.ReadImageFile(path);
                if (image == null)
                {
                    // A photo that cannot be read gets no toggle, so it is never chosen.
                    continue;
                }
                var box = new CheckBox
                {
                    Name = "checkPic" + picId,
                    Tag = Convert.ToInt64(picId),
                    Appearance = Appearance.Button,
                    Size = new Size(160, 120),
                    BackgroundImage = image,
                    BackgroundImageLayout = ImageLayout.Zoom,
                    FlatStyle = FlatStyle.Flat,
                    Checked = true
                };
                box.FlatAppearance.BorderSize = 4;
                box.FlatAppearance.CheckedBackColor = Color.LightGreen;
                // The border is green when the photo is chosen and light gray when it is not.
                box.CheckedChanged += (s, e) => box.FlatAppearance.BorderColor = box.Checked ? Color.Green : Color.LightGray;
                // Set directly because Checked was already true before the handler was attached.
                box.FlatAppearance.BorderColor = Color.Green;
                panelPics.Controls.Add(box);
            }
        }

        /// <summary>
        /// The photos chosen for the report.
        /// </summary>
        private List<long> ChosenPictures()
        {
            // Each Tag holds the photo id as a long, set in LoadPictures.
            return panelPics.Controls.OfType<CheckBox>().Where(c => c.Checked).Select(c => (long)c.Tag).ToList();
        }

        /// <summary>
        /// Writes result, advice, kind and tooth flags into the Treatment row.
        /// </summary>
        private void Save()
        {
            treatment["Result"] = textResult.Text;
            treatment["Advice"] = textAdvice.Text;
            // With no kind selected, both Knd and KndName store DBNull; otherwise they store the
            // index and its shown text.
            treatment["Knd"] = comboKnd.SelectedIndex >= 0 ? (object)comboKnd.SelectedIndex : DBNull.Value;
            treatment["KndName"] = comboKnd.SelectedIndex >= 0 ? (object)comboKnd.Text : DBNull.Value;
            for (int i = 0; i < 32; i++)
            {
                treatment[ToothColumns[i]] = teeth[i].Checked;
            }
            // Passes the row's whole table to SQLiteHelper for storing.
            SQLiteHelper.SaveOneDataTable(treatment.Table);
        }

        private void ButtonSave_Click(object sender, EventArgs e)
        {
            try
            {
                Save();
                MessageBox.Show(MainForm.LoadResFromKey("save sucess"));
            }
            catch (Exception ex)
            {
                // Failures are logged and shown, with the exception text on a second line.
                Program.Loger.Error(ex);
                MessageBox.Show(MainForm.LoadResFromKey("save failed") + "\r\n" + ex.Message);
            }
        }

        private async void Print(MainForm.PrintOperation operation)
        {
            // Save runs before the await, so the report is built from the edited row.
            Save();
            await MainForm.PrintOneTreatment(Convert.ToInt64(treatment["Id"]), ChosenPictures(), operation);
        }

        private async void ButtonExport_Click(object sender, EventArgs e)
        {
            Save();
            // The string that PrintOneTreatment returns for an export is shown in the read-only
            // box.
            textUrl.Text = await MainForm.PrintOneTreatment(Convert.ToInt64(treatment["Id"]), ChosenPictures(), MainForm.PrintOperation.Export);
        }

        private class TemplateItem
        {
            public TemplateItem(DataRow row)
            {
                Row = row;
            }

            public DataRow Row { get; }

            public string Name => Row["Name"].ToString();

            /// <summary>
            /// ToString gives the template name, matching DisplayMember, so the list shows names.
            /// </summary>
            public override string ToString()
            {
                return Name;
            }
        }
    }
}
