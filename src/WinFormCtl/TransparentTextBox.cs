/*
 * A text box that, when msftedit.dll loads, creates its native window with the RICHEDIT50W class
 * and WS_EX_TRANSPARENT; if the load fails, it keeps the base window class. LoadLibrary runs on
 * each read of CreateParams.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVel.WinFormCtl
{
    public class TransparentTextBox : TextBox
    {
        

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr LoadLibrary(string lpFileName);

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                if (LoadLibrary("msftedit.dll") != IntPtr.Zero)
                {
                    cp.ExStyle |= 0x00000020; //WS_EX_TRANSPARENT
                    cp.ClassName = "RICHEDIT50W";
                }
                return cp;
            }
        }
    }
}
