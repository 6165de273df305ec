/*
 * Panel and TableLayoutPanel subclasses whose only change is turning on double buffering in the
 * constructor, once through the property and once more through reflection, to cut flicker when
 * they repaint.
 */
using System.Reflection;
using System.Windows.Forms;

namespace ObroVel.WinFormCtl
{
    public class BufferedPanel : Panel
    {
        public BufferedPanel()
        {
            this.DoubleBuffered = true;
            this.GetType().GetProperty("DoubleBuffered",
        BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this, true, null);
        }
    }

    public class BufferedTableLayout : TableLayoutPanel
    {
        public BufferedTableLayout()
        {
            this.DoubleBuffered = true;
            this.GetType().GetProperty("DoubleBuffered",
        BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this, true, null);
        }
    }
}
