/*
 * Shows a fixed-size About box with the program name from resources and the version from
 * Application.ProductVersion, closed by its single button.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ObroVel.AppForm
{
    /// <summary>
    /// 关于: the program's name and version.
    /// </summary>
    public class AboutForm : Form
    {
        public AboutForm()
        {
            this.Text = MainForm.LoadResFromKey("about soft");
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MinimizeBox = this.MaximizeBox = this.ShowInTaskbar = false;
            this.ClientSize = new Size(360, 170);
            var name = new Label { Text = MainForm.LoadResFromKey("soft name"), Font = new Font("微软雅黑", 14F, FontStyle.Bold), Bounds = new Rectangle(10, 20, 340, 40), TextAlign = ContentAlignment.MiddleCenter, Name = "labelName" };
            // The version line joins the localized label and the product version with one space.
            var version = new Label { Text = MainForm.LoadResFromKey("Version") + " " + Application.ProductVersion, Font = new Font("微软雅黑", 10F), Bounds = new Rectangle(10, 65, 340, 30), TextAlign = ContentAlignment.MiddleCenter, Name = "labelVersion" };
            var close = new Button { Text = MainForm.LoadResFromKey("uiButtonClose"), DialogResult = DialogResult.OK, Bounds = new Rectangle(135, 115, 90, 32), Name = "buttonClose" };
            this.Controls.AddRange(new Control[] { name, version, close });
            // The one button is both the accept and the cancel button, so Enter and Esc close the
            // box just as a click does, each giving DialogResult.OK.
            this.AcceptButton = this.CancelButton = close;
        }
    }
}
