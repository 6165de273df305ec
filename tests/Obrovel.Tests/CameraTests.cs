/*
 * Drives the main window through its buttons, key handlers and the camera's own key inputs, and
 * checks what ends up on screen, under the data folder and in the SQLite tables. Every test starts
 * its window with Fixture.StartMainForm, which first resets the database and deletes the data
 * folder. Each test ends with Fixture.Stop in a finally block, which stops the camera so the next
 * window can use it. Fixture.Pump and Fixture.WaitFor run the message loop between steps, so
 * frames, posted calls and background row writes are done before an assertion reads them.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ObroVel;
using ObroVel.WinFormCtl;
using Xunit;
using static Obrovel.Tests.Fixture;

namespace Obrovel.Tests
{
    /// <summary>
    /// The "app" collection runs these tests one at a time together with the other test classes.
    /// They all share one database file, one data folder and static settings such as
    /// MainForm.ExportImgPath.
    /// </summary>
    [Collection("app")]
    public class CameraTests
    {
        /// <summary>
        /// The day folder name: eight digits, year then month then day. It is read when each
        /// assertion runs.
        /// </summary>
        static string Today => DateTime.Now.ToString("yyyyMMdd");
        /// <summary>
        /// The root for saved photos and videos. StartMainForm deletes it before each window, so
        /// file counts under it start at zero.
        /// </summary>
        static string Data => Path.Combine(Application.StartupPath, "ObrovelData");

        /// <summary>
        /// Fires the Click handlers of the one control with this name anywhere under the form. Find
        /// throws if no control or several controls have that name.
        /// </summary>
        static void Click(MainForm form, string name) => Fixture.Find<Button>(form, name).PerformClick();

        /// <summary>
        /// Video thumbnails sit in the inner FlowLayoutPanel of the Sunny UI panel, not in the
        /// panel's own Controls.
        /// </summary>
        static Control.ControlCollection Videos(MainForm form) => Fixture.Find<Sunny.UI.UIFlowLayoutPanel>(form, "uiFlowLayoutPanelVideo").FlowLayoutPanel.Controls;

        [Fact]
        public void MirrorAndFlipTurnTheLivePictureAndToggleOff()
        {
            var form = Fixture.StartMainForm();
            try
            {
                var camera = Fixture.Find<AForge.Controls.VideoSourcePlayer>(form, "videoSourcePlayerCamera");
                // Reads a pixel 5 in from a corner, with x and y of 0 or 1 picking left or right
                // and top or bottom. On a 320x240 frame, Corner(1,0) reads (5+309, 5) = (314, 5).
                // The pump first lets a new frame arrive after the last click.
                Color Corner(int x, int y) { Fixture.Pump(200); using (var f = camera.GetCurrentVideoFrame()) return f.GetPixel(5 + x * (f.Width - 11), 5 + y * (f.Height - 11)); }
                // The camera image from Fixture.CameraDir has a 40x40 red square at its top left,
                // so the unturned picture is red there.
                Assert.Equal(Color.Red.ToArgb(), Corner(0, 0).ToArgb());
                Click(form, "imageButtonHorizon");
                // The mirror moves the red square to the top right.
                Assert.Equal(Color.Red.ToArgb(), Corner(1, 0).ToArgb());
                Click(form, "imageButtonVertic");
                // Red at the bottom left rather than the bottom right shows the picture is now
                // only flipped and no longer mirrored.
                Assert.Equal(Color.Red.ToArgb(), Corner(0, 1).ToArgb());
                Click(form, "imageButtonVertic");
                // A second press of the same button brings back the unturned picture.
                Assert.Equal(Color.Red.ToArgb(), Corner(0, 0).ToArgb());
            }
            finally { Fixture.Stop(form); }
        }

        [Fact]
        public void APhotoIsSavedListedAndRecorded()
        {
            var form = Fixture.StartMainForm();
            var export = Path.Combine(Data, "exported");
            try
            {
                // The test picks no patient, and the Patient row written by the first photo is
                // named demo.
                TakePhoto(form);
                var first = (MyPicture)Pictures(form)[0];
                Assert.True(first.IsSelected);
                // Photos are stored as pic/day/patient name/row Id.jpg.
                Assert.True(File.Exists(Path.Combine(Data, "pic", Today, "demo", first.Id + ".jpg")));
                Assert.Equal("demo", SQLiteHelper.ExecuteScalar("select Name from Patient"));
                Assert.Equal(1L, Count("select count(*) from Treatment where date(CheckTime)=date('now')"));

                Directory.CreateDirectory(export);
                // ExportImgPath is static, so the finally block empties it again; otherwise it
                // would stay set for later tests.
                MainForm.ExportImgPath = export;
                // Enter and Key0_Click reach the same photo command as the button. TakePhoto waits
                // for each new row, so the saves do not overlap.
                TakePhoto(form, () => form.MainForm_KeyDown(form, new KeyEventArgs(Keys.Enter)));
                TakePhoto(form, () => form.DoButtonEvent(ButtonCommandType.Key0_Click));
                Assert.Equal(3, Pictures(form).Count);
                // Only the two photos taken after the path was set land in the export folder.
                Assert.Equal(2, Directory.GetFiles(export).Length);
                // All three photos belong to the single Treatment row of this examination.
                Assert.Equal(1L, Count("select count(*) from Treatment"));
                // cls 1 marks photo rows, and the video test counts cls 2.
                Assert.Equal(3L, Count("select count(*) from TreatmentFiles where cls=1"));
            }
            finally { MainForm.ExportImgPath = string.Empty; Fixture.Stop(form); }
        }

        [Fact]
        public void AVideoIsRecordedAsAnMp4AndPlayedBack()
        {
            var form = Fixture.StartMainForm();
            try
            {
                var button = Fixture.Find<ImageButton>(form, "imageButtonRecordVideo");
                button.PerformClick();
                // Orange is the recording state that these tests read from the button. Transparent
                // is idle.
                Assert.Equal(Color.Orange, button.BackColor);
                // Gives the recorder about 1.5 s of frames.
                Fixture.Pump(1500);
                var camera = Fixture.Find<AForge.Controls.VideoSourcePlayer>(form, "videoSourcePlayerCamera");
                // Scans 30 rows starting at y=5: i runs over Width*30 pixels, with x = i % Width
                // and y = 5 + i / Width. It looks for a yellowish pixel (high red and green, low
                // blue). The camera image holds only steel blue and red, so such a pixel has to be
                // drawn by the window while it records.
                using (var frame = camera.GetCurrentVideoFrame())
                    Assert.Contains(Enumerable.Range(0, frame.Width * 30).Select(i => frame.GetPixel(i % frame.Width, 5 + i / frame.Width)), c => c.R > 180 && c.G > 180 && c.B < 120);
                // F8 is the keyboard route to the same record toggle.
                form.MainForm_KeyDown(form, new KeyEventArgs(Keys.F8));
                Assert.Equal(Color.Transparent, button.BackColor);
                // Lets the recording finish writing its file before the folder is read.
                Fixture.Pump(500);

                // Videos use the same layout as photos, video/day/patient name, and Single fails
                // if more than one mp4 was written.
                var folder = Path.Combine(Data, "video", Today, "demo");
                var mp4 = Directory.GetFiles(folder, "*.mp4").Single();
                // The thumbnail is a jpg with the video's base name in the thump subfolder.
                Assert.True(File.Exists(Path.Combine(folder, "thump", Path.GetFileNameWithoutExtension(mp4) + ".jpg")));
                Assert.Single(Videos(form));
                // The cls 2 row is written after the file and thumbnail exist, so this waits for
                // it.
                Assert.True(Fixture.WaitFor(() => Count("select count(*) from TreatmentFiles where cls=2") == 1));
                // ffprobe must be on PATH. The -count_frames option decodes the first video
                // stream, and csv=p=0 prints only its frame count, so more than 5 frames shows the
                // file really holds video.
                var probe = Process.Start(new ProcessStartInfo("ffprobe", $"-v error -count_frames -select_streams v:0 -show_entries stream=nb_read_frames -of csv=p=0 \"{mp4}\"") { RedirectStandardOutput = true, UseShellExecute = false });
                Assert.True(int.Parse(probe.StandardOutput.ReadToEnd().Trim()) > 5);

                var player = Fixture.Find<Vlc.DotNet.Forms.VlcControl>(form, "vlcControlHisMp4");
                // A double click on the thumbnail starts playback in the VLC control.
                Fixture.Call(Videos(form)[0], "OnDoubleClick", EventArgs.Empty);
                Assert.True(player.IsPlaying);
                // Taking a photo stops playback.
                Click(form, "imageButtonTakephoto");
                Assert.False(player.IsPlaying);

                var video = (MyPicture)Videos(form)[0];
                using (new DialogAnswerer(DialogResult.OK))
                {
                    // A press and release at (Width-5, 5), near the thumbnail's top right, asks to
                    // delete it. OK confirms the question, which removes both the mp4 and the
                    // thumbnail.
                    Fixture.Call(video, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, video.Width - 5, 5, 0));
                    Fixture.Call(video, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, video.Width - 5, 5, 0));
                }
                Assert.False(File.Exists(mp4));
                Assert.Empty(Videos(form));
            }
            finally { Fixture.Stop(form); }
        }

        [Fact]
        public void FourPhotosMakeOneTiledPhoto()
        {
            var form = Fixture.StartMainForm();
            try
            {
                // In four-grid mode, presses collect tiles instead of saving a photo each time.
                Click(form, "imageButton4Grid");
                // Each pump lets a new frame arrive before the next press.
                for (int i = 0; i < 3; i++) { Fixture.Pump(120); Click(form, "imageButtonTakephoto"); }
                Assert.Empty(Pictures(form));
                form.MainForm_KeyDown(form, new KeyEventArgs(Keys.F11));
                Fixture.Pump(120); Click(form, "imageButtonTakephoto");
                Fixture.Pump(120); Click(form, "imageButtonTakephoto");
                // Five presses, with F11 between them, still leave nothing saved.
                Assert.Empty(Pictures(form));
                // The four tiles are full; the next press saves them as one photo.
                TakePhoto(form);
                Assert.Single(Pictures(form));
                // An edited picture saved in four-grid mode is the first tile of the next photo; the back key takes it off again.
                Fixture.Call(form, "EditPic_OnSaved", new Bitmap(320, 240));
                Assert.Single(Pictures(form));
                // After two Key2 presses, the four-grid button is back to Transparent, the same
                // colour the record button shows when idle.
                form.DoButtonEvent(ButtonCommandType.Key2_Click);
                form.DoButtonEvent(ButtonCommandType.Key2_Click);
                Assert.Equal(Color.Transparent, Fixture.Find<ImageButton>(form, "imageButton4Grid").BackColor);
            }
            finally { Fixture.Stop(form); }
        }

        [Fact]
        public void FullScreenShowsOnlyTheLivePictureUntilEsc()
        {
            var form = Fixture.StartMainForm();
            try
            {
                var camera = Fixture.Find<AForge.Controls.VideoSourcePlayer>(form, "videoSourcePlayerCamera");
                // The panel that holds the live picture is kept so its return can be checked.
                var container = camera.Parent;
                Click(form, "imageButtonMaxVideo");
                // Full screen moves the player straight onto the form and hides the title panel.
                Assert.Same(form, camera.Parent);
                Assert.False(Fixture.Find<Panel>(form, "panelTitle").Visible);
                form.MainForm_KeyDown(form, new KeyEventArgs(Keys.Escape));
                Assert.Same(container, camera.Parent);
                Assert.True(Fixture.Find<Panel>(form, "panelTitle").Visible);
                Click(form, "imageButtonMaxVideo");
                // Key2 leaves full screen as Escape does.
                form.DoButtonEvent(ButtonCommandType.Key2_Click);
                Assert.Same(container, camera.Parent);
            }
            finally { Fixture.Stop(form); }
        }

        [Fact]
        public void ThumbnailsShowLargeAndStepWithTheKeys()
        {
            var form = Fixture.StartMainForm();
            try
            {
                for (int i = 0; i < 3; i++) TakePhoto(form);
                var photo = Fixture.Find<PictureBox>(form, "pictureBoxPhoto");
                var pics = Pictures(form).Cast<MyPicture>().ToList();
                // A left press at (5, 60), away from the top-right delete spot, shows that picture
                // large. pictureBoxPhoto.Tag then holds its path.
                Fixture.Call(pics[1], "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 60, 0));
                Assert.Equal(pics[1].FileFullPath, photo.Tag);
                // F11 steps from index 1 to index 2.
                form.MainForm_KeyDown(form, new KeyEventArgs(Keys.F11));
                Assert.Equal(pics[2].FileFullPath, photo.Tag);
                // F9 steps back, so two presses go from index 2 to index 0.
                form.MainForm_KeyDown(form, new KeyEventArgs(Keys.F9));
                form.MainForm_KeyDown(form, new KeyEventArgs(Keys.F9));
                Assert.Equal(pics[0].FileFullPath, photo.Tag);
            }
            finally { Fixture.Stop(form); }
        }

        [Fact]
        public void DeletingAPhotoAsksThenRemovesFileAndRow()
        {
            var form = Fixture.StartMainForm();
            try
            {
                for (int i = 0; i < 3; i++) TakePhoto(form);
                var pics = Pictures(form).Cast<MyPicture>().ToList();
                // Selects the first picture so the later check can see which one is shown after
                // the delete.
                Fixture.Call(pics[0], "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 60, 0));
                // Cancel answers the delete question, so all three pictures stay.
                using (new DialogAnswerer(DialogResult.Cancel))
                {
                    Fixture.Call(pics[0], "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, pics[0].Width - 5, 5, 0));
                    Fixture.Call(pics[0], "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, pics[0].Width - 5, 5, 0));
                }
                Assert.Equal(3, Pictures(form).Count);
                using (var answerer = new DialogAnswerer(DialogResult.OK))
                {
                    Fixture.Call(pics[0], "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, pics[0].Width - 5, 5, 0));
                    Fixture.Call(pics[0], "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, pics[0].Width - 5, 5, 0));
                    // Seen proves the question was actually shown before OK closed it.
                    Assert.NotEmpty(answerer.Seen);
                }
                Assert.Equal(2, Pictures(form).Count);
                Assert.False(File.Exists(pics[0].FileFullPath));
                Assert.Equal(2L, Count("select count(*) from TreatmentFiles"));
                // Once the shown picture is deleted, the next one, pics[1], is shown in its place.
                Assert.Equal(pics[1].FileFullPath, Fixture.Find<PictureBox>(form, "pictureBoxPhoto").Tag);

                using (new DialogAnswerer(DialogResult.OK))
                    form.MainForm_KeyDown(form, new KeyEventArgs(Keys.F10));
                Assert.Single(Pictures(form));
                Assert.False(File.Exists(pics[1].FileFullPath));
                Assert.Equal(1L, Count("select count(*) from TreatmentFiles"));
            }
            finally { Fixture.Stop(form); }
        }

        [Fact]
        public void ImportedPicturesBecomePhotosOfTheCurrentPatient()
        {
            var form = Fixture.StartMainForm();
            try
            {
                var files = new[] { "a.jpg", "b.png" }.Select(n => Path.Combine(Fixture.BinDir, n)).ToArray();
                // Writes one blank jpg and one blank png next to the test binaries so both formats
                // are imported.
                foreach (var f in files) using (var bmp = new Bitmap(64, 48)) bmp.Save(f, f.EndsWith("png") ? System.Drawing.Imaging.ImageFormat.Png : System.Drawing.Imaging.ImageFormat.Jpeg);
                // ChooseFiles types both paths into the dialog that the menu item opens and
                // presses Open.
                using (new DialogAnswerer(DialogResult.OK, d => Fixture.ChooseFiles(d, files)))
                    Fixture.Field<ToolStripMenuItem>(form, "导入影像ToolStripMenuItem").PerformClick();
                Assert.Equal(2, Pictures(form).Count);
                Assert.True(Fixture.WaitFor(() => Count("select count(*) from TreatmentFiles where cls=1") == 2));
                // Both files are stored in the current patient's day folder, png included.
                Assert.Equal(2, Directory.GetFiles(Path.Combine(Data, "pic", Today, "demo")).Length);
            }
            finally { Fixture.Stop(form); }
        }

        [Fact]
        public void TheNextStartListsTheLastExaminationAgain()
        {
            var form = Fixture.StartMainForm();
            try
            {
                TakePhoto(form);
                Fixture.Pump(150);
                Fixture.Find<Button>(form, "imageButtonRecordVideo").PerformClick();
                Fixture.Pump(800);
                Fixture.Find<Button>(form, "imageButtonRecordVideo").PerformClick();
                Assert.True(Fixture.WaitFor(() => Count("select count(*) from TreatmentFiles where cls=2") == 1));
            }
            finally { Fixture.Stop(form); }
            // A second window on the same database and data folder. It is made without
            // StartMainForm, so nothing is reset before it loads.
            var again = new MainForm();
            again.Show();
            try
            {
                Fixture.Pump(500);
                Assert.Single(Pictures(again));
                Assert.Single(Videos(again));
                // The patient of the last examination is shown again.
                Assert.Equal("demo", Fixture.Find<Label>(again, "uiTextBoxName").Text);
            }
            finally { Fixture.Stop(again); }
        }

        [Fact]
        public void TheCamerasOwnKeysGiveTheSameCommands()
        {
            // Set before the window starts so it is read at start-up. The finally block removes it
            // again.
            Environment.SetEnvironmentVariable("CAPTURE_STANDIN_TYPE", "1");
            var form = Fixture.StartMainForm();
            try
            {
                // Clears one bit of the value at the address for ms milliseconds, then sets all
                // bits back. The extra 700 ms lets the release be seen before the next press.
                void Press(int address, int bit, int ms)
                {
                    CaptureSDK.WriteDsp(address, 0xFFFF & ~bit, 0);
                    Fixture.Pump(ms);
                    CaptureSDK.WriteDsp(address, 0xFFFF, 0);
                    Fixture.Pump(700);
                }
                Fixture.Pump(600);
                // A 300 ms hold of this bit takes a photo. The 1400 ms holds below toggle
                // recording on and then off.
                Press(0x1048, 0x08, 300);
                Assert.True(Fixture.WaitFor(() => Pictures(form).Count == 1));
                Press(0x1048, 0x08, 1400);
                Assert.Equal(Color.Orange, Fixture.Find<ImageButton>(form, "imageButtonRecordVideo").BackColor);
                Press(0x1048, 0x08, 1400);
                Assert.Equal(Color.Transparent, Fixture.Find<ImageButton>(form, "imageButtonRecordVideo").BackColor);
                Press(0x1048, 0x02, 1400);
                // A long hold of the other bit leaves the value at 0x1006 with bit 0x08 cleared:
                // 0xFFFF ^ 0x08 = 0xFFF7.
                Assert.Equal(0xFFFF ^ 0x08, CaptureSDK.ReadDsp(0x1006, 0));

                // While the delete question is open, key 1 answers it (through the keybd_event stand-in).
                var photo = (MyPicture)Pictures(form)[0];
                Fixture.Call(photo, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 60, 0));
                // None leaves the question open for the answer that comes through the thread. That
                // thread holds a third bit for 300 ms while the dialog is up.
                using (new DialogAnswerer(DialogResult.None, d => new System.Threading.Thread(() =>
                {
                    CaptureSDK.WriteDsp(0x1048, 0xFFFF & ~0x04, 0);
                    System.Threading.Thread.Sleep(300);
                    CaptureSDK.WriteDsp(0x1048, 0xFFFF, 0);
                }).Start()))
                    form.MainForm_KeyDown(form, new KeyEventArgs(Keys.F10));
                // The photo is gone, so the key's answer confirmed the delete.
                Assert.Empty(Pictures(form));
                Assert.False(File.Exists(photo.FileFullPath));
            }
            finally { Environment.SetEnvironmentVariable("CAPTURE_STANDIN_TYPE", null); Fixture.Stop(form); }
        }

        [Fact]
        public void AKeyCommandReachesTheWindowAsItWasWhenPosted()
        {
            var form = Fixture.StartMainForm();
            try
            {
                // Runs the same check for each of the three button action types.
                foreach (var type in new[] { typeof(ObroVel.VituralKey.IOCA_Key3_ButtonAction), typeof(ObroVel.VituralKey.IOCA_Key5_ButtonAction), typeof(ObroVel.VituralKey.SELSARA_Key3_ButtonAction) })
                {
                    var flags = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic;
                    // Each type keeps its command and timing in static fields, so they are set by
                    // reflection before every call.
                    type.GetField("LastBtnClickTimeSpan", flags).SetValue(null, TimeSpan.Zero);
                    var command = type.GetField("buttonCommandType", flags);
                    command.SetValue(null, ButtonCommandType.Key0_Click);
                    int before = Pictures(form).Count;
                    // ButtonCommandDo is a public instance method and gets the window as its one
                    // argument.
                    type.GetMethod("ButtonCommandDo").Invoke(Activator.CreateInstance(type), new object[] { form });
                    // The polling thread's next pass clears the command before the window runs the posted call.
                    command.SetValue(null, ButtonCommandType.None);
                    // The photo count goes up by one even though the field was cleared, so the
                    // window runs the command it had when the call was posted. The type name is
                    // the failure message.
                    Assert.True(Fixture.WaitFor(() => Pictures(form).Count == before + 1), type.Name);
                }
            }
            finally { Fixture.Stop(form); }
        }
    }
}
