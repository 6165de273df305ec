/*
 * Exercises the patient manager, PatientMgrForm, and its link to the main window. The tests cover
 * listing and paging patients, filtering by name and phone, adding, changing and deleting in the
 * grid, starting an examination, and opening the latest report. Rows go straight into the Patient
 * and Treatment tables with SQL. Each row's action links are found by their translated caption and
 * clicked by reflection. Tests that use only the manager load languages and a fresh database
 * themselves and show it through Manager, while the examination test starts the main window with
 * Fixture.StartMainForm.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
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
    public class PatientTests
    {
        static void AddPatient(long id, string name, string mobil, DateTime checkTime) =>
            SQLiteHelper.ExecuteScalar("insert into Patient(Id, Name, Mobil, CheckTime) values(@id, @name, @mobil, @time)", new[] {
                new SQLiteParameter("@id", id), new SQLiteParameter("@name", name), new SQLiteParameter("@mobil", mobil), new SQLiteParameter("@time", checkTime) });

        static List<LinkLabel> Links(Control form, string key) =>
            form.Controls.Find("bufferedTableLayoutGrid", true).Single().Controls.OfType<LinkLabel>().Where(l => l.Text == MainForm.LoadResFromKey(key)).ToList();

        static void ClickLink(Control form, string key, string name) =>
            Fixture.Call(Links(form, key).Single(l => ((KeyValuePair<int, DataRow>)l.Tag).Value["Name"].ToString() == name), "OnClick", EventArgs.Empty);

        static PatientMgrForm Manager(object pid = null)
        {
            // The id goes to the constructor as an object, null when no patient is current.
            var form = new PatientMgrForm(pid);
            form.Show();
            Fixture.Pump(200);
            return form;
        }

        [Fact]
        public void TheManagerListsThisMonthsPatientsFiltersAndPages()
        {
            Fixture.LoadLanguages();
            Fixture.FreshDatabase();
            // 24 patients are checked today, and two more are dated a year back.
            for (int i = 1; i <= 24; i++) AddPatient(i, "P" + i, "13" + i, DateTime.Now.Date);
            AddPatient(100, "Old", "555", DateTime.Now.AddYears(-1));
            AddPatient(101, "Current", "556", DateTime.Now.AddYears(-1));
            // Passing 101 lists Current despite its old date, while Old is left out. That makes 24
            // + 1 = 25 rows: 20 on page one and 5 on page two.
            var form = Manager(101L);
            try
            {
                Assert.Equal(20, Links(form, "BtnDel").Count);
                var pages = Fixture.Field<UIComboBox>(form, "uiComboBoxPage");
                Assert.Equal(2, pages.Items.Count);
                pages.SelectedIndex = 1;
                Fixture.Pump(100);
                Assert.Equal(5, Links(form, "BtnDel").Count);
                Fixture.Field<UITextBox>(form, "uiTextBoxName").Text = "P2";
                Fixture.Find<Button>(form, "roundButtonQuery").PerformClick();
                // P2 matches P2 and P20 to P24, which is 6 patients.
                Assert.Equal(6, Links(form, "BtnDel").Count);
                Fixture.Field<UITextBox>(form, "uiTextBoxName").Text = "";
                Fixture.Field<UITextBox>(form, "uiTextBoxTel").Text = "556";
                Fixture.Find<Button>(form, "roundButtonQuery").PerformClick();
                // The phone filter finds Current even though it was checked last year.
                Assert.Single(Links(form, "BtnDel"));
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void PatientsAreAddedModifiedAndDeletedInTheGrid()
        {
            Fixture.LoadLanguages();
            Fixture.FreshDatabase();
            var form = Manager();
            try
            {
                var grid = Fixture.Field<GridUserControl>(form, "gridUserControl1");
                var save = Fixture.Field<UIButton>(grid, "btSaveRecord");
                using (var answerer = new DialogAnswerer())
                {
                    save.PerformClick();
                    // An empty form is refused, and the name check message appears in a dialog.
                    Assert.Contains(answerer.Seen, s => s.Contains(MainForm.LoadResFromKey("MsgNameVerify")));
                }
                Fixture.Field<UITextBox>(grid, "textBoxName").Text = "Ann";
                Fixture.Field<UITextBox>(grid, "textBoxAge").Text = "30";
                Fixture.Field<UITextBox>(grid, "textBoxMobil").Text = "123";
                Fixture.Field<UIComboBox>(grid, "textBoxSex").SelectedIndex = 1;
                save.PerformClick();
                Assert.Equal("Ann", SQLiteHelper.ExecuteScalar("select Name from Patient"));
                Assert.Single(Links(form, "Modify"));

                // Modify loads the row into the edit fields, so the next save updates that patient
                // instead of adding one.
                ClickLink(form, "Modify", "Ann");
                Assert.Equal("Ann", Fixture.Field<UITextBox>(grid, "textBoxName").Text);
                Fixture.Field<UITextBox>(grid, "textBoxName").Text = "Bea";
                save.PerformClick();
                Assert.Equal(1L, Count("select count(*) from Patient"));
                Assert.Equal("Bea", SQLiteHelper.ExecuteScalar("select Name from Patient"));

                // The link is kept so the test can check that deleting disposes it.
                var link = Links(form, "BtnDel").Single();
                using (new DialogAnswerer(DialogResult.OK))
                    ClickLink(form, "BtnDel", "Bea");
                Fixture.Pump(100);
                Assert.True(link.IsDisposed);
                Assert.Equal(0L, Count("select count(*) from Patient"));
                Assert.Empty(Links(form, "BtnDel"));
                // The handler is called with a null sender once the rows are gone, and it only has
                // to run without throwing.
                Fixture.Call(form, "bufferedPanel1_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            }
            finally { form.Dispose(); }
        }

        [Fact]
        public void StartingAnExaminationShowsThePatientAndTheNextPhotoIsTheirs()
        {
            var main = Fixture.StartMainForm();
            try
            {
                AddPatient(7, "Carl", "777", DateTime.Now);
                SQLiteHelper.ExecuteNonQuery("update Patient set Sex='男' where Id=7");
                // The manager opens as a modal dialog. The inspect action starts Carl's
                // examination from its link, and OK closes it if it is still open.
                using (var answerer = new DialogAnswerer(DialogResult.OK, d => { if (d is PatientMgrForm) ClickLink(d, "StartCheck", "Carl"); }))
                {
                    Fixture.Find<Button>(main, "roundButtonManager").PerformClick();
                    // DialogAnswerer records an inspect failure instead of throwing, so it has to
                    // be checked here.
                    Assert.DoesNotContain(answerer.Seen, s => s.StartsWith("inspect failed"));
                }
                Assert.Equal("Carl", Fixture.Find<Label>(main, "uiTextBoxName").Text);
                Assert.Equal("777", Fixture.Find<Label>(main, "uiTextBoxMobil").Text);
                var sex = Fixture.Find<Label>(main, "uiComboBoxSex");
                Assert.Equal("男", sex.Text);
                using (var shot = new Bitmap(sex.Width, sex.Height))
                {
                    sex.DrawToBitmap(shot, new Rectangle(Point.Empty, sex.Size));
                    // The drawn label must hold at least one light pixel, with all three channels
                    // above 200.
                    Assert.Contains(Enumerable.Range(0, shot.Width * shot.Height).Select(i => shot.GetPixel(i % shot.Width, i / shot.Width)), c => c.R > 200 && c.G > 200 && c.B > 200);
                }
                Fixture.Find<Button>(main, "imageButtonTakephoto").PerformClick();
                Assert.True(Fixture.WaitFor(() => Count("select count(*) from TreatmentFiles") == 1));
                // The examination row points at Carl's Id.
                Assert.Equal(7L, SQLiteHelper.ExecuteScalar("select PId from Treatment"));
                // The photo goes into a folder named after the chosen patient.
                Assert.True(File.Exists(Path.Combine(Application.StartupPath, "ObrovelData", "pic", DateTime.Now.ToString("yyyyMMdd"), "Carl",
                    SQLiteHelper.ExecuteScalar("select Id from TreatmentFiles") + ".jpg")));
            }
            finally { Fixture.Stop(main); }
        }

        [Fact]
        public void TheReportLinkOpensTheLatestExaminationOrSaysThereIsNone()
        {
            Fixture.LoadLanguages();
            Fixture.FreshDatabase();
            AddPatient(7, "Carl", "777", DateTime.Now);
            AddPatient(8, "Dora", "888", DateTime.Now);
            SQLiteHelper.ExecuteNonQuery("insert into Treatment(Id, PId, Name, CheckTime) values(1, 7, 'Carl', datetime('now', '-1 day'))");
            // Carl has two examinations and the newest has Result 'latest'. Dora has none.
            SQLiteHelper.ExecuteNonQuery("insert into Treatment(Id, PId, Name, CheckTime, Result) values(2, 7, 'Carl', datetime('now'), 'latest')");
            var form = Manager();
            try
            {
                string result = null;
                Form shown = null;
                // The report window gets None and is closed by its own inspect step. Every other
                // dialog, such as the save and no-record messages, is closed with OK.
                using (var answerer = new DialogAnswerer(DialogResult.OK, d =>
                {
                    if (!(d is FormReport)) return;
                    shown = d;
                    result = d.Controls.Find("textResult", true).Single().Text;
                    // BeginInvoke runs save and close after this tick. The save message then opens
                    // as its own modal dialog and is answered on a later tick.
                    d.BeginInvoke((Action)(() => { Fixture.Find<Button>(d, "buttonSave").PerformClick(); d.Close(); }));
                }) { Answer = d => d is FormReport ? DialogResult.None : DialogResult.OK })
                {
                    ClickLink(form, "TreatmentPrinterTittle", "Carl");
                    // The report is the first dialog opened, and its text box shows the newest
                    // examination's result.
                    Assert.StartsWith("FormReport", answerer.Seen.First());
                    Assert.Contains(answerer.Seen, s => s.Contains(MainForm.LoadResFromKey("save sucess")));
                    Assert.Equal("latest", result);
                    ClickLink(form, "TreatmentPrinterTittle", "Dora");
                    // Dora has no examination, so a message opens instead of the report.
                    Assert.Contains("not record found", answerer.Seen.Last());
                    // The other button handler, called directly, ends in the same message.
                    Fixture.Call(form, "uiButton2_Click", null, EventArgs.Empty);
                    Assert.Contains("not record found", answerer.Seen.Last());
                }
                // A closed dialog that is left to the finalizer can lay itself out after its font is freed, which ends the process.
                Assert.True(shown.IsDisposed);
                // Dropping the reference, disposing the form and running finalizers here means the
                // closed dialog is cleaned up while the test still runs.
                shown = null;
                form.Dispose();
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            finally { form.Dispose(); }
        }
    }
}
