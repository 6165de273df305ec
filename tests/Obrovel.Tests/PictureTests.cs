/*
 * Drives the main window through its photo tools from start to finish. It edits a photo and checks
 * that the drawing reaches the saved pixels, merges two photos side by side, switches the
 * interface language, and opens data folders from the list tabs. Each test starts the main form
 * through Fixture and acts through named controls and protected handlers that Fixture reaches by
 * name. It waits on the TreatmentFiles table for saves to land and stops the form in a finally
 * block. The newest picture is expected at index 0 of Pictures(main), which is how a test finds
 * what it just saved.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ObroVel;
using ObroVel.AppForm;
using ObroVel.AppForm.UserControls;
using Xunit;
using static Obrovel.Tests.Fixture;

namespace Obrovel.Tests
{
    /// <summary>
    /// All classes in the app collection share it, so xUnit runs their tests one after another
    /// rather than side by side, since they share the program's static settings and data files.
    /// </summary>
    [Collection("app")]
    public class PictureTests
    {
        /// <summary>
        /// Selects a picture by sending it a left mouse-down at (5, 60), the same handler a real
        /// click on the picture reaches.
        /// </summary>
        static void Select(MyPicture picture) => Fixture.Call(picture, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 60, 0));

        /// <summary>
        /// Sends a left-button mouse event to any control by building the protected handler's name,
        /// so "MouseDown" calls OnMouseDown with the point given in that control's own coordinates.
        /// </summary>
        static void Mouse(Control c, string what, int x, int y) => Fixture.Call(c, "On" + what, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));

        [Fact]
        public void AnEditedPhotoIsSavedWithTheDrawingInItsPixels()
        {
            var main = Fixture.StartMainForm();
            try
            {
                TakePhoto(main);
                // Index 0 is taken as the newest picture, here the photo just taken.
                var photo = (MyPicture)Pictures(main)[0];
                Select(photo);
                // Edit works on the selected picture; without one it shows the "please select pic"
                // message that the end of this test checks for.
                Fixture.Find<Button>(main, "imageButtonEditPic").PerformClick();
                var edit = Fixture.Field<PicEditControl>(main, "picEditControl1");
                Assert.True(edit.Visible);
                // Pumps messages for 100 ms so the edit control has laid out its canvas before the
                // canvas size is used for coordinates.
                Fixture.Pump(100);
                var canvas = edit.Controls.Find("canvas", true).Single();
                Fixture.Find<Button>(edit, "buttonPen").PerformClick();
                // A pen stroke to the right of the centre; the Clear click below wipes it, so only
                // what is drawn after Clear should reach the saved file.
                Mouse(canvas, "MouseDown", canvas.Width / 2, canvas.Height / 2);
                Mouse(canvas, "MouseMove", canvas.Width / 2 + 40, canvas.Height / 2);
                Mouse(canvas, "MouseUp", canvas.Width / 2 + 80, canvas.Height / 2 + 40);
                Fixture.Find<Button>(edit, "buttonClear").PerformClick();
                Fixture.Find<ComboBox>(edit, "comboWidth").SelectedIndex = 7;
                Fixture.Find<Button>(edit, "buttonLine").PerformClick();
                Mouse(canvas, "MouseDown", canvas.Width / 2 - 50, canvas.Height / 2);
                Mouse(canvas, "MouseUp", canvas.Width / 2 + 50, canvas.Height / 2);
                Fixture.Find<Button>(edit, "buttonText").PerformClick();
                // A click with the text tool places the text at a quarter of the height; Enter in
                // the input box then commits "caries" there.
                Mouse(canvas, "MouseDown", canvas.Width / 2, canvas.Height / 4);
                var input = Fixture.Find<TextBox>(edit, "textBoxInput");
                input.Text = "caries";
                Fixture.Call(input, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Fixture.Find<Button>(edit, "buttonSave").PerformClick();

                // Saving adds a second TreatmentFiles row instead of overwriting the photo, so the
                // count goes from 1 to 2 and the edited picture gets its own Id.
                Assert.True(Fixture.WaitFor(() => Count("select count(*) from TreatmentFiles") == 2));
                var edited = (MyPicture)Pictures(main)[0];
                Assert.NotEqual(photo.Id, edited.Id);
                // The file is read back from disk, so the checks look at the stored pixels rather
                // than at the canvas on screen.
                using (var saved = MainForm.ReadImageFile(edited.FileFullPath))
                {
                    var middle = saved.GetPixel(saved.Width / 2, saved.Height / 2);
                    // The centre must be strongly red and weakly green; the message shows the
                    // actual colour if it is not.
                    Assert.True(middle.R > 200 && middle.G < 80, middle.ToString());
                    // Scans a 120 by 60 block whose top-left corner sits at the image's horizontal
                    // centre and quarter height; i runs from 0 to 7199, with i % 120 as the column
                    // and i / 120 as the row, so i = 245 is 5 pixels right and 2 down.
                    var text = Enumerable.Range(0, 120 * 60).Select(i => saved.GetPixel(saved.Width / 2 + i % 120, saved.Height / 4 + i / 120));
                    Assert.Contains(text, c => c.R > 200 && c.G < 80);
                }

                // The answerer replies to each dialog opened inside this block and records what it
                // saw in Seen.
                using (var answerer = new DialogAnswerer())
                {
                    // F10 on the edited picture and then on whatever picture is first must leave
                    // nothing selected, so Edit answers with the "please select pic" message.
                    Select(edited);
                    form_KeyDown(main, Keys.F10);
                    Select((MyPicture)Pictures(main)[0]);
                    form_KeyDown(main, Keys.F10);
                    Fixture.Find<Button>(main, "imageButtonEditPic").PerformClick();
                    Assert.Contains(answerer.Seen, s => s.Contains(MainForm.LoadResFromKey("please select pic")));
                }
            }
            finally { Fixture.Stop(main); }
        }

        /// <summary>
        /// Calls the form's public KeyDown handler directly with the form as sender, as a key press
        /// on the main window would.
        /// </summary>
        static void form_KeyDown(MainForm main, Keys key) => main.MainForm_KeyDown(main, new KeyEventArgs(key));

        [Fact]
        public void ComparedPhotosAreSavedSideBySide()
        {
            var main = Fixture.StartMainForm();
            try
            {
                TakePhoto(main);
                TakePhoto(main);
                var pics = Pictures(main).Cast<MyPicture>().ToList();
                Select(pics[0]);
                var compare = Fixture.Field<PicCompareControl>(main, "picCompareControl1");
                Fixture.Find<Button>(main, "imageButtonCompare").PerformClick();
                Assert.True(compare.Visible);
                // With the comparison open, these selections go to the comparison instead of the
                // main photo box.
                Select(pics[0]);
                Select(pics[1]);
                // Gives the comparison 150 ms of message pumping to draw both pictures before it
                // is saved.
                Fixture.Pump(150);
                Fixture.Find<Button>(compare, "buttonSave").PerformClick();
                // Two photos plus the saved composite make three rows.
                Assert.True(Fixture.WaitFor(() => Count("select count(*) from TreatmentFiles") == 3));
                var composite = (MyPicture)Pictures(main)[0];
                // Side by side means twice the width of one photo at the same height, so two
                // 640-wide photos would give 1280.
                Assert.Equal(pics[0].Image.Width * 2, composite.Image.Width);
                Assert.Equal(pics[0].Image.Height, composite.Image.Height);
                // Saving ends the comparison, and the saved picture is the photo shown.
                Assert.False(compare.Visible);
                Assert.Equal(composite.FileFullPath, Fixture.Find<PictureBox>(main, "pictureBoxPhoto").Tag);
                Assert.Equal(3, Pictures(main).Count);

                // Opening again and leaving with Close also hides the control, and the live camera
                // player must come back to the front, child index 0.
                Fixture.Find<Button>(main, "imageButtonCompare").PerformClick();
                Select(pics[0]);
                Fixture.Find<Button>(compare, "buttonClose").PerformClick();
                Assert.False(compare.Visible);
                var camera = Fixture.Find<AForge.Controls.VideoSourcePlayer>(main, "videoSourcePlayerCamera");
                Assert.Equal(0, camera.Parent.Controls.GetChildIndex(camera));
                // Two clicks open and close the comparison; a selection afterwards goes to the
                // main photo box again.
                Fixture.Find<Button>(main, "imageButtonCompare").PerformClick();
                Fixture.Find<Button>(main, "imageButtonCompare").PerformClick();
                Select(pics[1]);
                Assert.Equal(pics[1].FileFullPath, Fixture.Find<PictureBox>(main, "pictureBoxPhoto").Tag);
            }
            finally { Fixture.Stop(main); }
        }

        [Fact]
        public void ChoosingALanguageChangesTheTextsAndIsKept()
        {
            var main = Fixture.StartMainForm();
            // The running program's config file, where the chosen language is written to
            // appSettings under "lang".
            var config = Path.Combine(Application.StartupPath, "Obrovel.exe.config");
            // The finally block sets the language back to the first entry and stops the form even
            // if an assertion fails.
            try
            {
                // The handler is called with a null sender and a click at (1, 1), which opens the
                // FormLang picker with 15 languages.
                Fixture.Call(main, "uiComboBoxLanguage_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                var picker = Application.OpenForms.OfType<FormLang>().Single();
                var list = Fixture.Find<ListBox>(picker, "listBoxLang");
                Assert.Equal(15, list.Items.Count);
                // Choose applies the language at once; the checks that follow cover the main
                // form's buttons and labels, its menu item, both picture controls, the TimeStr
                // field the form keeps, and a newly built AboutForm.
                picker.Choose(MulLang.Instance.languageItems.Single(l => l.Key == "en-US"));
                Assert.Equal("Photo", Fixture.Find<Button>(main, "imageButtonTakephoto").Text);
                Assert.Equal("Name:", Fixture.Find<Label>(main, "labelName").Text);
                Assert.Equal("Report layout", Fixture.Field<ToolStripMenuItem>(main, "套版设置ToolStripMenuItem").Text);
                Assert.Equal("Save", Fixture.Find<Button>(Fixture.Field<PicEditControl>(main, "picEditControl1"), "buttonSave").Text);
                Assert.Equal("Clear all", Fixture.Find<Button>(Fixture.Field<PicCompareControl>(main, "picCompareControl1"), "buttonClear").Text);
                Assert.Equal("Time:", Fixture.Field<string>(main, "TimeStr"));
                using (var about = new AboutForm()) Assert.Equal("About", about.Text);
                // The configuration is opened from the file itself, so the value read proves that
                // the choice was written to disk.
                var map = new ExeConfigurationFileMap { ExeConfigFilename = config };
                Assert.Equal("en-US", ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None).AppSettings.Settings["lang"].Value);

                Fixture.Call(main, "uiComboBoxLanguage_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
                // languageItems[0] is the zh-CN entry, as the stored value below shows.
                Application.OpenForms.OfType<FormLang>().Single().Choose(MulLang.Instance.languageItems[0]);
                Assert.Equal("拍照", Fixture.Find<Button>(main, "imageButtonTakephoto").Text);
                Assert.Equal("zh-CN", ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None).AppSettings.Settings["lang"].Value);
            }
            finally { AppConfig.Lange = MulLang.Instance.languageItems[0]; Fixture.Stop(main); }
        }

        [Fact]
        public void TheListTabsComeToTheFrontAndARightClickOpensTheFolder()
        {
            var main = Fixture.StartMainForm();
            // Each folder the program opens ends up as one line in this log; deleting the log
            // first makes the line counts below start from zero.
            var log = Path.Combine(Fixture.BinDir, "explorer.log");
            if (File.Exists(log)) File.Delete(log);
            var path = Environment.GetEnvironmentVariable("PATH");
            // The repository's stubs/Explorer folder goes first on PATH, joined with ':', so it is
            // found before any other program of that name; the log path is passed in the
            // environment.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Fixture.RepoDir, "stubs", "Explorer") + ":" + path);
            Environment.SetEnvironmentVariable("EXPLORER_STANDIN_LOG", log);
            try
            {
                var pictures = Fixture.Find<Sunny.UI.UIFlowLayoutPanel>(main, "uiFlowLayoutPanelPicture");
                var videos = Fixture.Find<Sunny.UI.UIFlowLayoutPanel>(main, "uiFlowLayoutPanelVideo");
                Fixture.Find<Button>(main, "uiButtonVideoPage").PerformClick();
                // A lower child index is nearer the front, so the tab just clicked must put its
                // panel before the other one.
                Assert.True(videos.Parent.Controls.GetChildIndex(videos) < videos.Parent.Controls.GetChildIndex(pictures));
                Fixture.Find<Button>(main, "uiButtonPicPage").PerformClick();
                Assert.True(pictures.Parent.Controls.GetChildIndex(pictures) < pictures.Parent.Controls.GetChildIndex(videos));

                // A right mouse-down on the picture tab opens a folder; before any photo exists it
                // is the picture root under ObrovelData.
                Fixture.Call(main, "uiButtonPicPage_MouseDown", null, new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0));
                Assert.True(Fixture.WaitFor(() => File.Exists(log)));
                Assert.EndsWith("ObrovelData/pic", File.ReadAllText(log).Trim());
                TakePhoto(main);
                Fixture.Call(main, "uiButtonPicPage_MouseDown", null, new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0));
                // After a photo, the same click opens the demo folder below that day's yyyyMMdd
                // folder instead.
                Assert.True(Fixture.WaitFor(() => File.ReadAllLines(log).Length == 2));
                Assert.EndsWith("/pic/" + DateTime.Now.ToString("yyyyMMdd") + "/demo", File.ReadAllLines(log)[1]);
                // Records for 800 ms and then stops; the clip is saved as a TreatmentFiles row
                // with cls 2.
                Fixture.Find<Button>(main, "imageButtonRecordVideo").PerformClick();
                Fixture.Pump(800);
                Fixture.Find<Button>(main, "imageButtonRecordVideo").PerformClick();
                Assert.True(Fixture.WaitFor(() => Count("select count(*) from TreatmentFiles where cls=2") == 1));
                // The video tab's right click opens the day's video folder, with no patient folder
                // below it.
                Fixture.Call(main, "uiButtonVideoPage_MouseDown", null, new MouseEventArgs(MouseButtons.Right, 1, 1, 1, 0));
                Assert.True(Fixture.WaitFor(() => File.ReadAllLines(log).Length == 3));
                Assert.EndsWith("/video/" + DateTime.Now.ToString("yyyyMMdd"), File.ReadAllLines(log)[2]);
            }
            finally { Environment.SetEnvironmentVariable("PATH", path); Fixture.Stop(main); }
        }
    }
}
