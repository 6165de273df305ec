/*
 * Polls a device's buttons about every 100 ms, turns each key's raw level into click and
 * long-press commands through a small per-key state machine, and passes those commands to the main
 * form. Start reads two DSP registers per pass, updates five key states from one bit each, and
 * keeps at most one pending command; when several keys fire in the same pass, the key checked last
 * wins. ButtonCommandDo then drops any command that arrives under 500 ms after its previous call,
 * toggles an LED bit for the key2 long press, and forwards the key0, key1 and key2 commands. All
 * of these run on the polling thread except the key2 long press, which is queued to the UI thread.
 */
using ObroVel;

namespace ObroVel.VituralKey
{
    using System;
    using System.Threading;

    //虚拟按键（现单击操作）
    public class UC_Key5_ButtonAction
    {
        /// <summary>
        /// Read every pass. Bits 0x08, 0x04, 0x02 and 0x01 are keys 0 to 3, and a cleared bit means
        /// the key is down.
        /// </summary>
        protected static int IOStateAddress1 = 0x1048; //0001 0000 0100 1000
        /// <summary>
        /// Read every pass. Only bit 0x20 is used, as key4, which is also low while pressed.
        /// </summary>
        protected static int IOStateAddress2 = 0x1005; //0001 0000 0101
        /// <summary>
        /// This register is read and written back by the key2 long press. Start sets it to 0x1006
        /// again, so any outside change made before Start is overwritten.
        /// </summary>
        public static int IOStateAddress3 = 0x1006; //0001 0000 0110
        public static int IOStateAddress4 = 0x1007; //0001 0000 0111
        //2，20点亮，21熄灭

        public static int LedOffValue = 20; //led关
        public static int LedOnValue = 21; //led开灯

        /// <summary>
        /// Least gap in milliseconds between two calls of ButtonCommandDo; a command arriving
        /// sooner is dropped.
        /// </summary>
        protected static int BtnClickTimeSpan = 500;

        /// <summary>
        /// Hold time in milliseconds: a release at or under it counts as a click, and a hold beyond
        /// it counts as a long press. With 100 ms passes, a long press is seen on the first pass
        /// after 1000 ms.
        /// </summary>
        protected static int buttonLongDownTime = 1000; //长按时间
        /// <summary>
        /// Timeout for the DSP read and write done for the key2 long press; the poll loop passes
        /// 300 instead.
        /// </summary>
        protected static int dspTimeOut = 200;

        protected static bool IsDoAction = false; //是否存在按键操作

        /// <summary>
        /// The one command pending between the state machines and ButtonCommandDo. It holds a
        /// single value, so if two keys fire in one pass, the later block (key4 last) overwrites
        /// the earlier one.
        /// </summary>
        protected static ButtonCommandType buttonCommandType = ButtonCommandType.None; //按键类型

        //改为状态机进行处理
        protected enum ButtonStateType { Key_Down, Key_Up, None };

        /// <summary>
        /// Key_Up waits for a press and Key_Down is timing a hold. None is used only by key0 and
        /// key1, and means a long press has fired, so the release must not also give a click.
        /// </summary>
        protected static ButtonStateType key0StateType = ButtonStateType.Key_Up;
        protected static ButtonStateType key1StateType = ButtonStateType.Key_Up;
        protected static ButtonStateType key2StateType = ButtonStateType.Key_Up;
        protected static ButtonStateType key3StateType = ButtonStateType.Key_Up;
        protected static ButtonStateType key4StateType = ButtonStateType.Key_Up;

        /// <summary>
        /// Time of the last ButtonCommandDo call, whether it was ignored or not. Start seeds it, so
        /// a command within 500 ms of starting is dropped.
        /// </summary>
        protected static TimeSpan LastBtnClickTimeSpan; //UI界面按键触发，两次按键时间 500ms,防止ui界面按键过快而出错
        /// <summary>
        /// Shared by all five keys: a press or release of any key resets it, so each key's hold
        /// time is measured from the latest such event on any key.
        /// </summary>
        protected static TimeSpan Device_LastTimeSpan; //设备按键会重复按


        #region 监控设备中，按键操作
        /// <summary>
        /// Never returns: it polls forever, so the calling thread is given over to this loop. Each
        /// pass does two reads with a 300 ms timeout, the five key updates, at most one command
        /// hand-off and a 100 ms sleep.
        /// </summary>
        public void Start(MainForm mainWindow)
        {
            buttonCommandType = ButtonCommandType.None;
            IOStateAddress3 = 0x1006;//LED灯
            #region 监控按键循环

            LastBtnClickTimeSpan = new System.TimeSpan(System.DateTime.Now.Ticks);
            while (true)
            {
                int key5_Readvalue = 0;
                int led_readvalue = 0;
                // Both reads come before any key logic, so all five keys are judged from the same
                // sample.
                key5_Readvalue = CaptureSDK.ReadDsp(IOStateAddress1, 300);
                led_readvalue = CaptureSDK.ReadDsp(IOStateAddress2, 300);

                #region 重构状态机
                #region key0按键

                // The press edge is only taken from Key_Up, so a key held across passes does not
                // restart its timer.
                if (((key5_Readvalue & 0x08) == 0) && key0StateType == ButtonStateType.Key_Up)
                {
                    key0StateType = ButtonStateType.Key_Down;
                    Device_LastTimeSpan = new System.TimeSpan(System.DateTime.Now.Ticks);
                    Program.Loger.Info("key0 按下");
                }
                else
                {
                    TimeSpan now1 = new System.TimeSpan(System.DateTime.Now.Ticks);
                    TimeSpan btnClickTimeSpan0 = now1.Subtract(Device_LastTimeSpan);
                    // Release also accepts None, so a key returns to Key_Up after a long press.
                    // Example: pressed at 0 ms, with the release seen at 600 ms, gives 600 ≤ 1000
                    // and Key0_Click. A release seen at 1500 ms after a long press finds state
                    // None, so no click is made.
                    if ((key5_Readvalue & 0x08) == 0x08 && (key0StateType == ButtonStateType.Key_Down ||
                        key0StateType == ButtonStateType.None))
                    {
                        Program.Loger.Info("key0 抬起");
                        //键抬起
                        Device_LastTimeSpan = now1;
                        if (btnClickTimeSpan0.TotalMilliseconds <= buttonLongDownTime && key0StateType == ButtonStateType.Key_Down)
                        {
                            buttonCommandType = ButtonCommandType.Key0_Click;
                            IsDoAction = true;
                            Program.Loger.Info("key0 click");
                        }
                        key0StateType = ButtonStateType.Key_Up;
                    }
                    else
                    {
                        //判断长按
                        if ((key5_Readvalue & 0x08) == 0 && key0StateType == ButtonStateType.Key_Down &&
                            btnClickTimeSpan0.TotalMilliseconds > buttonLongDownTime)
                        {
                            // Fires once per hold, because moving to None keeps both this branch
                            // and the click branch from matching again until the key is released.
                            Program.Loger.Info("key0 长按");
                            key0StateType = ButtonStateType.None; //key_0不再进行判断，避免短按触发单击
                            buttonCommandType = ButtonCommandType.Key0_LClick;
                            IsDoAction = true;
                        }
                    }
                }
                #endregion

                #region key1按键

                // Same machine as key0 on bit 0x04, including the None state after a long press.
                if (((key5_Readvalue & 0x04) == 0) && key1StateType == ButtonStateType.Key_Up)
                {
                    key1StateType = ButtonStateType.Key_Down;
                    Device_LastTimeSpan = new System.TimeSpan(System.DateTime.Now.Ticks);
                    Program.Loger.Info("key1 按下");
                }
                else
                {
                    TimeSpan now2 = new System.TimeSpan(System.DateTime.Now.Ticks);
                    TimeSpan btnClickTimeSpan1 = now2.Subtract(Device_LastTimeSpan);
                    if ((key5_Readvalue & 0x04) == 0x04 && (key1StateType == ButtonStateType.Key_Down ||
                        key1StateType == ButtonStateType.None))
                    {
                        //键抬起
                        Program.Loger.Info("key1 抬起");
                        Device_LastTimeSpan = now2;
                        if (btnClickTimeSpan1.TotalMilliseconds <= buttonLongDownTime && key1StateType == ButtonStateType.Key_Down)
                        {
                            buttonCommandType = ButtonCommandType.Key1_Click;
                            IsDoAction = true;
                            Program.Loger.Info("key1 click");
                        }
                        key1StateType = ButtonStateType.Key_Up;
                    }
                    else
                    {
                        //判断长按
                        if ((key5_Readvalue & 0x04) == 0 && key1StateType == ButtonStateType.Key_Down
                            && btnClickTimeSpan1.TotalMilliseconds > buttonLongDownTime)
                        {
                            Program.Loger.Info("key1 长按");
                            key1StateType = ButtonStateType.None; //key_1不再进行判断，避免短按触发单击
                            buttonCommandType = ButtonCommandType.Key1_LClick;
                            IsDoAction = true;
                        }
                    }
                }
                #endregion

                #region key2按键
                // Keys 2, 3 and 4 differ from key0 and key1: their long press leaves the state at
                // Key_Down, and their release test needs Key_Down only.
                if (((key5_Readvalue & 0x02) == 0) && key2StateType == ButtonStateType.Key_Up)
                {
                    key2StateType = ButtonStateType.Key_Down;
                    Device_LastTimeSpan = new System.TimeSpan(System.DateTime.Now.Ticks);
                    Program.Loger.Info("key2 按下");
                }
                else
                {
                    TimeSpan now3 = new System.TimeSpan(System.DateTime.Now.Ticks);
                    TimeSpan btnClickTimeSpan2 = now3.Subtract(Device_LastTimeSpan);
                    if ((key5_Readvalue & 0x02) == 0x02 && key2StateType == ButtonStateType.Key_Down)
                    {
                        //键抬起
                        Program.Loger.Info("key2 抬起");
                        key2StateType = ButtonStateType.Key_Up;
                        Device_LastTimeSpan = now3;
                        // After a long press the hold already exceeds 1000 ms, so this release
                        // gives no click and only returns the key to Key_Up.
                        if (btnClickTimeSpan2.TotalMilliseconds <= buttonLongDownTime)
                        {
                            buttonCommandType = ButtonCommandType.Key2_Click;
                            IsDoAction = true;
                            Program.Loger.Info("key2 click");
                        }
                    }
                    else
                    {
                        //判断长按(一直按住，从未抬起的)
                        if ((key5_Readvalue & 0x02) == 0 && key2StateType == ButtonStateType.Key_Down
                            && btnClickTimeSpan2.TotalMilliseconds > buttonLongDownTime)
                        {
                            // The state stays Key_Down and the shared timestamp is not reset here,
                            // so this fires again on every pass while the key is held and no other
                            // key event resets the timestamp. ButtonCommandDo's 500 ms gap drops
                            // repeats that come closer together.
                            Program.Loger.Info("key2 长按");
                            key2StateType = ButtonStateType.Key_Down;
                            buttonCommandType = ButtonCommandType.Key2_LClick;
                            IsDoAction = true;
                        }
                    }
                }
                #endregion

                #region key3按键
                // Same as key2, on bit 0x01 of the first register.
                if (((key5_Readvalue & 0x01) == 0) && key3StateType == ButtonStateType.Key_Up)
                {
                    key3StateType = ButtonStateType.Key_Down;
                    Device_LastTimeSpan = new System.TimeSpan(System.DateTime.Now.Ticks);
                    Program.Loger.Info("key3 按下");
                }
                else
                {
                    TimeSpan now3 = new System.TimeSpan(System.DateTime.Now.Ticks);
                    TimeSpan btnClickTimeSpan3 = now3.Subtract(Device_LastTimeSpan);
                    if ((key5_Readvalue & 0x01) == 0x01 && key3StateType == ButtonStateType.Key_Down)
                    {
                        //键抬起
                        Program.Loger.Info("key3 抬起");
                        key3StateType = ButtonStateType.Key_Up;
                        Device_LastTimeSpan = now3;
                        if (btnClickTimeSpan3.TotalMilliseconds <= buttonLongDownTime)
                        {
                            buttonCommandType = ButtonCommandType.Key3_Click;
                            IsDoAction = true;
                            Program.Loger.Info("key3 click");
                        }
                    }
                    else
                    {
                        //判断长按(一直按住，从未抬起的)
                        if ((key5_Readvalue & 0x01) == 0 && key3StateType == ButtonStateType.Key_Down
                            && btnClickTimeSpan3.TotalMilliseconds > buttonLongDownTime)
                        {
                            Program.Loger.Info("key3 长按");
                            key3StateType = ButtonStateType.Key_Down;
                            buttonCommandType = ButtonCommandType.Key3_LClick;
                            IsDoAction = true;
                        }
                    }
                }

                #endregion

                #region key4按键

                // Key4 comes from bit 0x20 of the second register and follows the same rules as
                // key2. Because it is checked last, its command wins over any other set in the
                // same pass.
                if (((led_readvalue & 0x20) == 0) && key4StateType == ButtonStateType.Key_Up)
                {
                    key4StateType = ButtonStateType.Key_Down;
                    Device_LastTimeSpan = new System.TimeSpan(System.DateTime.Now.Ticks);
                    Program.Loger.Info("key4 按下");
                }
                else
                {
                    TimeSpan now4 = new System.TimeSpan(System.DateTime.Now.Ticks);
                    TimeSpan btnClickTimeSpan4 = now4.Subtract(Device_LastTimeSpan);
                    if ((led_readvalue & 0x20) == 0x20 && key4StateType == ButtonStateType.Key_Down)
                    {
                        //键抬起
                        Program.Loger.Info("key4 抬起");
                        key4StateType = ButtonStateType.Key_Up;
                        Device_LastTimeSpan = now4;
                        if (btnClickTimeSpan4.TotalMilliseconds <= buttonLongDownTime)
                        {
                            buttonCommandType = ButtonCommandType.Key4_Click;
                            IsDoAction = true;
                            Program.Loger.Info("key4 click");
                        }
                    }
                    else
                    {
                        //判断长按(一直按住，从未抬起的)
                        if ((led_readvalue & 0x20) == 0 && key4StateType == ButtonStateType.Key_Down
                            && btnClickTimeSpan4.TotalMilliseconds > buttonLongDownTime)
                        {
                            Program.Loger.Info("key4 长按");
                            key4StateType = ButtonStateType.Key_Down;
                            buttonCommandType = ButtonCommandType.Key4_LClick;
                            IsDoAction = true;
                        }
                    }
                }
                #endregion
                #endregion

                #region 对按键命令进行处理

                if (buttonCommandType != ButtonCommandType.None)
                {
                    // Handed on once, then cleared, so a slow next pass does not run it again.
                    ButtonCommandDo(mainWindow);
                    buttonCommandType = ButtonCommandType.None;
                }
                #endregion
                // The sleep sets the sampling rate. It decides how soon after 1000 ms a long press
                // is seen, and a press and release that both fall between two samples is not seen
                // at all.
                Thread.Sleep(100);

            }
            #endregion

        }

        /// <summary>
        /// 按键处理过程，加入500ms间隔判断
        /// </summary>
        public void ButtonCommandDo(MainForm mainWindow)
        {
            // Gap since the previous call, from tick counts in 100 ns units. The timestamp is
            // updated before the check, so even an ignored call pushes the next allowed time out.
            // Example: with calls at 0, 300 and 700 ms, both later calls are dropped, because
            // their gaps are 300 and 400 ms.
            TimeSpan now = new TimeSpan(System.DateTime.Now.Ticks);
            TimeSpan BtnClickTimeSpan = now.Subtract(LastBtnClickTimeSpan);
            // This copy is what gets passed to DoButtonEvent, while the branches below test the
            // field, which holds the same value at this point.
            ButtonCommandType command = buttonCommandType;
            LastBtnClickTimeSpan = now; //更新
            if (BtnClickTimeSpan.TotalMilliseconds < UC_Key5_ButtonAction.BtnClickTimeSpan)
            {
                //单击命令在500ms之内，防止用户迷惑
                Program.Loger.Info("间隔小于500ms,忽略本次按键！");
                buttonCommandType = ButtonCommandType.None;
                IsDoAction = false;
                return;
            }

            #region Key_触发操作
            // Key0 and key1 clicks and long presses, and the key2 click, call DoButtonEvent
            // directly, so the handler runs on the polling thread and the loop waits for it.
            if (buttonCommandType == ButtonCommandType.Key0_Click)
            {
                mainWindow.DoButtonEvent(command);
            }
            else if (buttonCommandType == ButtonCommandType.Key1_Click)
            {
                mainWindow.DoButtonEvent(command);
            }
            else if (buttonCommandType == ButtonCommandType.Key2_Click)
            {
                mainWindow.DoButtonEvent(command);
            }
            else if (buttonCommandType == ButtonCommandType.Key0_LClick)
            {
                mainWindow.DoButtonEvent(command);
            }
            else if (buttonCommandType == ButtonCommandType.Key1_LClick)
            {
                mainWindow.DoButtonEvent(command);
            }
            else if (buttonCommandType == ButtonCommandType.Key2_LClick)
            {
                //led开关切换操作放到这边处理。
                int led_readvalue = CaptureSDK.ReadDsp(IOStateAddress3, dspTimeOut);
                // XOR flips only bit 0x08 and keeps the other bits, so each key2 long press
                // toggles it. The read must come first to get the current bits.
                CaptureSDK.WriteDsp(IOStateAddress3, led_readvalue ^ 0x08, dspTimeOut);//清除led标志位（点触发）重新开灯
                IsDoAction = false;
                // BeginInvoke queues the handler on the form's UI thread and returns at once, so
                // the poll loop is not held up by the UI. The lambda hands on the command as it
                // was when it was queued.
                mainWindow.BeginInvoke((Action)(() =>
                {
                    mainWindow.DoButtonEvent(command);
                }));



            }
            else
            {
                // Every other command, including all key3 and key4 ones, reaches here and is
                // dropped without action.
                buttonCommandType = ButtonCommandType.None;
                IsDoAction = false;
            }
            #endregion
        }
        #endregion

    }
}
