using System.Windows.Forms;

namespace ObroVel.Util
{
    public static class MonitorHelper
    {
        /// <summary>
        /// 是否4:3屏幕
        /// </summary>
        public static bool Is4_3_Screen()
        {
            var bounds = Screen.PrimaryScreen.Bounds;
            return bounds.Width * 3 == bounds.Height * 4;
        }
    }
}
