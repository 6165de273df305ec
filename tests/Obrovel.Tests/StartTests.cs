/*
 * Checks the program at start-up. Texts come from the language table in the chosen language, and
 * every key the source looks up has a text in every language. The main window fills the working
 * area with the live camera running, a missing camera is reported, and the settings menu reaches
 * the About dialog. The language tests load the table without a main form, and the first of them
 * sets AppConfig.Lange back to the first language when it is done.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ObroVel;
using Xunit;

namespace Obrovel.Tests
{
    [Collection("app")]
    public class StartTests
    {
        [Fact]
        public void TextsComeInTheCurrentLanguage()
        {
            Fixture.LoadLanguages();
            // With the first language active, the key resolves to that language's text.
            Assert.Equal("拍照", MainForm.LoadResFromKey("BtnSnapshot"));
            AppConfig.Lange = MulLang.Instance.languageItems.Single(l => l.Key == "de-DE");
            Assert.Equal("Foto", MainForm.LoadResFromKey("BtnSnapshot"));
            // An unknown key gives an empty string, not an exception.
            Assert.Equal(string.Empty, MainForm.LoadResFromKey("no such key"));
            AppConfig.Lange = MulLang.Instance.languageItems[0];
        }

        [Fact]
        public void EveryKeyTheCodeLooksUpHasATextInEveryLanguage()
        {
            Fixture.LoadLanguages();
            // Collects each literal key passed as LoadResFromKey("...") anywhere under src; keys
            // built at run time are not matched, and Distinct leaves one entry per key.
            var keys = Directory.GetFiles(Path.Combine(Fixture.RepoDir, "src"), "*.cs", SearchOption.AllDirectories)
                .SelectMany(f => Regex.Matches(File.ReadAllText(f), "LoadResFromKey\\(\"([^\"]*)\"\\)").Cast<Match>().Select(m => m.Groups[1].Value))
                .Distinct().ToList();
            // More than 100 keys shows the pattern still matches the calls in the source, so the
            // loop below does real work.
            Assert.True(keys.Count > 100);
            var table = AppConfig.LanguageResuorceData;
            foreach (var key in keys)
            {
                // Rows.Find looks the key up by the table's primary key; each language column of
                // that row must then hold non-blank text, and a failure message names the key and
                // the language.
                var row = table.Rows.Find(key);
                Assert.True(row != null, key);
                foreach (var language in MulLang.Instance.languageItems)
                    Assert.False(string.IsNullOrWhiteSpace(row[language.Key].ToString()), key + " " + language.Key);
            }
        }

        [Fact]
        public void TheMainWindowShowsTheLivePictureFullScreen()
        {
            var form = Fixture.StartMainForm();
            try
            {
                // Full screen here means the primary screen's working area, the screen without its
                // taskbars.
                Assert.Equal(Screen.PrimaryScreen.WorkingArea.Size, form.Size);
                Assert.True(Fixture.Find<Label>(form, "uiTextBoxName").Visible);
                Assert.NotNull(Fixture.Find<Sunny.UI.UIFlowLayoutPanel>(form, "uiFlowLayoutPanelPicture"));
                Assert.NotNull(Fixture.Find<Sunny.UI.UIFlowLayoutPanel>(form, "uiFlowLayoutPanelVideo"));
                var camera = Fixture.Find<AForge.Controls.VideoSourcePlayer>(form, "videoSourcePlayerCamera");
                Assert.True(camera.IsRunning);
                // The player is running and, within the wait, hands out a first frame.
                Assert.True(Fixture.WaitFor(() => camera.GetCurrentVideoFrame() != null));
                // Starting the program also creates the database DB/cfg.db next to the test
                // binaries.
                Assert.True(File.Exists(Path.Combine(Fixture.BinDir, "DB", "cfg.db")));
            }
            finally { Fixture.Stop(form); }
        }

        [Fact]
        public void WithoutACameraTheWindowSaysTheDeviceWasNotFound()
        {
            Fixture.LoadLanguages();
            // The answerer exists before the form starts, so the message shown during start-up is
            // caught.
            using (var answerer = new DialogAnswerer())
            {
                var form = Fixture.StartMainForm(camera: false);
                try
                {
                    Assert.Contains(answerer.Seen, s => s.Contains(MainForm.LoadResFromKey("not find device")));
                    Assert.False(Fixture.Find<AForge.Controls.VideoSourcePlayer>(form, "videoSourcePlayerCamera").IsRunning);
                }
                finally { Fixture.Stop(form); }
            }
        }

        [Fact]
        public void TheSettingsMenuOpensTheAboutDialog()
        {
            var form = Fixture.StartMainForm();
            try
            {
                // The settings picture's click handler opens the context menu, which is closed
                // again before its item is used.
                Fixture.Call(form, "pictureBoxSetting_Click", null, EventArgs.Empty);
                var menu = Fixture.Field<Sunny.UI.UIContextMenuStrip>(form, "uiContextMenuStrip1");
                Assert.True(menu.Visible);
                menu.Close();
                using (var answerer = new DialogAnswerer())
                {
                    Fixture.Field<ToolStripMenuItem>(form, "关于ToolStripMenuItem").PerformClick();
                    // Seen records the About dialog under a string that begins with its type name.
                    Assert.Contains(answerer.Seen, s => s.StartsWith("AboutForm"));
                }
            }
            finally { Fixture.Stop(form); }
        }
    }
}
