/*
 * Polls a device register through CaptureSDK.ReadDsp in a loop that never ends, reads three keys
 * from its low three bits and turns press and release edges into click or long-press commands.
 * Start does the polling and keeps a per-key state machine, then passes each detected command to
 * ButtonCommandDo. ButtonCommandDo drops a command that comes less than BtnClickTimeSpan after the
 * previous call, and otherwise posts it to MainForm.DoButtonEvent with BeginInvoke. All state is
 * in static fields, so every instance shares it. A Key2 long press also toggles bit 0x0008 of a
 * second register before it is posted.
 */
using System;
using System.Threading;

namespace ObroVel.VituralKey
{
    public class SELSARA_Key3_ButtonAction
    {
        /// <summary>
        /// Start overwrites IOStateAddress2 and IOStateAddress3 before any read, so these starting
        /// values for those two are replaced.
        /// </summary>
        static protected int IOStateAddress1 = 0x1048;
        static protected int IOStateAddress2 = 0x1005;
        static public int IOStateAddress3 = 0x1006;
        static public int IOStateAddress4 = 0x1007;
        static public int LedOffValue = 0x14;
        static public int LedOnValue = 0x15;
        /// <summary>
        /// Shortest gap, measured between calls to ButtonCommandDo, for a command to be handed on.
        /// </summary>
        static protected int BtnClickTimeSpan = 500;//ms
        /// <summary>
        /// A key released within this many milliseconds of its press is a click, and one held
        /// longer is a long press.
        /// </summary>
        static protected int buttonLongDownTime = 1000;
        /// <summary>
        /// Timeout passed to every ReadDsp and WriteDsp call.
        /// </summary>
        static protected int dspTimeOut = 200;
        static protected bool IsDoAction = false;
        /// <summary>
        /// Command found in the current polling pass. None means there is nothing to hand on.
        /// </summary>
        static protected ButtonCommandType buttonCommandType = ButtonCommandType.None;
        /// <summary>
        /// Key_Up is idle and Key_Down is pressed and being timed. None means a long press was
        /// already reported and the key is waiting for release. Only key0 to key2 are driven by
        /// Start.
        /// </summary>
        static protected ButtonStateType key0StateType = ButtonStateType.Key_Up;
        static protected ButtonStateType key1StateType = ButtonStateType.Key_Up;
        static protected ButtonStateType key2StateType = ButtonStateType.Key_Up;
        static protected ButtonStateType key3StateType = ButtonStateType.Key_Up;
        static protected ButtonStateType key4StateType = ButtonStateType.Key_Up;
        /// <summary>
        /// Time of the last ButtonCommandDo call, including calls whose command was ignored.
        /// </summary>
        static protected TimeSpan LastBtnClickTimeSpan;
        /// <summary>
        /// Press timestamp shared by all three keys, so a press or release of any key resets the
        /// timing for the others.
        /// </summary>
        static protected TimeSpan Device_LastTimeSpan;
        protected enum ButtonStateType
        {
            Key_Down = 0,
            Key_Up,
            None,
        }
        /// <summary>
        /// Blocks the calling thread forever, polling every 100 ms plus the read time. It must not
        /// be called on the UI thread, because commands reach mainWindow through BeginInvoke.
        /// </summary>
        public void Start(MainForm mainWindow)
        {
            IOStateAddress2 = 0x8200;
            IOStateAddress3 = 0x8201;
            buttonCommandType = ButtonCommandType.None;
            // Starting the window here means a command within 500 ms of Start is ignored.
            LastBtnClickTimeSpan = new TimeSpan(DateTime.Now.Ticks);
            while (true)
            {
                int ioValue = CaptureSDK.ReadDsp(IOStateAddress2, dspTimeOut);
                Program.Loger.Info("new 3key Dsp 0x8200: 0x" + ioValue.ToString("X"));
                // A cleared bit means pressed. For example, ioValue 0x0006 has bit 0 clear, so
                // only key2 is pressed.
                bool key0 = (ioValue & 0x0004) == 0x0000;
                bool key1 = (ioValue & 0x0002) == 0x0000;
                bool key2 = (ioValue & 0x0001) == 0x0000;
                // With two or more keys down, the whole pass is skipped and no state changes, so
                // releases and long presses are only judged once at most one key is down.
                if ((key0 && key1) || (key0 && key2) || (key1 && key2))
                {
                    Thread.Sleep(100);
                    continue;
                }
                // Up to down edge: start timing this key.
                if ((key0 == true) && (key0StateType == ButtonStateType.Key_Up))
                {
                    key0StateType = ButtonStateType.Key_Down;
                    Device_LastTimeSpan = new TimeSpan(DateTime.Now.Ticks);
                    Program.Loger.Info("key0 按下");
                }
                else
                {
                    TimeSpan nowTimeSpan0 = new TimeSpan(DateTime.Now.Ticks);
                    TimeSpan subTimeSpan0 = nowTimeSpan0.Subtract(Device_LastTimeSpan);
                    // A release from Key_Down within 1000 ms is a click. A release from None,
                    // after a long press, only resets the state. For example, press at 0 ms and
                    // release at 800 ms gives Key0_Click.
                    if ((key0 == false) && ((key0StateType == ButtonStateType.None) || (key0StateType == ButtonStateType.Key_Down)))
                    {
                        Program.Loger.Info("key0 抬起");
                        Device_LastTimeSpan = nowTimeSpan0;
                        if ((subTimeSpan0.TotalMilliseconds <= buttonLongDownTime) && (key0StateType == ButtonStateType.Key_Down))
                        {
                            buttonCommandType = ButtonCommandType.Key0_Click;
                            IsDoAction = true;
                            Program.Loger.Info("key0 click");
                        }
                        key0StateType = ButtonStateType.Key_Up;
                    }
                    else if ((key0 == true) && (key0StateType == ButtonStateType.Key_Down) && (subTimeSpan0.TotalMilliseconds > buttonLongDownTime))
                    {
                        key0StateType = ButtonStateType.None;
                        buttonCommandType = ButtonCommandType.Key0_LClick;
                        IsDoAction = true;
                        Program.Loger.Info("key0 长按");
                    }
                }
                // Keys are checked in order 0, 1, 2. If two commands arise in one pass, the later
                // key overwrites buttonCommandType.
                if ((key1 == true) && (key1StateType == ButtonStateType.Key_Up))
                {
                    key1StateType = ButtonStateType.Key_Down;
                    Device_LastTimeSpan = new TimeSpan(DateTime.Now.Ticks);
                    Program.Loger.Info("key1 按下");
                }
                else
                {
                    TimeSpan nowTimeSpan1 = new TimeSpan(DateTime.Now.Ticks);
                    TimeSpan subTimeSpan1 = nowTimeSpan1.Subtract(Device_LastTimeSpan);
                    if ((key1 == false) && ((key1StateType == ButtonStateType.None) || (key1StateType == ButtonStateType.Key_Down)))
                    {
                        Program.Loger.Info("key1 抬起");
                        Device_LastTimeSpan = nowTimeSpan1;
                        if ((subTimeSpan1.TotalMilliseconds <= buttonLongDownTime) && (key1StateType == ButtonStateType.Key_Down))
                        {
                            buttonCommandType = ButtonCommandType.Key1_Click;
                            IsDoAction = true;
                            Program.Loger.Info("key1 click");
                        }
                        key1StateType = ButtonStateType.Key_Up;
                    }
                    else if ((key1 == true) && (key1StateType == ButtonStateType.Key_Down) && (subTimeSpan1.TotalMilliseconds > buttonLongDownTime))
                    {
                        key1StateType = ButtonStateType.None;
                        buttonCommandType = ButtonCommandType.Key1_LClick;
                        IsDoAction = true;
                        Program.Loger.Info("key1 长按");
                    }
                }
                if ((key2 == true) && (key2StateType == ButtonStateType.Key_Up))
                {
                    key2StateType = ButtonStateType.Key_Down;
                    Device_LastTimeSpan = new TimeSpan(DateTime.Now.Ticks);
                    Program.Loger.Info("key2 按下");
                }
                else
                {
                    TimeSpan nowTimeSpan2 = new TimeSpan(DateTime.Now.Ticks);
                    TimeSpan subTimeSpan2 = nowTimeSpan2.Subtract(Device_LastTimeSpan);
                    if ((key2 == false) && ((key2StateType == ButtonStateType.None) || (key2StateType == ButtonStateType.Key_Down)))
                    {
                        Program.Loger.Info("key2 抬起");
                        Device_LastTimeSpan = nowTimeSpan2;
                        if ((subTimeSpan2.TotalMilliseconds <= buttonLongDownTime) && (key2StateType == ButtonStateType.Key_Down))
                        {
                            buttonCommandType = ButtonCommandType.Key2_Click;
                            IsDoAction = true;
                            Program.Loger.Info("key2 click");
                        }
                        key2StateType = ButtonStateType.Key_Up;
                    }
                    else if ((key2 == true) && (key2StateType == ButtonStateType.Key_Down) && (subTimeSpan2.TotalMilliseconds > buttonLongDownTime))
                    {
                        key2StateType = ButtonStateType.None;
                        buttonCommandType = ButtonCommandType.Key2_LClick;
                        IsDoAction = true;
                        Program.Loger.Info("key2 长按");
                    }
                }
                // Only passes that produced a command call ButtonCommandDo, so idle passes do not
                // move LastBtnClickTimeSpan.
                if (buttonCommandType != ButtonCommandType.None)
                {
                    // Handed on once, then cleared, so a later pass does not move the 500 ms window.
                    ButtonCommandDo(mainWindow);
                    buttonCommandType = ButtonCommandType.None;
                }
                Thread.Sleep(100);
            }
        }
        /// <summary>
        /// Checks the gap since the previous call, then posts the command to the UI thread.
        /// BeginInvoke queues the action and returns without waiting for DoButtonEvent.
        /// </summary>
        public void ButtonCommandDo(MainForm mainWindow)
        {
            TimeSpan nowTimeSpan = new TimeSpan(DateTime.Now.Ticks);
            TimeSpan subTimeSpan = nowTimeSpan.Subtract(LastBtnClickTimeSpan);
            // The posted actions hand on the command as it is now, not as the next pass leaves it.
            ButtonCommandType command = buttonCommandType;
            // Updated before the check, so an ignored command also restarts the window. For
            // example, commands at 0, 300 and 600 ms: the second and third are both dropped.
            LastBtnClickTimeSpan = nowTimeSpan;
            if (subTimeSpan.TotalMilliseconds < BtnClickTimeSpan)
            {
                Program.Loger.Info("间隔小于500ms,忽略本次按键！");
                buttonCommandType = ButtonCommandType.None;
                IsDoAction = false;
                return;
            }
            // The branches differ only in which commands they accept. Each one posts the captured
            // command unchanged.
            if (buttonCommandType == ButtonCommandType.Key0_Click)
            {
                mainWindow.BeginInvoke(new Action(() =>
                {
                    mainWindow.DoButtonEvent(command);
                }));
            }
            else if (buttonCommandType == ButtonCommandType.Key1_Click)
            {
                mainWindow.BeginInvoke(new Action(() =>
                {
                    mainWindow.DoButtonEvent(command);
                }));
            }
            else if (buttonCommandType == ButtonCommandType.Key2_Click)
            {
                mainWindow.BeginInvoke(new Action(() =>
                {
                    mainWindow.DoButtonEvent(command);
                }));
            }
            else if (buttonCommandType == ButtonCommandType.Key0_LClick)
            {
                mainWindow.BeginInvoke(new Action(() =>
                {
                    mainWindow.DoButtonEvent(command);
                }));
            }
            else if (buttonCommandType == ButtonCommandType.Key1_LClick)
            {
                mainWindow.BeginInvoke(new Action(() =>
                {
                    mainWindow.DoButtonEvent(command);
                }));
            }
            else if (buttonCommandType == ButtonCommandType.Key2_LClick)
            {
                // Read-modify-write: XOR with 0x0008 flips that one bit and keeps the rest of the
                // register as read.
                int ioState = CaptureSDK.ReadDsp(IOStateAddress3, dspTimeOut);
                CaptureSDK.WriteDsp(IOStateAddress3, ioState ^ 0x0008, dspTimeOut);
                IsDoAction = false;
                mainWindow.BeginInvoke(new Action(() =>
                {
                    mainWindow.DoButtonEvent(command);
                }));
            }
            else
            {
                buttonCommandType = ButtonCommandType.None;
                IsDoAction = false;
            }
        }
    }
}
