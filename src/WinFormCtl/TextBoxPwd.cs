/*
 * A text box that, after the native control handles WM_PAINT, WM_ERASEBKGND or WM_NCPAINT, draws
 * its text plus five asterisks in black at the top-left corner over the native drawing.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ObroVel.WinFormCtl
{
    public class TextBoxPwd : TextBox
    {
        /// <summary>
        /// 重载函数，如果收到WM_PAINT消息，就在字符串后添加"*"。
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == 0X000F || m.Msg == 0X0014 || m.Msg == 0X0085)
            {
                using (Graphics g = Graphics.FromHwnd(this.Handle))
                {
                    g.DrawString(this.Text + "*****", this.Font, Brushes.Black, Point.Empty);
                }
            }
        }
    }
}
