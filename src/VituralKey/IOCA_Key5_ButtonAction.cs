/*
 * Polls a DSP register whose low three bits hold the number of the one button held, 0 to 4, or
 * 0x07 when none is, and turns presses into click and long-press commands for the main form. Start
 * loops forever at about 100 ms a pass. It keeps per-key state, one shared press timestamp and one
 * pending command in static fields. When a pass finds a command, Start calls ButtonCommandDo,
 * which drops commands within 500 ms of the previous one and posts the rest to
 * MainForm.DoButtonEvent through BeginInvoke. Because the fields are static, all instances share
 * one state.
 */
using System;
using System.Threading;

namespace ObroVel.VituralKey
{
    public class IOCA_Key5_ButtonAction
    {
        protected static int IOStateAddress1 = 0x1048;      //IO状态寄存器1地址
        /// <summary>
        /// Register read on each pass. Only ioValue &amp; 0x07 is used for the keys: 0 to 4 name
        /// the held key, and 0x07 means all keys are released. Example: 0x03 gives key3 down, and
        /// 0x0F masks to 0x07, which releases any held key.
        /// </summary>
        protected static int IOStateAddress2 = 0x1005;      //IO状态寄存器地址
        /// <summary>
        /// The initializer value 0x1006 lasts only until Start, which sets the field to 0x1000. The
        /// key2 long press in ButtonCommandDo flips bit 0x20 at this address.
        /// </summary>
        public static int IOStateAddress3 = 0x1006;     //IO状态寄存器3地址
        public static int IOStateAddress4 = 0x1007;    //IO状态寄存器4地址
        public static int LedOffValue = 0x14;
        public static int LedOnValue = 0x15;

        /// <summary>
        /// Time of the last command seen by ButtonCommandDo, whether forwarded or dropped; the 500
        /// ms gap is measured from it.
        /// </summary>
        protected static TimeSpan LastBtnClickTimeSpan;        //上一次按键时间
        /// <summary>
        /// One press timestamp serves all five keys, so a press or release on any key restarts the
        /// long-press measurement for every key.
        /// </summary>
        protected static TimeSpan Device_LastTimeSpan;          //上一次IO读取时间戳
        /// <summary>
        /// Minimum gap in milliseconds between two commands; ButtonCommandDo drops a command that
        /// arrives sooner.
        /// </summary>
        protected static int BtnClickTimeSpan = 500;        //按键按下时间判定时间(防止连击)
        /// <summary>
        /// Holds longer than this many milliseconds are long presses. With 100 ms polling, a long
        /// press is reported on the first pass past the limit.
        /// </summary>
        protected static int buttonLongDownTime = 1000;         //按键长按时间判定时间
        /// <summary>
        /// Timeout for the LED read and write in ButtonCommandDo; the key read in Start passes 300
        /// ms directly instead.
        /// </summary>
        protected static int dspTimeOut = 200;          //DSP命令超时时间

        protected static bool IsDoAction = false;       //当前任务是否执行中

        /// <summary>
        /// Command found on the current pass. Start clears it after ButtonCommandDo, so it holds at
        /// most one pending command.
        /// </summary>
        protected static ButtonCommandType buttonCommandType = ButtonCommandType.None;      //当前执行命令状态

        /// <summary>
        /// Per-key state: Key_Up while released, Key_Down after a press was seen, and None once a
        /// long press was reported, until the release.
        /// </summary>
        protected static ButtonStateType key0StateType = ButtonStateType.Key_Up;         //key0状态锁
        protected static ButtonStateType key1StateType = ButtonStateType.Key_Up;         //key1状态锁
        protected static ButtonStateType key2StateType = ButtonStateType.Key_Up;         //key2状态锁
        protected static ButtonStateType key3StateType = ButtonStateType.Key_Up;         //key3状态锁
        protected static ButtonStateType key4StateType = ButtonStateType.Key_Up;         //key4状态锁

        //按键状态枚举
        protected enum ButtonStateType
        {
            /// <summary>
            /// Pressed and timed, with no long press reported yet; a release in this state can
            /// produce a click.
            /// </summary>
            Key_Down,
            Key_Up,
            /// <summary>
            /// Long press already reported; the release only returns the key to Key_Up, without a
            /// click.
            /// </summary>
            None
        }

        //按键事件开关
        public void Start(MainForm mainWindow)
        {
            buttonCommandType = ButtonCommandType.None;
            // Each call to Start writes 0x1000 into this public field, so later LED changes target
            // that address.
            IOStateAddress3 = 0x1000;
            // Seeds the gap timer with the start time, so ButtonCommandDo drops a command that
            // comes within 500 ms of Start.
            LastBtnClickTimeSpan = new TimeSpan(DateTime.Now.Ticks);
            // The loop has no exit, so Start must run on its own thread. On the UI thread it would
            // block the BeginInvoke calls it posts.
            while (1 == 1)
            {
                    //读取按键IO数值
                    int ioValue = 0;
                // This read uses a fixed 300 ms timeout, not dspTimeOut.
                ioValue = CaptureSDK.ReadDsp(IOStateAddress2, 300);
            if (ioValue == (0xC0))
            {
                // A pass whose whole value is exactly 0xC0 is skipped with no state change. Bits
                // above the low three matter nowhere else, because every key test masks with 0x07.
                Thread.Sleep(100);
                continue;
            }
                #region Key0 处理

                //判断key0按下事件
                if (((ioValue & 0x07) == 0 && key0StateType == ButtonStateType.Key_Up))
                {
                    // A press is entered only from Key_Up when the low bits equal 0. Because the
                    // bits hold one number, at most one key can be seen pressed on a pass.
                    key0StateType = ButtonStateType.Key_Down;

                    //按键时间
                    Device_LastTimeSpan = new TimeSpan(DateTime.Now.Ticks);

                    Program.Loger.Info("key0 按下");
                }
                else
                {
                    //***处理按键抬起事件 begin
                    TimeSpan nowTimeSpan = new TimeSpan(DateTime.Now.Ticks);
                    // Time elapsed since the last recorded press or release of any key.
                    TimeSpan ticks = nowTimeSpan.Subtract(Device_LastTimeSpan);

                    //判断key0抬起事件
                    if ((ioValue & 0x07) == 0x07 && (key0StateType == ButtonStateType.Key_Down || key0StateType == ButtonStateType.None))
                    {
                        // A key in Down or None is released only when the low bits read 0x07, so a
                        // change straight from one key number to another releases nothing.
                        // Example: 0 at t=0 and 0x07 at t=500 give a key0 click. Holding 0 until
                        // t=1100 gives a long press there and a release later with no click.
                        Program.Loger.Info("key0 抬起");

                        // The release time becomes the new reference, in the same field the press
                        // branches write.
                        Device_LastTimeSpan = nowTimeSpan;

                        if (ticks.TotalMilliseconds <= buttonLongDownTime && key0StateType == ButtonStateType.Key_Down)
                        {
                            buttonCommandType = ButtonCommandType.Key0_Click;
                            IsDoAction = true;
                            Program.Loger.Info("key0 click");
                        }
                        // Both release cases return to Key_Up, so the next press is recognised.
                        key0StateType = ButtonStateType.Key_Up;
                    }
                    else if ((ioValue & 0x07) == 0 && key0StateType == ButtonStateType.Key_Down && ticks.TotalMilliseconds > buttonLongDownTime)
                    {
                        // Moving to None stops this branch from firing again while the key stays
                        // held, and it tells the release branch not to add a click.
                        key0StateType = ButtonStateType.None;
                        buttonCommandType = ButtonCommandType.Key0_LClick;
                        IsDoAction = true;
                        Program.Loger.Info("key0 长按");
                    }

                    //*** 处理按键抬起事件 end
                }
                #endregion

                #region Key1 处理

                //判断key1按下事件
                if (((ioValue & 0x07) == 1 && key1StateType == ButtonStateType.Key_Up))
                {
                    // Key1 follows the same rules as key0, keyed on the value 1 in the low three
                    // bits.
                    key1StateType = ButtonStateType.Key_Down;

                    //按键时间
                    Device_LastTimeSpan = new TimeSpan(DateTime.Now.Ticks);

                    Program.Loger.Info("key1 按下");
                }
                else
                {
                    //***处理按键抬起事件 begin
                    TimeSpan nowTimeSpan = new TimeSpan(DateTime.Now.Ticks);
                    TimeSpan ticks = nowTimeSpan.Subtract(Device_LastTimeSpan);

                    //判断key1抬起事件
                    if ((ioValue & 0x07) == 0x07 && (key1StateType == ButtonStateType.Key_Down || key1StateType== ButtonStateType.None))
                    {
                        Program.Loger.Info("key1 抬起");

                        Device_LastTimeSpan = nowTimeSpan;

                        if (ticks.TotalMilliseconds <= buttonLongDownTime && key1StateType == ButtonStateType.Key_Down)
                        {
                            buttonCommandType = ButtonCommandType.Key1_Click;
                            IsDoAction = true;
                            Program.Loger.Info("key1 click");
                        }

                        key1StateType = ButtonStateType.Key_Up;
                    }
                    else if ((ioValue & 0x07) == 0x01 && key1StateType == ButtonStateType.Key_Down && ticks.TotalMilliseconds > buttonLongDownTime)
                    {
                        key1StateType = ButtonStateType.None;
                        buttonCommandType = ButtonCommandType.Key1_LClick;
                        IsDoAction = true;
                        Program.Loger.Info("key1 长按");
                    }
                    
                    //*** 处理按键抬起事件 end
                }
                #endregion

                #region Key2 处理

                //判断key2按下事件
                if (((ioValue & 0x07) == 2 && key2StateType == ButtonStateType.Key_Up))
                {
                    // Key2 follows the same rules on the value 2.
                    key2StateType = ButtonStateType.Key_Down;

                    //按键时间
                    Device_LastTimeSpan = new TimeSpan(DateTime.Now.Ticks);

                    Program.Loger.Info("key2 按下");
                }
                else
                {
                    //***处理按键抬起事件 begin
                    TimeSpan nowTimeSpan = new TimeSpan(DateTime.Now.Ticks);
                    TimeSpan ticks = nowTimeSpan.Subtract(Device_LastTimeSpan);

                    //判断key2抬起事件
                    if ((ioValue & 0x07) == 0x07 && (key2StateType == ButtonStateType.Key_Down || key2StateType == ButtonStateType.None))
                    {
                        Program.Loger.Info("key2 抬起");

                        Device_LastTimeSpan = nowTimeSpan;

                        if (ticks.TotalMilliseconds <= buttonLongDownTime && key2StateType == ButtonStateType.Key_Down)
                        {
                            buttonCommandType = ButtonCommandType.Key2_Click;
                            IsDoAction = true;
                            Program.Loger.Info("key2 click");
                        }

                        key2StateType = ButtonStateType.Key_Up;
                    }
                    else if ((ioValue & 0x07) == 2 && key2StateType == ButtonStateType.Key_Down && ticks.TotalMilliseconds > buttonLongDownTime)
                    {
                        key2StateType = ButtonStateType.None;
                        // No LED change happens at detection. The bit 0x20 flip for this long
                        // press happens in ButtonCommandDo, after the 500 ms check.
                        buttonCommandType = ButtonCommandType.Key2_LClick;
                        
                        IsDoAction = true;
                        Program.Loger.Info("key2 长按");
                    }
                    //*** 处理按键抬起事件 end
                }
                #endregion

                #region Key3 处理

                //判断key3按下事件
                if (((ioValue & 0x07) == 3 && key3StateType == ButtonStateType.Key_Up))
                {
                    // Key3 follows the same rules on the value 3.
                    key3StateType = ButtonStateType.Key_Down;

                    //按键时间
                    Device_LastTimeSpan = new TimeSpan(DateTime.Now.Ticks);

                    Program.Loger.Info("key3 按下");
                }
                else
                {
                    //***处理按键抬起事件 begin
                    TimeSpan nowTimeSpan = new TimeSpan(DateTime.Now.Ticks);
                    TimeSpan ticks = nowTimeSpan.Subtract(Device_LastTimeSpan);

                    //判断key3抬起事件
                    if ((ioValue & 0x07) == 0x07 && (key3StateType == ButtonStateType.Key_Down || key3StateType == ButtonStateType.None))
                    {
                        Program.Loger.Info("key3 抬起");

                        Device_LastTimeSpan = nowTimeSpan;

                        if (ticks.TotalMilliseconds <= buttonLongDownTime && key3StateType == ButtonStateType.Key_Down)
                        {
                            buttonCommandType = ButtonCommandType.Key3_Click;
                            IsDoAction = true;
                            Program.Loger.Info("key3 click");
                        }

                        key3StateType = ButtonStateType.Key_Up;
                    }
                    else if ((ioValue & 0x07) == 3 && key3StateType == ButtonStateType.Key_Down && ticks.TotalMilliseconds > buttonLongDownTime)
                    {
                        key3StateType = ButtonStateType.None;
                        buttonCommandType = ButtonCommandType.Key3_LClick;
                        IsDoAction = true;
                        Program.Loger.Info("key3 长按");
                    }
                    //*** 处理按键抬起事件 end
                }
                #endregion

                #region Key4 处理

                //判断key4按下事件
                if (((ioValue & 0x07) == 4 && key4StateType == ButtonStateType.Key_Up))
                {
                    // Key4 follows the same rules on the value 4.
                    key4StateType = ButtonStateType.Key_Down;

                    //按键时间
                    Device_LastTimeSpan = new TimeSpan(DateTime.Now.Ticks);

                    Program.Loger.Info("key4 按下");
                }
                else
                {
                    //***处理按键抬起事件 begin
                    TimeSpan nowTimeSpan = new TimeSpan(DateTime.Now.Ticks);
                    TimeSpan ticks = nowTimeSpan.Subtract(Device_LastTimeSpan);

                    //判断key4抬起事件
                    if ((ioValue & 0x07) == 0x07 && (key4StateType == ButtonStateType.Key_Down || key4StateType == ButtonStateType.None))
                    {
                        Program.Loger.Info("key4 抬起");

                        Device_LastTimeSpan = nowTimeSpan;

                        if (ticks.TotalMilliseconds <= buttonLongDownTime && key4StateType == ButtonStateType.Key_Down)
                        {
                            buttonCommandType = ButtonCommandType.Key4_Click;
                            IsDoAction = true;
                            Program.Loger.Info("key4 click");
                        }

                        key4StateType = ButtonStateType.Key_Up;
                    }
                    else if ((ioValue & 0x07) == 4 && key4StateType == ButtonStateType.Key_Down && ticks.TotalMilliseconds > buttonLongDownTime)
                    {
                        key4StateType = ButtonStateType.None;
                        buttonCommandType = ButtonCommandType.Key4_LClick;
                        IsDoAction = true;
                        Program.Loger.Info("key4 长按");
                    }
                    //*** 处理按键抬起事件 end
                }
                #endregion


                //执行按键判定事件
                if (buttonCommandType != ButtonCommandType.None)
                {
                    // Each command is handed on once, then cleared, so a later pass does not
                    // hand it on again or move the 500 ms window.
                    ButtonCommandDo(mainWindow);
                    buttonCommandType = ButtonCommandType.None;
                }

                // Gives about ten polls per second, plus the read time. This spacing sets the
                // resolution of the click and long-press timing.
                Thread.Sleep(100);
            }
        }

        //执行按键命令(切换窗体完成对应功能)
        public void ButtonCommandDo(MainForm mainWindow)
        {
            TimeSpan nowTimeSpan = new TimeSpan(DateTime.Now.Ticks);
            // Gap since the previous command, forwarded or not. The timestamp is updated before
            // the check, so dropped commands also restart the window. Commands at t=1000, 1300 and
            // 1700 give gaps of 300 and 400, and both of the later ones are dropped.
            TimeSpan ticks = nowTimeSpan.Subtract(LastBtnClickTimeSpan);
            // Copied into a local so each lambda captures this value and not the static field,
            // which Start sets back to None as soon as this method returns.
            ButtonCommandType command = buttonCommandType;
            LastBtnClickTimeSpan = nowTimeSpan;

            // A rejected command is cleared here and nothing is posted to the form.
            if (ticks.TotalMilliseconds < BtnClickTimeSpan)
            {
                Program.Loger.Info("间隔小于500ms,忽略本次按键！");
                buttonCommandType = ButtonCommandType.None;
                IsDoAction = false;
                return;
            }

            //key0 click
            if (buttonCommandType == ButtonCommandType.Key0_Click)
            {
                // BeginInvoke returns at once. The lambda hands on the command as it was when it
                // was posted.
                mainWindow.BeginInvoke(new Action(() =>
                {
                    mainWindow.DoButtonEvent(command);
                }));
                return;
            }

            //key1 click
            if (buttonCommandType == ButtonCommandType.Key1_Click)
            {
                // Each command branch posts through BeginInvoke and returns at once; the form
                // handles the command later on its own thread.
                mainWindow.BeginInvoke(new Action(() =>
                {
                    mainWindow.DoButtonEvent(command);
                }));
                return;
            }

            //key2 click
            if (buttonCommandType == ButtonCommandType.Key2_Click)
            {
                mainWindow.BeginInvoke(new Action(() =>
                {
                    mainWindow.DoButtonEvent(command);
                }));
                return;
            }

            //key0 long click
            if (buttonCommandType == ButtonCommandType.Key0_LClick)
            {
                mainWindow.BeginInvoke(new Action(() =>
                {
                    mainWindow.DoButtonEvent(command);
                }));
                return;
            }

            //key1 long click
            if (buttonCommandType == ButtonCommandType.Key1_LClick)
            {
                mainWindow.BeginInvoke(new Action(() =>
                {
                    mainWindow.DoButtonEvent(command);
                }));
                return;
            }

            //key2 long click
            if (buttonCommandType == ButtonCommandType.Key2_LClick)
            {
                //led灯切换
                int ledValue = CaptureSDK.ReadDsp(IOStateAddress3, dspTimeOut);
                // Reads the register, flips bit 0x20 and writes it back, so the other bits are
                // kept. This runs on the polling thread before the post.
                CaptureSDK.WriteDsp(IOStateAddress3, ledValue ^ (0x20), dspTimeOut);

                IsDoAction = false;
                mainWindow.BeginInvoke(new Action(() =>
                {
                    mainWindow.DoButtonEvent(command);
                }));
                return;
            }

            // Commands with no branch above reach this point and are cleared with nothing posted
            // to the form. Here that covers Key3_Click, Key3_LClick, Key4_Click and Key4_LClick.
            buttonCommandType = ButtonCommandType.None;
            IsDoAction = false;
        }

    }
}
