/*
 * Holds what the tests share: the folders they work in, start-up of the main window on a fresh
 * database and data folder, message pumping and waiting, and lookups of controls, non-public
 * fields and methods by name. DialogAnswerer closes the modal windows that open during a call. A
 * test calls StartMainForm before using the window and Stop in a finally afterwards. Stop only
 * hides the window, because closing it ends the process. All of this uses shared files and static
 * settings, which is why the "app" collection turns off parallel runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ObroVel;
using Xunit;

namespace Obrovel.Tests
{
    /// <summary>
    /// The one collection that every test class joins, so no two tests touch the database or data
    /// folder at once.
    /// </summary>
    [CollectionDefinition("app", DisableParallelization = true)]
    public class AppCollection { }

    /// <summary>The program's start-up steps, a fresh database and data folder, and a hand that answers dialogs.</summary>
    public static class Fixture
    {
        /// <summary>
        /// The folder of the app's assembly, where the app's files such as langres.xml, log4net.xml
        /// and the DB folder are.
        /// </summary>
        public static string BinDir => Path.GetDirectoryName(typeof(SysDatabase).Assembly.Location);

        public static string RepoDir
        {
            get
            {
                var dir = new DirectoryInfo(BinDir);
                while (!File.Exists(Path.Combine(dir.FullName, "src", "Obrovel.csproj"))) dir = dir.Parent;
                return dir.FullName;
            }
        }

        public static string CameraDir
        {
            get
            {
                var dir = Path.Combine(BinDir, "camera");
                // The image is written only once. An existing folder is reused as it is.
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                    using (var bmp = new System.Drawing.Bitmap(320, 240))
                    {
                        using (var g = System.Drawing.Graphics.FromImage(bmp)) g.Clear(System.Drawing.Color.SteelBlue);
                        // A 40x40 red square at the top left on steel blue, so mirror and flip
                        // move red to a known corner.
                        using (var g = System.Drawing.Graphics.FromImage(bmp)) g.FillRectangle(System.Drawing.Brushes.Red, 0, 0, 40, 40);
                        bmp.Save(Path.Combine(dir, "frame.png"), System.Drawing.Imaging.ImageFormat.Png);
                    }
                }
                return dir;
            }
        }

        public static void LoadLanguages()
        {
            AppConfig.LanguageResuorceData = new DataTable("langres");
            AppConfig.LanguageResuorceData.ReadXml(Path.Combine(BinDir, "langres.xml"));
            // The first language in the list becomes current, and link captions are compared with
            // its texts.
            AppConfig.Lange = MulLang.Instance.languageItems[0];
        }

        public static void FreshDatabase()
        {
            var db = Path.Combine(BinDir, "DB", "cfg.db");
            if (File.Exists(db)) File.Delete(db);
            // Deleting the file makes Init build every table anew.
            SysDatabase.Init();
        }

        /// <summary>Program.Main's steps on a fresh database and data folder; the window is shown.</summary>
        public static MainForm StartMainForm(bool camera = true, Action prepare = null)
        {
            // With camera false the variable is set to null, which removes it, so the window
            // starts without images.
            Environment.SetEnvironmentVariable("CAMERA_STANDIN_IMAGES", camera ? CameraDir : null);
            log4net.Config.XmlConfigurator.Configure(new FileInfo(Path.Combine(BinDir, "log4net.xml")));
            LoadLanguages();
            FreshDatabase();
            prepare?.Invoke();
            // Under the test host, Application.StartupPath is the test host's folder.
            File.Copy(Path.Combine(BinDir, "Obrovel.exe.config"), Path.Combine(Application.StartupPath, "Obrovel.exe.config"), true);
            var data = Path.Combine(Application.StartupPath, "ObrovelData");
            // Deleted recursively, so each window starts with no saved photos or videos.
            if (Directory.Exists(data)) Directory.Delete(data, true);
            var form = new MainForm();
            form.Show();
            // Gives the window time to load and show its first frames.
            Pump(500);
            return form;
        }

        /// <summary>Hides the window and stops its camera; closing it would end the process (MainForm_FormClosed exits).</summary>
        public static void Stop(MainForm form)
        {
            // Stops the capture thread without waiting, and the pump below lets it wind down.
            Find<AForge.Controls.VideoSourcePlayer>(form, "videoSourcePlayerCamera").SignalToStop();
            form.Hide();
            Pump(100);
        }

        /// <summary>
        /// Convert.ToInt64 accepts whatever numeric type the scalar comes back as, and turns null
        /// into 0.
        /// </summary>
        public static long Count(string sql) => Convert.ToInt64(SQLiteHelper.ExecuteScalar(sql));

        public static Control.ControlCollection Pictures(MainForm form) => Find<Sunny.UI.UIFlowLayoutPanel>(form, "uiFlowLayoutPanelPicture").FlowLayoutPanel.Controls;

        /// <summary>Takes a photo (with the button, or the given press) and waits until its TreatmentFiles row is written.</summary>
        public static void TakePhoto(MainForm form, Action press = null)
        {
            // Counts every TreatmentFiles row, so a photo or video row written at the same time
            // also ends the wait.
            long before = Count("select count(*) from TreatmentFiles");
            // Lets a frame arrive before the press.
            Pump(150);
            (press ?? (() => Find<Button>(form, "imageButtonTakephoto").PerformClick()))();
            // Fails if no new row appears within WaitFor's default 5 s.
            Assert.True(WaitFor(() => Count("select count(*) from TreatmentFiles") > before));
        }

        /// <summary>
        /// Runs the message loop for at least ms milliseconds. A plain Sleep would block the UI
        /// thread, and posted calls and timers would not run.
        /// </summary>
        public static void Pump(int ms)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Checks the condition before pumping, so a condition that is already true returns at
        /// once. Returns false once ms has passed.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int ms = 5000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (!condition())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// Searches all descendants. Single throws if the name matches no control or several.
        /// </summary>
        public static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true).Single();

        /// <summary>Types the paths into an open-file dialog and presses its Open button.</summary>
        public static void ChooseFiles(Form dialog, params string[] paths)
        {
            var all = new List<Control>();
            void Walk(Control c) { all.Add(c); foreach (Control k in c.Controls) Walk(k); }
            Walk(dialog);
            // The file name box is the first combo box that is editable and is not a DirComboBox.
            // Several paths are quoted and joined by spaces, such as "a.jpg" "b.png", while a
            // single path goes in as it is.
            all.OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList && !(c.GetType().Name == "DirComboBox")).Text =
                paths.Length == 1 ? paths[0] : string.Join(" ", paths.Select(p => "\"" + p + "\""));
            // Matches the button by its English captions.
            all.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
        }

        public static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        public static object Call(object owner, string name, params object[] args) =>
            owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
    }

    /// <summary>Closes every modal dialog that opens while it lives, answering with the given result (None: the inspection closes it), and notes what each said.</summary>
    public sealed class DialogAnswerer : IDisposable
    {
        /// <summary>
        /// A WinForms timer ticks on the UI thread, and the modal dialog's own message loop keeps
        /// it ticking while the test waits on ShowDialog.
        /// </summary>
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
        readonly HashSet<Form> keep, handled;
        public readonly List<string> Seen = new List<string>();
        public Func<Form, DialogResult> Answer;

        public DialogAnswerer(DialogResult result = DialogResult.OK, Action<Form> inspect = null)
        {
            // Windows already open at creation are never answered, only the ones opened later.
            keep = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            handled = new HashSet<Form>();
            Answer = f => result;
            timer.Tick += (s, e) =>
            {
                // ToList copies the list first, because Close changes Application.OpenForms during
                // the loop.
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => !keep.Contains(f) && !handled.Contains(f) && f.Visible && f.Modal).ToList())
                {
                    // Marked before answering, so a dialog left open with None is not inspected
                    // again on the next tick.
                    handled.Add(form);
                    Seen.Add(form.GetType().Name + ": " + Describe(form));
                    try { inspect?.Invoke(form); }
                    catch (Exception ex) { Seen.Add("inspect failed: " + ex); }
                    var answer = Answer(form);
                    // None leaves the dialog to the inspect action, which closes it itself.
                    if (answer == DialogResult.None) continue;
                    form.DialogResult = answer;
                    form.Close();
                }
            };
            timer.Start();
        }

        static string Describe(Form form)
        {
            var texts = new List<string> { form.Text };
            // Adds the form's non-public string fields, where message boxes keep their message
            // text, so tests can look for it in Seen.
            foreach (var f in form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(string)))
                texts.Add((string)f.GetValue(form));
            return string.Join(" | ", texts.Where(t => !string.IsNullOrEmpty(t)));
        }

        /// <summary>
        /// Disposing the timer ends the answering, so a dialog opened after the using block stays
        /// open.
        /// </summary>
        public void Dispose() { timer.Dispose(); keep.Clear(); handled.Clear(); }
    }
}
