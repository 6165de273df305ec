/*
 * A button that raises its own DoubleClick event when two clicks arrive within the system
 * double-click time; the first click records a timestamp, and the second either fires the event
 * and disarms or, if it comes too late, starts a new pair.
 */
using Sunny.UI;
using System;
using System.Windows.Forms;

namespace ObroVel.WinFormCtl
{
   public class ButtonEx: UIButton
    {
       
        DateTime clickTime;
        bool isClicked;
        public event EventHandler DoubleClick;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            if (isClicked)
            {
                if ((DateTime.Now - clickTime).TotalMilliseconds < SystemInformation.DoubleClickTime)
                {
                     DoubleClick?.Invoke(this, e);
                    isClicked = false;
                }
                else
                {
                    isClicked = true;
                    clickTime = DateTime.Now;
                }
            }
            else
            {
                isClicked = true;
                clickTime = DateTime.Now;
            }
        }
    }
}
