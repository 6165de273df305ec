/*
 * Polls a DSP register for three active-low buttons in a loop that never returns, turns each press
 * and release into a click or long-press command, and posts that command to the main form's UI
 * thread. Start polls about every 100 ms and keeps per-key state in static fields. Whenever a pass
 * finds a command, Start calls ButtonCommandDo. That method drops commands arriving within 500 ms
 * of the previous one and hands the rest to MainForm.DoButtonEvent through BeginInvoke. All state
 * is static, so every instance shares one set of key states, timestamps and pending command.
 */
using System;
using System.Threading;

namespace ObroVel.VituralKey
{
    public class IOCA_Key3_ButtonAction
    {
        protected static int IOStateAddress1 = 0x1048;      //IO状态寄存器1地址
        /// <summary>
        /// Register read on each pass of Start. Its low three bits are the buttons, 0x04 for key0,
        /// 0x02 for key1 and 0x01 for key2, and a bit reads 0 while its button is held.
        /// </summary>
        protected static int IOStateAddress2 = 0x1005;      //IO状态寄存器2地址
        /// <summary>
        /// Register whose bits the key2 long press flips: bit 0x08 in Start and bit 0x20 in
        /// ButtonCommandDo. It is public and static, and Start writes 0x1000 back into it before
        /// polling.
        /// </summary>
        public static int IOStateAddress3 = 0x1000;     //IO状态寄存器3地址
        public static int IOStateAddress4 = 0x1007;    //IO状态寄存器4地址
        public static int LedOffValue = 0x14;
        public static int LedOnValue = 0x15;

        /// <summary>
        /// Time of the last command passed to ButtonCommandDo, whether it was forwarded or dropped;
        /// the next command is measured against it.
        /// </summary>
        protected static TimeSpan LastBtnClickTimeSpan;        //上一次按键时间
        /// <summary>
        /// Press time used to tell clicks from long presses. One field serves every key, so a press
        /// or release of any key restarts the measurement for all of them.
        /// </summary>
        protected static TimeSpan Device_LastTimeSpan;          //上一次IO读取时间戳
        /// <summary>
        /// Minimum gap in milliseconds between two commands; ButtonCommandDo drops a command that
        /// arrives sooner.
        /// </summary>
        protected static int BtnClickTimeSpan = 500;        //按键按下时间判定时间(防止连击)
        /// <summary>
        /// A hold longer than this many milliseconds is a long press, and a release at or under it
        /// is a click. With 100 ms polling, the long press is reported on the first pass past the
        /// limit, roughly 1000 to 1100 ms after the press.
        /// </summary>
        protected static int buttonLongDownTime = 1000;         //按键长按时间判定时间
        /// <summary>
        /// Timeout passed to every CaptureSDK register read and write in this class.
        /// </summary>
        protected static int dspTimeOut = 200;          //DSP命令超时时间

        protected static bool IsDoAction = false;       //当前任务是否执行中

        /// <summary>
        /// Command found on the current pass. Start resets it to None after handing it to
        /// ButtonCommandDo, so it holds at most one pending command, and a later key on the same
        /// pass overwrites an earlier one.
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
            // Each call to Start writes the address back, so a value that other code stored in
            // this public field is replaced.
            IOStateAddress3 = 0x1000;
            buttonCommandType = ButtonCommandType.None;
            // Seeds the gap timer with the start time, so ButtonCommandDo drops a command that
            // comes within 500 ms of Start.
            LastBtnClickTimeSpan = new TimeSpan(DateTime.Now.Ticks);
            // The loop has no exit, so Start must run on its own thread. On the UI thread it would
            // block the BeginInvoke calls it posts.
            while (1 == 1)
            {
                    //读取按键IO数值
                    int ioValue = CaptureSDK.ReadDsp(IOStateAddress2, dspTimeOut);

                    //多个按键同时按下时忽略
                    if (((ioValue & 0x04) == 0 && (ioValue & 0x02) == 0) || ((ioValue & 0x04) == 0 && (ioValue & 0x01) == 0) || ((ioValue & 0x02) == 0 && (ioValue & 0x01) == 0))
                    {
                        // When any two of the three bits are 0, the whole pass is skipped before
                        // any key state changes. For example, ioValue 0x01 has 0x04 and 0x02 both
                        // clear, so it is ignored, and the keys keep their Down or None states
                        // until a single key is seen again.
                        Thread.Sleep(100);
                        continue;
                    }

                    #region Key0 处理

                    //判断key0按下事件
                    if (((ioValue & 0x04) == 0 && key0StateType == ButtonStateType.Key_Up))
                    {
                        // A press is counted only from Key_Up, so holding the key does not
                        // re-enter this branch on later passes.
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
                        if ((ioValue & 0x04) == 0x04 && (key0StateType == ButtonStateType.Key_Down || key0StateType == ButtonStateType.None))
                        {
                            // A release needs the bit back at 1 and the key in Down or None.
                            // Example: pressed at t=0 and released at t=600 gives 600 ms, not over
                            // 1000, so it is a click. Released at t=1500, after the long press set
                            // None, it gives no click.
                            Program.Loger.Info("key0 抬起");

                            // The release time becomes the new reference, in the same field the
                            // press branches write.
                            Device_LastTimeSpan = nowTimeSpan;

                            if (ticks.TotalMilliseconds <= buttonLongDownTime && key0StateType == ButtonStateType.Key_Down)
                            {
                                buttonCommandType = ButtonCommandType.Key0_Click;
                                IsDoAction = true;
                                Program.Loger.Info("key0 click");
                            }
                            // Both release cases return to Key_Up, so the next press is
                            // recognised.
                            key0StateType = ButtonStateType.Key_Up;
                        }
                        else if ((ioValue & 0x04) == 0 && key0StateType == ButtonStateType.Key_Down && ticks.TotalMilliseconds > buttonLongDownTime)
                        {
                            // Moving to None stops this branch from firing again while the key
                            // stays held, and it tells the release branch not to add a click.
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
                    if (((ioValue & 0x02) == 0 && key1StateType == ButtonStateType.Key_Up))
                    {
                        // Key1 follows the same press, release and long-press rules as key0, on
                        // bit 0x02.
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
                        if ((ioValue & 0x02) == 0x02 && (key1StateType == ButtonStateType.Key_Down || key1StateType== ButtonStateType.None))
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
                        else if ((ioValue & 0x02) == 0 && key1StateType == ButtonStateType.Key_Down && ticks.TotalMilliseconds > buttonLongDownTime)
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
                if (((ioValue & 0x01) == 0 && key2StateType == ButtonStateType.Key_Up))
                {
                    // Key2 follows the same rules on bit 0x01, and its long press also flips an
                    // LED bit straight away, below.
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
                    if ((ioValue & 0x01) == 0x01 && (key2StateType == ButtonStateType.Key_Down || key2StateType == ButtonStateType.None))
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
                    else if ((ioValue & 0x01) == 0 && key2StateType == ButtonStateType.Key_Down && ticks.TotalMilliseconds > buttonLongDownTime)
                    {
                        key2StateType = ButtonStateType.None;
                        buttonCommandType = ButtonCommandType.Key2_LClick;

                    // Reads the register, flips bit 0x08 and writes it back, so the register's
                    // other bits are kept. This runs at detection, before the 500 ms check in
                    // ButtonCommandDo, so it happens even if that command is later dropped.
                    int ledValue = CaptureSDK.ReadDsp(IOStateAddress3, dspTimeOut);
                    CaptureSDK.WriteDsp(IOStateAddress3, ledValue ^ (0x08), dspTimeOut);

                    IsDoAction = true;
                        Program.Loger.Info("key2 长按");
                    }

                    //*** 处理按键抬起事件 end
                }
                #endregion

                //执行按键判定事件
                if (buttonCommandType != ButtonCommandType.None)
                {
                    // Each command is handed on once, then cleared, so a later pass does not
                    // hand it on again or move the 500 ms gap window.
                    ButtonCommandDo(mainWindow);
                    buttonCommandType = ButtonCommandType.None;
                }

                // Gives about ten polls per second, plus the time the register read takes. This
                // spacing sets the resolution of the click and long-press timing.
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
            // Copied into a local so each lambda below captures this value and not the static
            // field, which Start sets back to None as soon as this method returns.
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
                // The lambda hands on the command as it was when it was posted, whatever the
                // polling thread has stored since.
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
                // Flips bit 0x20 of the register and keeps its other bits, on the polling thread
                // before the post. Together with the 0x08 flip in Start, one long press changes
                // two bits.
                CaptureSDK.WriteDsp(IOStateAddress3, ledValue ^ (0x20), dspTimeOut);

                buttonCommandType = ButtonCommandType.Key2_LClick;
                IsDoAction = false;
                mainWindow.BeginInvoke(new Action(() =>
                {
                    mainWindow.DoButtonEvent(command);
                }));
                return;
            }

            // Only a command with no branch above reaches this point; it is cleared and nothing is
            // posted.
            buttonCommandType = ButtonCommandType.None;
            IsDoAction = false;
        }

    }
}
