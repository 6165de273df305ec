/*
 * Shows a modal prompt with a localized title and the given text centred above OK and Cancel, and
 * returns the button that ended it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ObroVel.AppForm
{
    /// <summary>
    /// 消息框: a message with OK and Cancel, in the program's own look.
    /// </summary>
    public class MessageForm : Form
    {
        /// <summary>
        /// The constructor is private, so the form is only reached through Show, which also
        /// disposes it.
        /// </summary>
        private MessageForm(string text)
        {
            this.Text = MainForm.LoadResFromKey("promt");
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.MinimizeBox = this.MaximizeBox = this.ShowInTaskbar = false;
            this.ClientSize = new Size(380, 150);
            this.Font = new Font("微软雅黑", 10F);
            var label = new Label { Text = text, Dock = DockStyle.Top, Height = 95, TextAlign = ContentAlignment.MiddleCenter, Name = "labelMessage" };
            var ok = new Button { Text = MainForm.LoadResFromKey("OK"), DialogResult = DialogResult.OK, Bounds = new Rectangle(90, 105, 90, 32), Name = "buttonOK" };
            var cancel = new Button { Text = MainForm.LoadResFromKey("cancel"), DialogResult = DialogResult.Cancel, Bounds = new Rectangle(200, 105, 90, 32), Name = "buttonCancel" };
            this.Controls.AddRange(new Control[] { label, ok, cancel });
            // Enter answers OK and Esc answers Cancel; closing the box from the title bar also
            // gives Cancel.
            this.AcceptButton = ok;
            this.CancelButton = cancel;
        }

        public static DialogResult Show(string text)
        {
            // The using block disposes the form after ShowDialog returns its result.
            using (var form = new MessageForm(text))
            {
                return form.ShowDialog();
            }
        }
    }
}
