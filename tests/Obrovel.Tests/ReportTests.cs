/*
 * Covers the report side of the program. It fills a treatment report from a template and saves,
 * prints, previews and exports it, edits the stored report layout and prints with it, manages
 * treatment templates, and saves the system parameters that decide where pictures and exports go.
 * Printed output and uploads are written to folders named by environment variables that the static
 * constructor sets once. A test therefore reads what was printed with LastPrint and what was
 * uploaded from the oss folder. Tests either start the main form or load languages and a fresh
 * database themselves, and reports are built from the newest Treatment row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ObroVel;
using ObroVel.AppForm;
using Sunny.UI;
using Xunit;
using static Obrovel.Tests.Fixture;

namespace Obrovel.Tests
{
    [Collection("app")]
    public class ReportTests
    {
        /// <summary>
        /// Folder that receives each printed document as a file; LastPrint reads the newest one.
        /// </summary>
        static readonly string Printed = Path.Combine(Fixture.BinDir, "printed");
        /// <summary>
        /// Folder that receives uploads; the export test reads its acjpg subfolder.
        /// </summary>
        static readonly string Oss = Path.Combine(Fixture.BinDir, "oss");

        /// <summary>
        /// Runs before the first instance of the class is built, so both variables are set before
        /// any test here starts the program.
        /// </summary>
        static ReportTests()
        {
            Environment.SetEnvironmentVariable("PRINTER_STANDIN_DIR", Printed);
            Environment.SetEnvironmentVariable("OSS_STANDIN_DIR", Oss);
        }

        /// <summary>
        /// Rows[0] expects at least one treatment to exist, which TakePhoto or an insert provides
        /// beforehand.
        /// </summary>
        static DataRow LatestTreatment() => SQLiteHelper.QueryTable("select * from Treatment where id=" + SQLiteHelper.ExecuteScalar("select max(id) from Treatment"), null, "Treatment").Rows[0];

        /// <summary>
        /// Text of the file in the printed folder written last, ordered by write time.
        /// </summary>
        static string LastPrint() => File.ReadAllText(new DirectoryInfo(Printed).GetFiles().OrderBy(f => f.LastWriteTime).Last().FullName);

        [Fact]
        public void TheReportIsFilledSavedPrintedAndExported()
        {
            var main = Fixture.StartMainForm();
            // Cleared so that LastPrint can only find this test's output.
            if (Directory.Exists(Printed)) Directory.Delete(Printed, true);
            try
            {
                TakePhoto(main);
                TakePhoto(main);
                // One template stored under kind 0, the first kind.
                SQLiteHelper.ExecuteNonQuery("insert into TreatmentTemplate(Id, Name, Knd, Result, Advice) values(1, 'Calc', 0, 'much calculus', 'scale it')");
                var report = new FormReport(LatestTreatment());
                report.Show();
                Fixture.Find<ComboBox>(report, "comboKnd").SelectedIndex = 2;
                // The template dialog stores every template under the first kind; it is offered for any kind.
                var templates = Fixture.Find<ComboBox>(report, "comboTemplate");
                Assert.Single(templates.Items);
                // Choosing the template copies its result into the result box and, as the saved
                // row shows later, its advice as well.
                templates.SelectedIndex = 0;
                Assert.Equal("much calculus", Fixture.Find<TextBox>(report, "textResult").Text);
                Fixture.Find<CheckBox>(report, "checkTooth1").Checked = true;
                // Switching to the child chart relabels tooth 4 as 55 and disables tooth 1, and
                // tooth 1's earlier tick is not saved: the row below has LT1 false.
                Fixture.Find<RadioButton>(report, "radioChild").Checked = true;
                Assert.Equal("55", Fixture.Find<CheckBox>(report, "checkTooth4").Text);
                Assert.False(Fixture.Find<CheckBox>(report, "checkTooth1").Enabled);
                Fixture.Find<CheckBox>(report, "checkTooth4").Checked = true;
                // One checkbox for each photo of the treatment, two here; the second is unticked
                // before saving.
                var pics = report.Controls.Find("panelPics", true).Single().Controls.OfType<CheckBox>().ToList();
                Assert.Equal(2, pics.Count);
                pics[1].Checked = false;
                using (new DialogAnswerer())
                    Fixture.Find<Button>(report, "buttonSave").PerformClick();
                // Read again from the database, so the checks see what Save stored: kind 2, tooth
                // 4 on and tooth 1 off.
                var saved = LatestTreatment();
                Assert.Equal("scale it", saved["Advice"]);
                Assert.Equal(2, Convert.ToInt32(saved["Knd"]));
                Assert.True(Convert.ToBoolean(saved["LT4"]));
                Assert.False(Convert.ToBoolean(saved["LT1"]));

                // Print writes the document to the printed folder, and the template's result must
                // appear in its text.
                Fixture.Find<Button>(report, "buttonPrint").PerformClick();
                Assert.Contains("much calculus", LastPrint());
                Fixture.Find<Button>(report, "buttonPreview").PerformClick();
                Assert.Contains(Application.OpenForms.Cast<Form>(), f => f.Text == "Report" && f.Visible);
                // Export writes one PDF into ObrovelData/export under the program folder and
                // uploads it under acjpg with the file name without extension. The address shown
                // in textUrl contains that name, and the uploaded bytes must equal the PDF.
                Fixture.Find<Button>(report, "buttonExport").PerformClick();
                var url = Fixture.Find<TextBox>(report, "textUrl");
                Assert.True(Fixture.WaitFor(() => url.Text.Length > 0));
                var pdf = Directory.GetFiles(Path.Combine(Application.StartupPath, "ObrovelData", "export"), "*.pdf").Single();
                Assert.Contains(Path.GetFileNameWithoutExtension(pdf), url.Text);
                Assert.Equal(File.ReadAllBytes(pdf), File.ReadAllBytes(Path.Combine(Oss, "acjpg", Path.GetFileNameWithoutExtension(pdf))));
                // The cloud store's signed address for deleting the report carries its signature.
                Assert.Contains("Signature=", ObroVel.OSS.AliyunOss.Instance.GetDeleteFileOssUrl("acjpg", Path.GetFileNameWithoutExtension(pdf)));
                report.Dispose();
            }
            finally { Fixture.Stop(main); }
        }

        [Fact]
        public void TheReportLayoutIsEditedStoredAndUsed()
        {
            var main = Fixture.StartMainForm();
            try
            {
                TakePhoto(main);
                // The callback fills the designer's template box with a layout that uses
                // Treatment.Name and then closes the designer. Answer returns None for the
                // designer, so it stays open to be filled, and Yes for every other dialog.
                using (var answerer = new DialogAnswerer(DialogResult.Yes, d =>
                {
                    if (d.Text != "Report designer") return;
                    d.Controls.Find("template", true).Single().Text = "LAYOUT {Treatment.Name}";
                    // BeginInvoke queues Close on the designer's thread instead of closing it from
                    // inside this callback.
                    d.BeginInvoke((Action)d.Close);
                }) { Answer = d => d.Text == "Report designer" ? DialogResult.None : DialogResult.Yes })
                {
                    Fixture.Field<ToolStripMenuItem>(main, "套版设置ToolStripMenuItem").PerformClick();
                    Assert.Contains(answerer.Seen, s => s.Contains(MainForm.LoadResFromKey("printmode will saved")));
                }
                // The layout is stored as row 1 of Printmodel.
                Assert.Equal(1L, Count("select count(*) from Printmodel where Id=1 and Data is not null"));
                // Prints the newest treatment with an empty picture list and blocks until the task
                // ends; {Treatment.Name} comes out as demo.
                MainForm.PrintOneTreatment(Convert.ToInt64(LatestTreatment()["Id"]), new List<long>(), MainForm.PrintOperation.Print).Wait();
                Assert.Equal("LAYOUT demo", LastPrint().Trim());
            }
            finally { Fixture.Stop(main); }
        }

        [Fact]
        public void TemplatesAreAddedChosenAndDeleted()
        {
            // No main form here; languages and an empty database are enough for the template form.
            Fixture.LoadLanguages();
            Fixture.FreshDatabase();
            var form = new FormTreatTemplate();
            form.Show();
            try
            {
                Fixture.Field<UIButton>(form, "uiButtonAdd").PerformClick();
                Fixture.Field<UIComboBox>(form, "uiComboBoxKnd").SelectedIndex = 3;
                var save = Fixture.Field<UIButton>(form, "uiButtonSaveBtn");
                using (var answerer = new DialogAnswerer())
                {
                    // Saving with no name stores nothing.
                    save.PerformClick();
                    Assert.Equal(0L, Count("select count(*) from TreatmentTemplate"));
                    Fixture.Field<UITextBox>(form, "uiTextBoxName").Text = "Worn";
                    Fixture.Field<UIRichTextBox>(form, "uiRichTextBoxResult").Text = "worn edges";
                    save.PerformClick();
                    Assert.Contains(answerer.Seen, s => s.Contains(MainForm.LoadResFromKey("save sucess")));
                }
                // The query here selects Knd, so 3 means the template was stored under kind index
                // 3, the one chosen in the combo.
                Assert.Equal(3L, Count("select Knd from TreatmentTemplate where Name='Worn'"));
                Fixture.Field<UITextBox>(form, "uiTextBoxName").Text = "";
                // Choosing from the list of all templates refills the name and kind, even after
                // the name box was emptied.
                var all = Fixture.Field<UIComboBox>(form, "uiComboBoxAllTemp");
                all.SelectedIndex = 0;
                Assert.Equal("Worn", Fixture.Field<UITextBox>(form, "uiTextBoxName").Text);
                Assert.Equal(3, Fixture.Field<UIComboBox>(form, "uiComboBoxKnd").SelectedIndex);

                // FormReport needs a Treatment row; this inserts one with Id 1 for patient 1.
                SQLiteHelper.ExecuteNonQuery("insert into Treatment(Id, PId, Name, CheckTime) values(1, 1, 'Eve', datetime('now'))");
                using (var report = new FormReport(LatestTreatment()))
                {
                    Fixture.Find<ComboBox>(report, "comboKnd").SelectedIndex = 3;
                    Assert.Equal("Worn", Fixture.Find<ComboBox>(report, "comboTemplate").Items[0].ToString());
                }
                using (new DialogAnswerer())
                    Fixture.Field<UIButton>(form, "uiButtonDel").PerformClick();
                Assert.Equal(0L, Count("select count(*) from TreatmentTemplate"));
                Assert.Equal(0, all.Items.Count);
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void SystemParametersAreSavedShownAgainAndUsed()
        {
            var main = Fixture.StartMainForm();
            var root = Path.Combine(Fixture.BinDir, "newroot");
            var export = Path.Combine(Fixture.BinDir, "newexport");
            // Both folders are removed first so that the Directory.Exists checks prove that saving
            // creates them.
            foreach (var d in new[] { root, export }) if (Directory.Exists(d)) Directory.Delete(d, true);
            var qr = Path.Combine(Fixture.BinDir, "qr.png");
            // A blank 40 by 40 PNG to load as the QR code picture.
            using (var bmp = new Bitmap(40, 40)) bmp.Save(qr, System.Drawing.Imaging.ImageFormat.Png);
            // The finally block empties MainForm.ExportImgPath again so that later tests do not
            // export their photos.
            try
            {
                var form = new FormSysParam();
                form.Show();
                Fixture.Field<UITextBox>(form, "uiTextBoxCompName").Text = "Smile Clinic";
                Fixture.Field<UIRichTextBox>(form, "uiTextBoxAddress").Text = "1 Main St";
                Fixture.Field<UITextBox>(form, "uiTextBoxTel").Text = "555";
                Fixture.Field<UIComboBox>(form, "uiComboBoxRootPath").Text = root;
                // An empty export path; the first save is expected to succeed without one.
                Fixture.Field<UIComboBox>(form, "uiComboBoxExport").Text = "";
                // The callback chooses qr.png in each dialog other than a message box, which here
                // is the file chooser that the QR button opens.
                using (new DialogAnswerer(DialogResult.OK, d => { if (d.GetType().Name != "MessageBoxForm") Fixture.ChooseFiles(d, qr); }))
                    Fixture.Field<UIButton>(form, "uiButtonQBarCode").PerformClick();
                Fixture.Field<UIButton>(form, "uiButtonSave").PerformClick();
                // A successful save ends with DialogResult.OK and creates the pic folder under the
                // new root.
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.True(Directory.Exists(Path.Combine(root, "pic")), "pic");

                // A second form reads the saved values back, including the QR picture.
                var again = new FormSysParam();
                again.Show();
                Assert.Equal("Smile Clinic", Fixture.Field<UITextBox>(again, "uiTextBoxCompName").Text);
                Assert.Equal("1 Main St", Fixture.Field<UIRichTextBox>(again, "uiTextBoxAddress").Text);
                Assert.Equal(root, Fixture.Field<UIComboBox>(again, "uiComboBoxRootPath").Text);
                Assert.NotNull(Fixture.Field<PictureBox>(again, "pictureBox1").Image);
                // Setting the export path on the second save creates that folder and stores it as
                // ExportImgPath in SysParam.
                Fixture.Field<UIComboBox>(again, "uiComboBoxExport").Text = export;
                Fixture.Field<UIButton>(again, "uiButtonSave").PerformClick();
                Assert.True(Directory.Exists(export), "export");
                Assert.Equal(export, SQLiteHelper.ExecuteScalar("select ExportImgPath from SysParam"));

                // A new photo is now written to pic/yyyyMMdd/demo under the new root, and one copy
                // goes to the export folder.
                TakePhoto(main);
                Assert.Single(Directory.GetFiles(Path.Combine(root, "pic", DateTime.Now.ToString("yyyyMMdd"), "demo")));
                Assert.Single(Directory.GetFiles(export));
            }
            finally { MainForm.ExportImgPath = string.Empty; Fixture.Stop(main); }
        }
    }
}
