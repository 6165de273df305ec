/*
 * Pops up a borderless, topmost list of MulLang languages with the current one selected. Clicking
 * an entry closes the popup and raises MainForm.LangChanged; losing focus closes it without a
 * choice.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVel.AppForm
{
    /// <summary>
    /// 语言选择: lists the languages; a click raises MainForm.LangChanged with the one chosen.
    /// </summary>
    public class FormLang : Form
    {
        public FormLang()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.Manual;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.BackColor = Color.FromArgb(19, 89, 185);
            var list = new ListBox { Dock = DockStyle.Fill, Font = new Font("微软雅黑", 11F), ItemHeight = 26, BorderStyle = BorderStyle.None, Name = "listBoxLang", DisplayMember = "Name" };
            foreach (var language in MulLang.Instance.languageItems)
            {
                list.Items.Add(language);
            }
            list.SelectedItem = AppConfig.Lange;
            // The height fits every item at 26 pixels plus 4, capped at 400: five languages give
            // 134.
            this.ClientSize = new Size(160, Math.Min(list.Items.Count * 26 + 4, 400));
            list.Click += (s, e) => Choose(list.SelectedItem as MulLang.Language);
            this.Controls.Add(list);
            this.Deactivate += (s, e) => this.Close();
        }

        public void Choose(MulLang.Language language)
        {
            if (language == null)
            {
                return;
            }
            // The popup is closed before the event is raised. A null choice, as from a click with
            // nothing selected, does nothing.
            this.Close();
            MainForm.LangChanged?.Invoke(language);
        }
    }
}
