using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVel
{
    /// <summary>
    /// 圆角窗体: the borderless base form of the dialogs, its corners cut round.
    /// </summary>
    public class FormRound : Form
    {
        private const int CornerDiameter = 20;

        public FormRound()
        {
            this.FormBorderStyle = FormBorderStyle.None;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.Region = new Region(WinFormCtl.RoundButton.RoundedRect(new Rectangle(0, 0, Width, Height), CornerDiameter));
        }
    }
}
