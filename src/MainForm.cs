using Vlc.DotNet.Forms;
using System.IO;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using AForge.Video;
using ObroVel.AppForm.UserControls;
using ObroVel.WinFormCtl;
using System.Drawing;
using AForge.Video.DirectShow;
using AForge.Video.FFMPEG;
using System.Data;
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using ObroVel.VituralKey;
using Sunny.UI;

using ObroVel.Net;
using ObroVel.AppForm;
using ObroVel.Properties;
using ObroVel.UserControls;
using ObroVel.Util;
namespace ObroVel
{
    public class MainForm : Form
    {
        public int key_state;
        #region property
        public static string ExportPdfPath { get; set; }
        public static string VideoRootPath { get; set; }
        public static string RootPath { get; set; }
        public static string PicRootPath { get; set; }
        /// <summary>
        /// Empty means no export copy is written.
        /// </summary>
        public static string ExportImgPath { get; set; } = string.Empty;
        /// <summary>
        /// 交换数据文件夹
        /// </summary>
        static string SwapInfoPath { get; set; } = "info";
        static string EducationPath { get; set; }
      /// <summary>
      /// Follows the picture panel's contents through its ControlAdded and ControlRemoved handlers;
      /// FilePictureWatcher_Changed looks pictures up here.
      /// </summary>
      List<MyPicture> m_pictures = new List<MyPicture>();
        List<Label> _AILabelList = new List<Label>();
        Font drawFont = new Font("Arial", 4.5f, FontStyle.Bold, GraphicsUnit.Millimeter);
        bool isRecording;
        enum MainUserModel
        {
            None, Photo, Video, PhotoEdit, PhotoCompare, Delete, DeviceList
        }
        /// <summary>
        /// True once the current recording has opened its file.
        /// </summary>
        bool createNewFile;
        /// <summary>
        /// Device type reported by the SDK; -1 until InitSDK runs.
        /// </summary>
        int m_DeviceType = -1;
        string DeviceId { get; set; } = "";
        long PictureId { get; set; } = -1;
        /// <summary>
        /// 写视频文本
        /// </summary>
        VideoFileWriter videoFileWriter;

        AutoResetEvent PlayFinishedEvent = new AutoResetEvent(false);
        int frameRate = 25;
        string TimeStr;
        /// <summary>
        /// Pushed files not yet fetched by a device, each as "/devid/Temp/name".
        /// </summary>
        public List<string> WaitPushFiles = new List<string>();
        /// <summary>
        /// Captured four-grid shots in quadrant order, guarded by their own lock because the frame
        /// handler reads them.
        /// </summary>
        List<Bitmap> Grid4Bitmaps = new List<Bitmap>();
        #endregion
        #region native method
        const int WM_NCLBUTTONDOWN = 0xA1;
        const int HTCAPTION = 2;

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        [DllImport("gdi32.dll", SetLastError = true)]
        public static extern IntPtr CreateCompatibleDC(IntPtr hdc);


        [DllImport("gdi32")]

        public static extern int StretchBlt(IntPtr hdc, int x, int y, int nWidth, int nHeight, IntPtr hSrcDC, int xSrc, int ySrc, int nSrcWidth, int nSrcHeight, int dwRop);

        [DllImport("gdi32.dll")]
        static extern int BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

        [DllImport("gdi32.dll")]
        static extern int SetStretchBltMode(IntPtr hdc, int nStretchMode);

        [DllImport("gdi32.dll", SetLastError = true)]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr obj);

        [DllImport("gdi32.dll", SetLastError = true)]
        public static extern void DeleteObject(IntPtr obj);

        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        static extern int SendMessage(int hwnd, int wMsg, int wParam, int lParam);

        [DllImport("user32.dll")]
        static extern int ReleaseCapture();
        [DllImport("user32", EntryPoint = "keybd_event")]
        static extern void keybd_event_user32(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        /// <summary>
        /// user32's keybd_event; where user32 is missing (Mono), a stand-in presses Enter (13) or
        /// Esc (27) in the open dialog, and lets a key-up (flag 2) pass.
        /// </summary>
        public static void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo)
        {
            try
            {
                keybd_event_user32(bVk, bScan, dwFlags, dwExtraInfo);
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                var dialog = (dwFlags & 2) == 0 ? Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal) : null;
                dialog?.BeginInvoke((Action)(() => dialog.DialogResult = bVk == (byte)Keys.Enter ? DialogResult.OK : DialogResult.Cancel));
            }
        }

        public enum TernaryRasterOperations : uint
        {
            /// <summary>dest = source</summary>
            SRCCOPY = 0x00CC0020,
            /// <summary>dest = source OR dest</summary>
            SRCPAINT = 0x00EE0086,
            /// <summary>dest = source AND dest</summary>
            SRCAND = 0x008800C6,
            /// <summary>dest = source XOR dest</summary>
            SRCINVERT = 0x00660046,
            /// <summary>dest = source AND (NOT dest)</summary>
            SRCERASE = 0x00440328,
            /// <summary>dest = (NOT source)</summary>
            NOTSRCCOPY = 0x00330008,
            /// <summary>dest = (NOT src) AND (NOT dest)</summary>
            NOTSRCERASE = 0x001100A6,
            /// <summary>dest = (source AND pattern)</summary>
            MERGECOPY = 0x00C000CA,
            /// <summary>dest = (NOT source) OR dest</summary>
            MERGEPAINT = 0x00BB0226,
            /// <summary>dest = pattern</summary>
            PATCOPY = 0x00F00021,
            /// <summary>dest = DPSnoo</summary>
            PATPAINT = 0x00FB0A09,
            /// <summary>dest = pattern XOR dest</summary>
            PATINVERT = 0x005A0049,
            /// <summary>dest = (NOT dest)</summary>
            DSTINVERT = 0x00550009,
            /// <summary>dest = BLACK</summary>
            BLACKNESS = 0x00000042,
            /// <summary>dest = WHITE</summary>
            WHITENESS = 0x00FF0062,
            /// <summary>
            /// Capture window as seen on screen.  This includes layered windows 
            /// such as WPF windows with AllowsTransparency="true"
            /// </summary>
            CAPTUREBLT = 0x40000000
        }
        #endregion
        #region filepicturewatch
        public class FileStatus
        {
            private static readonly IntPtr HFILE_ERROR = new IntPtr(-1);
            private const int OF_READWRITE = 2;
            private const int OF_SHARE_DENY_NONE = 0x40;

            [DllImport("kernel32.dll")]
            private static extern IntPtr _lopen(string lpPathName, int iReadWrite);

            [DllImport("kernel32.dll")]
            private static extern bool CloseHandle(IntPtr hObject);

            /// <summary>
            /// Returns -1 for a missing file, 1 when it cannot be opened read-write, 0 when it can;
            /// the handle is closed at once.
            /// </summary>
            public static int FileIsOpen(string fileFullName)
            {
                if (!File.Exists(fileFullName)) return -1;

                IntPtr v = _lopen(fileFullName, OF_READWRITE | OF_SHARE_DENY_NONE);
                if (v == HFILE_ERROR)
                    return 1;
                CloseHandle(v);
                return 0;
            }
        }

        #endregion
        private class PushDesktop
        {
            [DllImport("user32.dll")]
            public static extern IntPtr GetDC(IntPtr ptr);

            [DllImport("user32.dll")]
            public static extern IntPtr GetDesktopWindow();

            [DllImport("user32.dll")]
            public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

            [DllImport("gdi32.dll")]
            public static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest,
                int nWidth, int nHeight, IntPtr hdcSrc,
                int nXSrc, int nYSrc, int dwRop);

            private static Image GetDestopImage()
            {
                Rectangle rect = Screen.PrimaryScreen.Bounds;
                Bitmap bmp = new Bitmap(rect.Width, rect.Height);
                Graphics g = Graphics.FromImage(bmp);
                IntPtr hdcScreen = g.GetHdc();
                // The desktop window's device context is copied into a bitmap the size of the
                // primary screen.
                IntPtr hdcWindow = GetDC(GetDesktopWindow());
                BitBlt(hdcScreen, 0, 0, rect.Width, rect.Height, hdcWindow, 0, 0, (int)TernaryRasterOperations.SRCCOPY);
                g.ReleaseHdc(hdcScreen);
                ReleaseDC(GetDesktopWindow(), hdcWindow);
                g.Dispose();
                return bmp;
            }
            public static Image GetScreenImg()
            {
                Image image = GetDestopImage();
                // The whole primary screen is scaled to 1536 x 864 when PushType is 0, else to
                // 1280 x 1024; a 1920 x 1080 screen is scaled by 0.8 both ways for the first.
                Bitmap bmp = AppConfig.PushType == 0 ? new Bitmap(1536, 864) : new Bitmap(1280, 1024);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    Rectangle rect = Screen.PrimaryScreen.Bounds;
                    g.DrawImage(image, new RectangleF(0, 0, bmp.Width, bmp.Height), new RectangleF(0, 0, rect.Width, rect.Height), GraphicsUnit.Pixel);
                }
                image.Dispose();
                return bmp;
            }
        }
        #region function
        public MainForm()
        {
            InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.None;
            this.WindowState = FormWindowState.Normal;
            this.StartPosition = FormStartPosition.CenterScreen;
            // The form fills the primary screen's working area from its top-left corner.
            SetBounds(0, 0, Screen.PrimaryScreen.WorkingArea.Width, Screen.PrimaryScreen.WorkingArea.Height);
            this.Shown += MainForm_Shown;
            LangChanged = new LanguageChangedHander(OnInputLanguageChange);
            #region Stimulsoft report
            StiOptions.Engine.GlobalEvents.SavingReportInDesigner += new StiSavingObjectEventHandler(this.GlobalEvents_SavingReportInDesigner);
            StiOptions.Engine.GlobalEvents.ClosingDesigner += new System.ComponentModel.CancelEventHandler(this.GlobalEvents_ClosingDesigner);
            StiOptions.Configuration.Localization = "zh-CHS.xml";
            StiOptions.Designer.CodeTabVisible = false;
            StiOptions.Designer.HtmlPreviewReportVisible = false;
            StiOptions.Designer.PreviewReportVisible = true;
            //双击打开以后可以用报表设计中的图片编辑发编辑
            StiOptions.Viewer.Windows.ShowEditorTool = true;
            StiOptions.Print.StorePrinterSettingsInReportAfterPrintDialog = true;
            #endregion

            this.uiFlowLayoutPanelPicture.ControlAdded += UiFlowLayoutPanelPicture_ControlAdded;
            this.uiFlowLayoutPanelPicture.ControlRemoved += UiFlowLayoutPanelPicture_ControlRemoved;

            // RootPath comes from SysParam when set there, else StartupPath\ObrovelData; the
            // picture, video and export roots sit below it.
            RootPath =Application.StartupPath + "\\ObrovelData";
            if (SysDatabase.SysParam.Rows.Count > 0 && SysDatabase.SysParam.Rows[0]["RootPath"].ToString().Length > 0)
            {
                RootPath = SysDatabase.SysParam.Rows[0]["RootPath"].ToString();
                PicRootPath = RootPath + "\\pic";
                VideoRootPath = RootPath + "\\video";
                ExportImgPath = SysDatabase.SysParam.Rows[0]["ExportImgPath"].ToString();
                // A missing IsDisplayDefaultDevice value counts as false.
                AppConfig.IsDisplayDefaultDevice = SysDatabase.SysParam.Rows[0]["IsDisplayDefaultDevice"] != DBNull.Value && Convert.ToBoolean(SysDatabase.SysParam.Rows[0]["IsDisplayDefaultDevice"]);
            }
            else
            {
                PicRootPath = RootPath + "\\pic";
                VideoRootPath = RootPath + "\\video";

            }
            // info and edu always sit under StartupPath, whatever RootPath is.
            SwapInfoPath = Application.StartupPath + "\\info";
            EducationPath = Application.StartupPath + "\\edu";
            ExportPdfPath = RootPath + "\\export";

            if (!Directory.Exists(PicRootPath))
            {
                Directory.CreateDirectory(PicRootPath);
            }
            if (!Directory.Exists(VideoRootPath))
            {
                Directory.CreateDirectory(VideoRootPath);
            }

            if (!Directory.Exists(SwapInfoPath))
            {
                Directory.CreateDirectory(SwapInfoPath);
            }
            if (!Directory.Exists(EducationPath))
            {
                Directory.CreateDirectory(EducationPath);
            }

            if (!Directory.Exists(Application.StartupPath + "/temp"))
            {
                Directory.CreateDirectory(Application.StartupPath + "/temp");
            }
            if (!Directory.Exists(ExportPdfPath))
            {
                Directory.CreateDirectory(ExportPdfPath);
            }

            #region pictuebox show img or videocapture
            this.videoSourcePlayerCamera.BorderColor = Color.Transparent;
            pictureBoxPhoto.Dock = DockStyle.Fill;
            videoSourcePlayerCamera.Dock = DockStyle.Fill;
            videoSourcePlayerCamera.PlayingFinished += VideoSourcePlayerCamera_PlayingFinished;
            this.uiFlowLayoutPanelPicture.Dock = DockStyle.Fill;
            this.uiFlowLayoutPanelVideo.Dock = DockStyle.Fill;
            this.vlcControlHisMp4.Dock = DockStyle.Fill;

            this.uiFlowLayoutPanelPicture.BringToFront();
            this.videoSourcePlayerCamera.BringToFront();
            this.panelToolIconContain.SendToBack();
            this.KeyPreview = true;
            this.KeyDown += MainForm_KeyDown;
            this.FormClosed += MainForm_FormClosed;
            this.videoSourcePlayerCamera.NewFrame += VideoSourcePlayerCamera_NewFrame;
            bufferedPanelPicVlcContainer.Resize += BufferedPanelPicVlcContainer_Resize;
            #endregion
            this.vlcControlHisMp4.Hide();
            this.videoSourcePlayerCamera.ForeColor = Color.Transparent;
            picEditControl1.Hide();
            picCompareControl1.Hide();


            picEditControl1.OnSaved += EditPic_OnSaved;
            // A compared picture is saved as an edited one is.
            picCompareControl1.OnSaved += EditPic_OnSaved;
            picCompareControl1.OnClosed += PicCompareControl1_OnClosed;

            this.SetHintToToolButtons();
            TimeStr = LoadResFromKey("time");
            this.Is4_3Monitor = MonitorHelper.Is4_3_Screen();
            // On a 4:3 screen the camera, mp4 player and photo box take 80% of the container
            // height, centred; a 621-pixel container gives 496 high at top 62.
            if (Is4_3Monitor)
            {
                Program.Loger.Info("屏幕为4:3");

                #region tp drop bottom
                this.videoSourcePlayerCamera.Dock = DockStyle.None;
                this.videoSourcePlayerCamera.Height = (int)(bufferedPanelPicVlcContainer.Height * 0.8);
                this.videoSourcePlayerCamera.Width = this.bufferedPanelPicVlcContainer.Width;
                this.videoSourcePlayerCamera.Left = 0;
                this.videoSourcePlayerCamera.Top = (bufferedPanelPicVlcContainer.Height - videoSourcePlayerCamera.Height) / 2;
                this.vlcControlHisMp4.Dock = DockStyle.None;
                this.vlcControlHisMp4.SetBounds(videoSourcePlayerCamera.Left, videoSourcePlayerCamera.Top, videoSourcePlayerCamera.Width, videoSourcePlayerCamera.Height);
                this.pictureBoxPhoto.Dock = DockStyle.None;
                this.pictureBoxPhoto.SetBounds(videoSourcePlayerCamera.Left, videoSourcePlayerCamera.Top, videoSourcePlayerCamera.Width, videoSourcePlayerCamera.Height);
                this.bufferedPanelPicVlcContainer.BackColor = Color.Black;
                #endregion
            }
            else
            {
                Program.Loger.Info("屏幕为16:9");
            }

            // InitOK records that a camera was found; the key SDK starts here unless the camera is
            // A9W.
            InitOK = InitDeviceType();
            if (InitOK&&!IsA9W)
                InitSDK();

            #region dev list
            InitDevieList();

            DeviceMgr.Instance.OnDeviceFound += Instance_OnDeviceFound;
            DeviceMgr.Instance.OnDeviceDisconnected += Instance_OnDeviceDisconnected;
            DeviceMgr.Instance.OnDeviceConnected += Instance_OnDeviceConnected;
            DeviceMgr.Instance.OnConnecFailed += Instance_OnConnecFailed;
            deviceListControl1.Bind(this.m_deviceList);
            deviceListControl1.IsDisplayDefaultDevice = AppConfig.IsDisplayDefaultDevice;
            deviceListControl1.OnButtonClick += DeviceListControl1_OnButtonClick;

            #endregion
            Task.Run(() =>
            {
                HttpServer.Instance.OnDeviceReceivedJpg += Instance_OnDeviceReceivedJpg;
                HttpServer.Instance.OnGetJpg += Instance_OnGetJpg;
                HttpServer.Instance.Start("127.0.0.1", 80);
            });
            MulLang.Language language = new MulLang.Language() { Key = System.Configuration.ConfigurationManager.AppSettings["lang"], Dec = "中文", Image = "cn.png", Name = "中文" };
            AppConfig.Lange = MulLang.Instance.languageItems[MulLang.Instance.languageItems.IndexOf(language)];
            // The designer texts are Chinese, so only another language needs a reload.
            if (AppConfig.Lange.Key != "zh-CN")
            {
                ReloadRes(AppConfig.Lange);
                this.uiComboBoxLanguage.Text = AppConfig.Lange.Name;
            }
            this.uiComboBoxLanguage.MouseClick += uiComboBoxLanguage_MouseClick;
        }

        /// <summary>
        /// Raised when a device fetches a file; a url listed in WaitPushFiles is a push from this
        /// form, so it is removed and success is shown.
        /// </summary>
        private void Instance_OnGetJpg(string url)
        {
            if (WaitPushFiles.Contains(url))
            {
                WaitPushFiles.Remove(url);
                this.BeginInvoke((Action)(()=> {
                    AppForm.MessageForm.Show(LoadResFromKey("pusshucess"));
                }));
                // Pushes minimize the form; it is restored once the device has fetched the file.
                this.BeginInvoke((Action)(() => {
                    this.WindowState = FormWindowState.Normal;
                }));
            }
        }

        private void InitSDK()
        {
            CaptureSDK.tagDevInfo tagDI = new CaptureSDK.tagDevInfo();
            CaptureSDK.InitSdk();
            CaptureSDK.CheckDev(ref tagDI);
            // The device type picks the key-handler class; types other than 1 to 4 start none. The
            // handler runs on a background task and is given this form.
            m_DeviceType = tagDI.type;
            Task.Run(() =>
            {
                if (tagDI.type == 1)
                {
                    UC_Key5_ButtonAction buttonAction = new UC_Key5_ButtonAction();
                    buttonAction.Start(this);
                }
                else if (tagDI.type == 2)
                {
                    IOCA_Key3_ButtonAction buttonAction = new IOCA_Key3_ButtonAction();
                    buttonAction.Start(this);
                }
                else if (tagDI.type == 3)
                {
                    IOCA_Key5_ButtonAction buttonAction = new IOCA_Key5_ButtonAction();
                    buttonAction.Start(this);
                }
                else if (tagDI.type == 4)
                {
                    SELSARA_Key3_ButtonAction buttonAction = new SELSARA_Key3_ButtonAction();
                    buttonAction.Start(this);
                }
            });
        }
        private bool InitOK { get; set; }

        /// <summary>
        /// Also rerun after a language change; each run adds new tooltip objects.
        /// </summary>
        private void SetHintToToolButtons()
        {
            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.uiButtonPicPage, LoadResFromKey("openpicdir"));
            ToolTip toolTip2 = new ToolTip();
            toolTip2.SetToolTip(this.uiButtonVideoPage, LoadResFromKey("openvidedir"));
        }
        
        /// <summary>
        /// False with no video input device; otherwise true, with IsA9W set when any device name
        /// contains A9W.
        /// </summary>
        private bool InitDeviceType()
        {
            FilterInfoCollection videoDevices = new FilterInfoCollection(FilterCategory.VideoInputDevice);
            if (videoDevices.Count == 0)
            {
                return false;
            }
                

            foreach (FilterInfo filterInfo in videoDevices)
            {
                if (filterInfo.Name.Contains("A9W"))
                {
                    this.IsA9W = true;
                    return true;
                }
            }
            this.IsA9W = false;
            return true;
        }

        private void VideoSourcePlayerCamera_PlayingFinished(object sender, ReasonToFinishPlaying reason)
        {
            this.videoSourcePlayerCamera.Invalidate();
        }

        bool IsAutoPlay { get; set; }
        int AutoPlayIndex { get; set; }

        private void BufferedPanelPicVlcContainer_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        ///  水平翻转
        /// </summary>
        /// <param name="bmp"></param>
        public void HorizontalFlip(ref Bitmap bmp)
        {
            try
            {
                int width = bmp.Width;
                int height = bmp.Height;
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    Rectangle rect = new Rectangle(0, 0, width, height);
                    bmp.RotateFlip(RotateFlipType.RotateNoneFlipX);
                    g.DrawImage(bmp, rect);
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// 垂直翻转
        /// </summary>
        /// <param name="bmp"></param>
        public void VerticalFlip(ref Bitmap bmp)
        {
            try
            {
                int width = bmp.Width;
                int height = bmp.Height;
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    Rectangle rect = new Rectangle(0, 0, width, height);
                    bmp.RotateFlip(RotateFlipType.Rotate180FlipX);
                    g.DrawImage(bmp, rect);
                }
            }
            catch (Exception)
            {

            }
        }

        public void Resize4_3(ref Bitmap bmp)
        {
            try
            {
                int width = bmp.Width;
                int height = bmp.Height;
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    bmp = new Bitmap(bmp, width, height * 3 / 4);
                    Rectangle rect = new Rectangle(0, 0, width, height * 3 / 4);

                    g.DrawImage(bmp, rect);
                }
            }
            catch (Exception)
            {

            }
        }

        private bool IsA9W { get; set; }
        /// <summary>
        /// Written by the frame handler and polled by the photo button on the UI thread, hence
        /// volatile.
        /// </summary>
        private volatile Bitmap OrgVideoBitmap;
        /// <summary>
        /// Set by the photo button so the next four-grid frame makes a half-size copy in
        /// OrgVideoBitmap.
        /// </summary>
        private bool IsCatch4Grid;
        /// <summary>
        /// 这个参数是视频的图像
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="image"></param>
        private void VideoSourcePlayerCamera_NewFrame(object sender, ref Bitmap image)
        {
            // The first frame switches an idle form into video mode.
            if (UserModel == MainUserModel.None)
            {
                UserModel = MainUserModel.Video;
            }
            // Mirroring runs before the grid and the recording, so both see the mirrored frame.
            if (VideRoteModeSelected == VideRotateMode.Horizon)
            {
                HorizontalFlip(ref image);
            }
            else if (VideRoteModeSelected == VideRotateMode.Vertic)
            {
                VerticalFlip(ref image);
            }
            if (Is4Grid)
            {
                // Each quadrant is half the frame in both directions; a 1280 x 720 frame gives 640
                // x 360 quadrants.
                var width = image.Width / 2;
                var height = image.Height / 2;
                // A capture asked for by the photo button takes a half-size copy of the mirrored
                // frame before the grid is drawn over it; the button waits until this field is
                // set.
                if (IsCatch4Grid && this.OrgVideoBitmap == null)
                {
                    OrgVideoBitmap = new Bitmap(image, image.Width / 2, image.Height / 2);
                }
                Bitmap preBmp = new Bitmap(image.Width, image.Height);
                using (Graphics g = Graphics.FromImage(preBmp))
                {
                    // Grid4Bitmaps is changed from the UI thread, so it is read here only under
                    // its lock.
                    lock (Grid4Bitmaps)
                    {
                        //1
                        Bitmap bmp = new Bitmap(image, new Size(width, height));
                        // Quadrants fill in the order top-left, top-right, bottom-left,
                        // bottom-right; one without a captured shot shows the live frame at half
                        // size.
                        if (Grid4Bitmaps.Count > 0) g.DrawImage(Grid4Bitmaps[0], new Rectangle(0, 0, width, height));
                        else g.DrawImage(bmp, 0, 0);
                        //2
                        if (Grid4Bitmaps.Count > 1) g.DrawImage(Grid4Bitmaps[1], new Rectangle(width, 0, width, height));
                        else g.DrawImage(bmp, width, 0);
                        //3
                        if (Grid4Bitmaps.Count > 2) g.DrawImage(Grid4Bitmaps[2], new Rectangle(0, height, width, height));
                        else g.DrawImage(bmp, 0, height);
                        //4
                        if (Grid4Bitmaps.Count > 3) g.DrawImage(Grid4Bitmaps[3], new Rectangle(width, height, width, height));
                        else g.DrawImage(bmp, width, height);
                        bmp.Dispose(); bmp = null;
                        // White lines at half height and half width separate the four quadrants.
                        g.DrawLine(Pens.White, 0, height, image.Width, height);
                        g.DrawLine(Pens.White, width, 0, width, image.Height);
                    }
                }
                // The composed frame replaces the camera frame, so the preview and a recording
                // both show the grid.
                image.Dispose();
                image = preBmp;
            }

            // Ending a recording closes the writer and clears createNewFile, so the next recording
            // starts a new file.
            if (!isRecording)
            {
                if (videoFileWriter != null)
                    videoFileWriter.Close();
                this.createNewFile = false;
                return;
            }


            float timeStartPoint = 0f;
            // The timestamp is drawn before writing, so it is burned into every recorded frame;
            // timeStartPoint centres it and also places the red dot 25 pixels to its left.
            using (Graphics g = Graphics.FromImage(image))
            {
                //Take the time...
                var date = TimeStr + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                //Calculate the point where to draw it since we want it to be in the center...
                SizeF size = g.MeasureString(date, drawFont);
                timeStartPoint = ((image.Width - size.Width) / 2);
                //Draw it now...
                g.DrawString(date, drawFont, Brushes.Yellow, timeStartPoint, 10.0f);
            }

            // Double-checked on createNewFile: the first recorded frame opens a new file under the
            // lock, and a frame that loses the race only appends to that file.
            if (!createNewFile)
            {
                lock (this)
                {
                    if (!createNewFile)
                    {
                        createNewFile = true;
                        var now = DateTime.Now;
                        // The id is the time to a tenth of a second (yyyyMMddHHmmssf, 15 digits);
                        // its first eight characters name the day folder that later lookups
                        // rebuild from the id.
                        string id = now.ToString("yyyyMMddHHmmssf");
                        var videoFileName = id + ".mp4";

                        var picRootPath = now.ToString("yyyyMMdd");

                        // Videos go to VideoRoot\day\patient name; GetVideFullPathNameById
                        // rebuilds this path from the id and the name shown at that time.
                        string videoFileFullPath = $"{VideoRootPath}\\{picRootPath}\\{this.uiTextBoxName.Text}";
                        if (!Directory.Exists(videoFileFullPath))
                        {
                            Directory.CreateDirectory(videoFileFullPath);
                        }
                        if (!Directory.Exists(videoFileFullPath + "\\thump"))
                        {
                            Directory.CreateDirectory(videoFileFullPath + "\\thump");
                        }
                        string videoFileFullPathName = $"{videoFileFullPath}\\{videoFileName}";

                        if (videoFileWriter != null)
                        {
                            videoFileWriter.Close();
                            videoFileWriter.Dispose();
                        }
                        videoFileWriter = new VideoFileWriter();
                        // The writer takes the first frame's width and height, 25 frames per
                        // second, MPEG-4 and 3000 * 1000 bit/s; this first frame is written at
                        // once.
                        videoFileWriter.Open(videoFileFullPathName, image.Width, image.Height, frameRate, VideoCodec.MPEG4, 3000 * 1000);
                        videoFileWriter.WriteVideoFrame(image);
                        this.UserModel = MainUserModel.Video;

                        // Control work is posted to the UI thread with BeginInvoke; the file
                        // writing above and the database rows below stay in this handler.
                        this.BeginInvoke((Action)(() =>
                                          {
                                              try
                                              {

                                                  this.videoSourcePlayerCamera.BringToFront();
                                                  MyPicture picture = new MyPicture();
                                                  picture.Id = id;
                                                  Bitmap bmp = this.videoSourcePlayerCamera.GetCurrentVideoFrame();
                                                  picture.Image = bmp;

                                                  // The thumbnail is saved as thump\id.jpg beside the
                                                  // video; LoadData lists a video only when both this
                                                  // file and the mp4 exist.
                                                  bmp.Save((videoFileFullPath + "\\thump\\" + id + ".jpg").Replace('\\', '/'));
                                                  picture.SizeMode = PictureBoxSizeMode.StretchImage;
                                                  picture.SetBounds(0, 0, (this.uiFlowLayoutPanelPicture.Width - 20) / 2 - 10, Is4_3Monitor ? 80 : 120);
                                                  picture.OnClosing += VideoBox_OnClosing;
                                                  picture.DoubleClick += VideoBox_DoubleClick;
                                                  //a video box
                                                  while (uiFlowLayoutPanelVideo.FlowLayoutPanel.Controls.Count > 40)
                                                  {
                                                      // Entries are removed from the end, where the oldest
                                                      // sits, until 40 remain; their files stay on disk.
                                                      MyPicture pic = uiFlowLayoutPanelVideo.FlowLayoutPanel.Controls[uiFlowLayoutPanelVideo.FlowLayoutPanel.Controls.Count - 1] as MyPicture;
                                                      pic.OnClosing -= PictureBox_OnClosing;
                                                      pic.OnSelected -= PictureBox_OnSelected;
                                                      pic.OnDeleted -= OnPictureDeleted;
                                                      pic.DoubleClick -= VideoBox_DoubleClick;
                                                      this.uiFlowLayoutPanelVideo.FlowLayoutPanel.Controls.Remove(pic);
                                                  }
                                                  // Only the entry at index 0 can be the selected one,
                                                  // since every new entry is inserted there and
                                                  // selected.
                                                  if (this.uiFlowLayoutPanelVideo.FlowLayoutPanel.Controls.Count > 0)
                                                  {
                                                      (this.uiFlowLayoutPanelVideo.FlowLayoutPanel.Controls[0] as MyPicture).IsSelected = false;
                                                  }
                                                  picture.IsSelected = true;
                                                  picture.FileFullPath = videoFileFullPathName;
                                                  this.uiFlowLayoutPanelVideo.Controls.Add(picture);
                                                  // Newest first: the new entry is moved to index 0.
                                                  this.uiFlowLayoutPanelVideo.FlowLayoutPanel.Controls.SetChildIndex(picture, 0);
                                              }
                                              catch (Exception exp)
                                              {
                                                  MessageBox.Show(exp.Message);
                                                  Program.Loger.Error(exp);
                                              }
                                          }));

                        {
                            try
                            {
                                // The first file without a current treatment creates the treatment
                                // row, and the file's id becomes the treatment id.
                                if (TreatmentId == null)
                                {
                                    var dt = SQLiteHelper.LoadDataTableFillSchema("Treatment");
                                    var dr = dt.NewRow();
                                    dr["Id"] = id;
                                    TreatmentId = id;
                                    dr["Name"] = this.uiTextBoxName.Text;
                                    dr["Sex"] = this.uiComboBoxSex.Text;
                                    dr["Age"] = this.uiTextBoxAge.Text;
                                    dr["Mobil"] = this.uiTextBoxMobil.Text;
                                    dr["CheckTime"] = System.DateTime.Now;
                                    dr["PID"] = this.PID ?? DBNull.Value;
                                    dt.Rows.Add(dr);
                                    SQLiteHelper.SaveOneDataTable(dt);

                                }
                                var dtPics = SQLiteHelper.LoadDataTableFillSchema("TreatmentFiles");
                                DataRow drP = dtPics.NewRow();
                                drP["Id"] = id;
                                drP["TreatmentId"] = TreatmentId;
                                // cls 2 marks a video and cls 1 a picture; LoadData and printing
                                // filter on this value.
                                drP["cls"] = 2;
                                dtPics.Rows.Add(drP);
                                SQLiteHelper.SaveOneDataTable(dtPics);
                            }
                            catch (Exception exp)
                            {
                                MessageBox.Show(exp.Message);
                                Program.Loger.Error(exp);
                            }
                        }
                    }
                    else
                    {
                        // Another frame opened the file between the two checks, so this frame is
                        // only appended.
                        videoFileWriter.WriteVideoFrame(image);
                    }
                }
                return;
            }
            // Every later frame of the recording is appended here, after the timestamp was drawn.
            videoFileWriter.WriteVideoFrame(image);
            // The red recording dot is drawn after the frame was written, so it shows in the live
            // preview but never in the saved video.
            using (Graphics g = Graphics.FromImage(image))
            {
                g.FillEllipse(Brushes.Red, timeStartPoint - 25, 10, 15, 15);
            }
        }

        private void APIDrawImg(Bitmap dest, Bitmap src, Rectangle destRect)
        {
            using (Graphics gdest = Graphics.FromImage(src))
            using (Graphics g = Graphics.FromImage(dest))
            {
                IntPtr hdc1 = CreateCompatibleDC(gdest.GetHdc());//创建兼容DC
                IntPtr hdc = g.GetHdc();
                IntPtr hdc2 = CreateCompatibleDC(hdc);//创建兼容DC
                IntPtr oldBitmap = SelectObject(hdc2, IntPtr.Zero);//跟设备绑定的的bitmap被换掉
                IntPtr hBitmap = src.GetHbitmap();//获取自定义的Bitmap对象
                IntPtr oldBitmap2 = SelectObject(hdc1, hBitmap);//如有需要可以换掉系统的bitmap
                SetStretchBltMode(hdc, 4);//设置图像的拉伸模式
                BitBlt(hdc, destRect.Left, destRect.Top, destRect.Width, destRect.Height, hdc1, 0, 0, (int)TernaryRasterOperations.SRCCOPY);
                SelectObject(hdc2, oldBitmap);//重新装入设备绑定Bitmap
                SelectObject(hdc1, oldBitmap2);
                DeleteObject(hdc2);
                DeleteObject(hdc1);
                DeleteObject(hBitmap);
            }
        }


        /// <summary>
        /// Index into the picture panel, where 0 is the newest picture.
        /// </summary>
        private int SelectedIndexOfPic { get; set; }
        #region uicontrol event
        /// <summary>
        /// 图片到用户控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PictureBox_OnSelected(object sender, EventArgs e)
        {
            var pictureBox = sender as MyPicture;
            this.isRecording = false;
            pictureBox.IsSelected = true;
            // Compare mode adds the picture to the comparison and leaves the shown photo
            // unchanged.
            if (UserModel == MainUserModel.PhotoCompare)
            {
                picCompareControl1.Add(pictureBox.Image);
                return;
            }
            // Selecting a picture ends mp4 playback and any recording.
            if (this.vlcControlHisMp4.IsPlaying)
            {
                this.vlcControlHisMp4.Stop();
                this.vlcControlHisMp4.SendToBack();
                this.isPlayingMp4 = false;
            }
            else if (this.isPlayingMp4)
            {
                this.isPlayingMp4 = false;
                this.vlcControlHisMp4.SendToBack();
            }
            this.isRecording = false;
            this.imageButtonRecordVideo.BackColor = Color.Transparent;
            this.imageButtonRecordVideo.ForeColor = Color.Black;
            try
            {
                // Delete mode is kept so a pending confirmation still gets its answer from the
                // hardware keys.
                if (this.UserModel != MainUserModel.Delete)
                {
                    this.UserModel = MainUserModel.Photo;
                }
                SelectedIndexOfPic = this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls.IndexOf(pictureBox);
                // pictureBoxPhoto.Image is also replaced from FilePictureWatcher_Changed under the
                // same lock.
                lock (this)
                {
                    this.pictureBoxPhoto.Image = pictureBox.Image;
                    // Tag keeps the file path, from which ToolPushCurr_Click takes the file name.
                    this.pictureBoxPhoto.Tag = pictureBox.FileFullPath;
                    this.pictureBoxPhoto.BringToFront();
                }
                // Ids are numeric time strings; one that does not parse ends in the catch below.
                this.PictureId = Convert.ToInt64(pictureBox.Id);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
                Program.Loger.Error(exp);
            }
        }
        /// <summary>
        /// 图片到用户控件关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PictureBox_OnClosing(object sender, CancelEventArgs e)
        {
            MyPicture myPic = sender as MyPicture;
            // Delete mode lets the hardware keys answer the confirmation through DoButtonEvent;
            // the mode goes back to Photo after the dialog, whatever the answer.
            this.UserModel = MainUserModel.Delete;
            // The A9W camera uses MessageForm, other cameras a standard OK/Cancel box; only OK
            // deletes.
            if (((IsA9W ? AppForm.MessageForm.Show(LoadResFromKey("are you sure del it") + "\r\n" + myPic.Id) : MessageBox.Show(LoadResFromKey("are you sure del it") + "\r\n" + myPic.Id, LoadResFromKey("promt"), MessageBoxButtons.OKCancel))) == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // The path is rebuilt from the id and the patient name shown now.
                    File.Delete( GetPicFullPathNameById(myPic.Id));
                    pictureBoxPhoto.Image = null;
                    myPic.OnClosing -= PictureBox_OnClosing;
                    myPic.OnSelected -= PictureBox_OnSelected;
                }
                catch (Exception ec)
                {
                    Program.Loger.Error(ec);
                }
            }
            else
            {
                // Cancelling keeps the picture in the list.
                e.Cancel = true;
            }
            this.UserModel = MainUserModel.Photo;
        }

        /// <summary>
        /// 图片删除
        /// </summary>
        /// <param name="myPic"></param>
        private void OnPictureDeleted(MyPicture myPic)
        {
            // Handlers are removed first so the removed control keeps no link to this form.
            myPic.OnDeleted -= this.OnPictureDeleted;
            myPic.OnClosing -= this.PictureBox_OnClosing;
            myPic.OnSelected -= this.PictureBox_OnSelected;

            // Without a path nothing is deleted and the selection is left as it is.
            if (string.IsNullOrEmpty(myPic.FileFullPath))
            {
                Program.Loger.Info($"{myPic.Id}删除时这里不正常，文件不存在！！！");
                return;
            }
            try
            {
                File.Delete(myPic.FileFullPath);
                // Only a numeric id can have a TreatmentFiles row to delete.
                if (long.TryParse(myPic.Id, out long fileId))
                    SQLiteHelper.ExecuteNonQuery("delete from TreatmentFiles where id=" + fileId);
            }
            catch (Exception exp)
            {
                Program.Loger.Error(exp);
            }
            // The selection moves to the picture now at the deleted index, to the new last one
            // when the deleted picture was last, or back to 0 when the list is empty.
            if (SelectedIndexOfPic < this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls.Count)
            {
                MyPicture pic = this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls[SelectedIndexOfPic] as MyPicture;
                this.PictureBox_OnSelected(pic, new EventArgs());
            }
            else if ((SelectedIndexOfPic == this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls.Count) && this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls.Count > 0)
            {
                SelectedIndexOfPic = this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls.Count - 1;
                MyPicture pic = this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls[SelectedIndexOfPic] as MyPicture;
                this.PictureBox_OnSelected(pic, new EventArgs());
            }
            else
            {
                SelectedIndexOfPic = 0;
            }
        }

        private void VideoBox_OnDeleted(MyPicture pic)
        {
            // Deletes the mp4 and its database row; the thumbnail stays.
            try
            {
                File.Delete(pic.FileFullPath);
                if (long.TryParse(pic.Id, out long fileId))
                    SQLiteHelper.ExecuteNonQuery("delete from TreatmentFiles where id=" + fileId);
            }
            catch (Exception exp)
            {
                Program.Loger.Error(exp);
            }
        }
        bool isPlayingMp4 { get; set; }
        private void VideoBox_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                this.isRecording = false;
                if (this.vlcControlHisMp4.IsPlaying)
                {
                    this.vlcControlHisMp4.Stop();
                }
                this.isRecording = false;
                this.imageButtonRecordVideo.BackColor = Color.Transparent;
                this.imageButtonRecordVideo.ForeColor = Color.Black;
                MyPicture picture = sender as MyPicture;
                string fullFileName = GetVideFullPathNameById(picture.Id);
                // A missing file does nothing.
                if (File.Exists(fullFileName))
                {
                    this.vlcControlHisMp4.VlcMediaPlayer.SetMedia(new FileInfo(fullFileName));
                    // The aspect ratio is the control's own size, e.g. "1106:621", so the video
                    // fills it.
                    this.vlcControlHisMp4.Video.AspectRatio = vlcControlHisMp4.Width.ToString() + ":" + vlcControlHisMp4.Height.ToString();
                    this.vlcControlHisMp4.Play();
                    this.vlcControlHisMp4.BringToFront();
                    this.vlcControlHisMp4.Show();
                    isPlayingMp4 = true;
                }
            }
            catch (Exception exp)
            {
                Program.Loger.Error(exp);
                MessageBox.Show(exp.Message);
            }
        }


        private void PanelControl1Title_MouseDown(object sender, MouseEventArgs e)
        {
            // Releasing capture and sending a caption click lets the borderless form be dragged by
            // its title panel.
            ReleaseCapture();
            SendMessage((int)this.Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);
        }

        private void BtnSmall_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        private void BtnReduction_Click(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Normal)
            {
                WindowState = FormWindowState.Maximized;
            }
            else if (WindowState == FormWindowState.Maximized)
            {
                WindowState = FormWindowState.Normal;
            }
        }

        private string GetVideFullPathNameById(string id)
        {
            // The first eight characters of an id are its yyyyMMdd day folder; the name part is
            // the patient shown now, so the path matches only while that name equals the one used
            // at saving.
            var picRootPath = id.Substring(0, 8);

            string videoFileFullPath = $"{VideoRootPath}\\{picRootPath}\\{this.uiTextBoxName.Text}\\{id}.mp4";
            return videoFileFullPath;
        }

        private string GetPicFullPathNameById(string id)
        {
            // Same rule as for videos: day folder from the id, name from the patient shown now.
            var picRootPath = id.Substring(0, 8);

            string picFileFullPath = $"{PicRootPath}\\{picRootPath}\\{this.uiTextBoxName.Text}\\{id}.jpg";
            return picFileFullPath;
        }

        private void VideoBox_OnClosing(object sender, CancelEventArgs e)
        {
            if (MessageBox.Show(LoadResFromKey("are you shure del video"), LoadResFromKey("promt"), MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    MyPicture myPic = sender as MyPicture;
                    File.Delete(GetVideFullPathNameById(myPic.Id));

                }
                catch
                {
                    // A failed delete cancels the removal, so the entry stays listed.
                    e.Cancel = true;
                }

            }
            else
            {
                e.Cancel = true;
            }
        }

        private void ClearOldData()
        {
            // Every handler is unsubscribed before the panels are cleared.
            foreach (MyPicture pbox in this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls)
            {
                pbox.OnClosing -= PictureBox_OnClosing;
                pbox.OnSelected -= PictureBox_OnSelected;
                pbox.OnDeleted -= this.OnPictureDeleted;

                pbox.DoubleClick -= this.VideoBox_DoubleClick;
            }
            this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls.Clear();

            foreach (MyPicture pbox in this.uiFlowLayoutPanelVideo.FlowLayoutPanel.Controls)
            {
                pbox.OnClosing -= PictureBox_OnClosing;
                pbox.OnSelected -= PictureBox_OnSelected;
                pbox.OnDeleted -= this.OnPictureDeleted;
                pbox.DoubleClick -= this.VideoBox_DoubleClick;
            }
            this.uiFlowLayoutPanelVideo.FlowLayoutPanel.Controls.Clear();
        }

        /// <summary>
        /// 加载历史数据
        /// </summary>
        /// <param name="treatId"></param>
        private void LoadData(long treatId)
        {
            try
            {
                this.uiFlowLayoutPanelPicture.SuspendLayout();
                this.uiFlowLayoutPanelVideo.SuspendLayout();
                this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Margin = new Padding(5);
                ClearOldData();
                // TreatmentId is cleared first, so an early return leaves no treatment to add
                // files to.
                TreatmentId = null;
                DataTable treatmentDt = SQLiteHelper.QueryTable("select * from Treatment where id=" + treatId.ToString(), null, "Treatment");

                if (treatmentDt.Rows.Count == 0)
                {
                    return;
                }

                this.PID = treatmentDt.Rows[0]["PID"];
                // The treatment's patient supplies the header fields and the device id.
                var patientDt = SQLiteHelper.QueryTable("select * from Patient where id=" + PID?.ToString(), null, "Patient");
                this.DeviceId = patientDt.Rows[0]["DeviceId"].ToString();
                this.uiComboBoxSex.Text = patientDt.Rows[0]["Sex"].ToString();
                this.uiTextBoxAge.Text = patientDt.Rows[0]["Age"].ToString();
                this.uiTextBoxMobil.Text = patientDt.Rows[0]["Mobil"].ToString();
                this.uiTextBoxName.Text = patientDt.Rows[0]["Name"].ToString();

                // Up to 30 newest pictures (cls 1) and 30 newest videos (cls 2) over all
                // treatments of the patient; ids are times, so descending id means newest first.
                DataTable datatable = SQLiteHelper.QueryTable("select * from TreatmentFiles where TreatmentId in(select id from Treatment where pid=" + PID?.ToString() + ")  and cls=1  order by id desc limit 0,30 ", null, "TreatmentFiles");
                DataTable datatable1 = SQLiteHelper.QueryTable("select * from TreatmentFiles where TreatmentId in(select id from Treatment where pid=" + PID?.ToString() + ") and cls=2  order by id  desc limit 0,30 ", null, "TreatmentFiles");
                // Both sets end in one table; the cls column sends each row to its list.
                datatable.Merge(datatable1, true, MissingSchemaAction.AddWithKey);
                foreach (DataRow dr in datatable.Rows)
                {
                    MyPicture pictureBox = new MyPicture();
                    pictureBox.Id = dr["Id"].ToString();
                    pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                    pictureBox.SetBounds(0, 0, (this.uiFlowLayoutPanelPicture.Width - 20) / 2 - 10, Is4_3Monitor ? 80 : 120);
                    pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                    var datestr = pictureBox.Id.Substring(0, 8);
                    if (dr["cls"].ToString() == "1")
                    {
                        string path = $"{PicRootPath}\\{datestr}\\{this.uiTextBoxName.Text}\\{pictureBox.Id}.jpg";
                        pictureBox.Image = MainForm.ReadImageFile(path);
                        // Rows whose image file cannot be read are skipped.
                        if (pictureBox.Image != null)
                        {
                            this.uiFlowLayoutPanelPicture.Controls.Add(pictureBox);
                            this.uiFlowLayoutPanelPicture.BringToFront();
                            pictureBox.OnClosing += PictureBox_OnClosing;
                            pictureBox.OnSelected += PictureBox_OnSelected;
                            pictureBox.OnDeleted += this.OnPictureDeleted;
                            pictureBox.FileFullPath = path;
                            this.uiFlowLayoutPanelPicture.Controls.Add(pictureBox);
                        }
                    }
                    else
                    {
                        string path = $"{VideoRootPath}\\{datestr}\\{this.uiTextBoxName.Text}\\";
                        pictureBox.Image = MainForm.ReadImageFile(path + "\\thump\\" + pictureBox.Id + ".jpg");
                        var existMp4 = File.Exists(path + "\\" + pictureBox.Id + ".mp4");
                        // A video is listed only when both its thumbnail and its mp4 exist.
                        if (pictureBox.Image != null & existMp4)
                        {
                            pictureBox.OnClosing += VideoBox_OnClosing;
                            pictureBox.DoubleClick += VideoBox_DoubleClick;
                            pictureBox.OnDeleted += this.VideoBox_OnDeleted;
                            pictureBox.IsSelected = true;
                            pictureBox.FileFullPath = path + "\\" + pictureBox.Id + ".mp4";
                            this.uiFlowLayoutPanelVideo.Controls.Add(pictureBox);
                        }
                    }

                }
                // Only a treatment dated today stays current; after an older one, the next capture
                // starts a new treatment.
                var todayId = SQLiteHelper.ExecuteScalar("select id from  Treatment where  date(CheckTime)=date('now') and id=" + treatId.ToString(), null);
                if (todayId == DBNull.Value || todayId == null)
                {
                    TreatmentId = null;
                }
                else
                {
                    TreatmentId = treatId;
                }
                this.uiFlowLayoutPanelPicture.ResumeLayout();
                this.uiFlowLayoutPanelVideo.ResumeLayout();
            }
            catch (Exception exp)
            {
                Program.Loger.Error(exp);
            }
        }

        /// <summary>
        /// 加载历史数据.
        /// </summary>
        /// <param name="devcieId"></param>
        private void LoadDataByDeviceID(string devcieId)
        {
            try
            {
                this.uiFlowLayoutPanelPicture.SuspendLayout();
                this.uiFlowLayoutPanelVideo.SuspendLayout();
                this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Margin = new Padding(5);
                ClearOldData();
                // Device pictures are read from StartupPath\deviceId, top folder only, and are
                // tied to no patient.
                DirectoryInfo dir = new DirectoryInfo(Application.StartupPath + "/" + devcieId);
                string pattern = "*.jpg";
                FileInfo[] finfo = dir.GetFiles(pattern, SearchOption.TopDirectoryOnly);
                // File names are time ids, so sorting them descending puts the newest first.
                List<FileInfo> sortedFiles = (from t in finfo
                                              orderby t.Name descending
                                              select t).ToList();

                foreach (FileInfo fi in sortedFiles)
                {
                    string id = Path.GetFileNameWithoutExtension(fi.FullName);
                    MyPicture pictureBox = new MyPicture();
                    pictureBox.Id = id;
                    pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                    pictureBox.SetBounds(0, 0, (this.uiFlowLayoutPanelPicture.Width - 20) / 2 - 10, Is4_3Monitor ? 80 : 120);
                    pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                    var datestr = pictureBox.Id.Substring(0, 8);

                    pictureBox.Image = MainForm.ReadImageFile(fi.FullName);
                    if (pictureBox.Image != null)
                    {
                        this.uiFlowLayoutPanelPicture.Controls.Add(pictureBox);
                        this.uiFlowLayoutPanelPicture.BringToFront();
                        pictureBox.OnClosing += PictureBox_OnClosing;
                        pictureBox.OnSelected += PictureBox_OnSelected;
                        pictureBox.OnDeleted += this.OnPictureDeleted;
                        pictureBox.FileFullPath = fi.FullName;
                        this.uiFlowLayoutPanelPicture.Controls.Add(pictureBox);
                    }
                }

                this.uiFlowLayoutPanelPicture.ResumeLayout();
                this.uiFlowLayoutPanelVideo.ResumeLayout();
            }
            catch (Exception exp)
            {
                Program.Loger.Error(exp);
            }

        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            //写入数据
            SysDatabase.Device.Merge(m_deviceList, false, MissingSchemaAction.AddWithKey);
            SQLiteHelper.SaveOneDataTable(SysDatabase.Device);
            try
            {
                // Exit ends the process, the background tasks started by this form included.
                System.Environment.Exit(0);
            }
            catch
            {
            }
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // Enter is always consumed here, so it never reaches the focused control; outside
            // Delete mode it becomes a Key0 click, which takes a photo.
            if (keyData == Keys.Enter)
            {
                if (UserModel != MainUserModel.Delete)
                {
                    Program.Loger.Info("ProcessCmdKey enter");
                    this.MainForm_KeyDown(this, new KeyEventArgs(keyData));
                }
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        /// <summary>
        /// 退出全屏
        /// </summary>
        public void ExitFullScreen()
        {
            this.panelTitle.Visible = true;
            this.Controls.Remove(this.videoSourcePlayerCamera);
            this.Controls.Remove(this.pictureBoxPhoto);
            this.bufferedPanelPicVlcContainer.Controls.Add(this.videoSourcePlayerCamera);
            this.bufferedPanelPicVlcContainer.Controls.Add(this.pictureBoxPhoto);
            this.bufferedPanelPicVlcContainer.Controls.Add(this.picEditControl1);
            this.bufferedPanelPicVlcContainer.Controls.Add(this.picCompareControl1);
            this.ScreenVideMode = VideState.Normal;
            // The camera again takes 80% of the container height, centred vertically.
            this.videoSourcePlayerCamera.Height = (int)(bufferedPanelPicVlcContainer.Height * 0.8);
            this.videoSourcePlayerCamera.Width = this.bufferedPanelPicVlcContainer.Width;
            this.videoSourcePlayerCamera.Top = (bufferedPanelPicVlcContainer.Height - videoSourcePlayerCamera.Height) / 2;
            this.videoSourcePlayerCamera.BringToFront();
            this.WindowState = FormWindowState.Normal;
        }

        /// <summary>
        /// Keys stand in for the hardware buttons: Enter is Key0 click, F8 Key0 long, F9 and F10
        /// Key1 click and long, F11 and F12 Key2 click and long.
        /// </summary>
        public void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            ButtonCommandType buttonCommand = ButtonCommandType.None;
            if (e.KeyCode == Keys.Enter)
            {
                buttonCommand = ButtonCommandType.Key0_Click;
            }
            else if (e.KeyCode == Keys.F8)
            {
                buttonCommand = ButtonCommandType.Key0_LClick;
            }
            else if (e.KeyCode == Keys.F9)
            {
                buttonCommand = ButtonCommandType.Key1_Click;
            }
            else if (e.KeyCode == Keys.F10)
            {
                buttonCommand = ButtonCommandType.Key1_LClick;
            }
            else if (e.KeyCode == Keys.F11)
            {
                buttonCommand = ButtonCommandType.Key2_Click;
            }
            else if (e.KeyCode == Keys.F12)
            {
                buttonCommand = ButtonCommandType.Key2_LClick;
            }
            else if (ScreenVideMode == VideState.Max && e.KeyCode == Keys.Escape)
            {
                // Esc only leaves full screen; it maps to no command.
                ExitFullScreen();
            }
            // During photo editing no command is run, though Esc still leaves full screen.
            if (UserModel == MainUserModel.PhotoEdit)
            {
                return;
            }
            if (buttonCommand != ButtonCommandType.None)
            {
                this.DoButtonEvent(buttonCommand);
            }
        }

        /// <summary>
        /// Runs a hardware-key or function-key command; what it does depends on UserModel.
        /// </summary>
        public void DoButtonEvent(ButtonCommandType button)
        {
            // Delete mode means a delete confirmation is open: a Key1 click answers it with Enter,
            // any other command with Esc.
            if (UserModel == MainUserModel.Delete)
            {
                if (button == ButtonCommandType.Key1_Click)
                {
                    // A key press followed by a key-up (flag 2) reaches the dialog as one
                    // keystroke.
                    keybd_event((byte)Keys.Enter, 0, 0, 0);
                    keybd_event((byte)Keys.Enter, 0, 2, 0);
                    UserModel = MainUserModel.Photo;
                }
                else
                {
                    keybd_event((byte)Keys.Escape, 0, 0, 0);
                    keybd_event((byte)Keys.Escape, 0, 2, 0);
                    UserModel = MainUserModel.Photo;
                    // Esc ends the command here; after Enter, the same Key1 click goes on into the
                    // Photo branch below and moves the selection.
                    return;
                }

            }
            // In Photo mode a Key1 click moves the selection one step toward the newest picture at
            // index 0 and stops there.
            if (UserModel == MainUserModel.Photo && button == ButtonCommandType.Key1_Click && !Is4Grid)
            {
                if (SelectedIndexOfPic < this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls.Count)
                {
                    (this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls[SelectedIndexOfPic] as MyPicture).IsSelected = false;
                }
                SelectedIndexOfPic--;
                if (SelectedIndexOfPic < 0)
                    SelectedIndexOfPic = 0;

                if (SelectedIndexOfPic < this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls.Count)
                {
                    MyPicture pic = this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls[SelectedIndexOfPic] as MyPicture;
                    this.PictureBox_OnSelected(pic, new EventArgs());
                }
                else
                {
                    SelectedIndexOfPic = 0;
                }

            }
            else if (button == ButtonCommandType.Key0_Click)
            {
                this.imageButtonTakephoto_Click(imageButtonTakephoto, new EventArgs());
            }
            else if (button == ButtonCommandType.Key0_LClick)
            {
                this.imageButtonRecordVideo_Click(imageButtonRecordVideo, new EventArgs());
            }
            else if (button == ButtonCommandType.Key1_Click)
            {
                // Outside Photo mode a Key1 click opens the live view and toggles four-grid mode.
                OpenVideo();
                imageButton4Grid_Click(imageButton4Grid, new EventArgs());
            }
            else if (button == ButtonCommandType.Key1_LClick)
            {
                // A Key1 long press deletes the selected picture in Photo mode and toggles
                // horizontal mirroring in video mode.
                if (UserModel == MainUserModel.Photo)
                {
                    UserModel = MainUserModel.Delete;
                    if (SelectedIndexOfPic < this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls.Count)
                    {
                        (this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls[SelectedIndexOfPic] as MyPicture).DeleteMe();
                    }
                }
                else if (UserModel == MainUserModel.Video)
                {
                    imageButtonHorizon_Click(imageButtonHorizon, new EventArgs());
                }
            }
            else if (button == ButtonCommandType.Key2_LClick)
            {
                if (this.videoSourcePlayerCamera.IsRunning)
                {

                }
            }
            else if (button == ButtonCommandType.Key2_Click)
            {
                // A Key2 click leaves full screen first; in four-grid mode it removes the last
                // captured quadrant, and with none left it leaves four-grid mode.
                if (this.ScreenVideMode == VideState.Max)
                {
                    ExitFullScreen();
                }
                else if (Is4Grid)
                {
                    if (this.Grid4Bitmaps.Count > 0)
                    {
                        lock (this.Grid4Bitmaps)
                        {
                            this.Grid4Bitmaps.RemoveAt(this.Grid4Bitmaps.Count - 1);
                        }
                        return;
                    }

                    UserModel = MainUserModel.Photo;
                    this.Is4Grid = false;
                    Set4GridButtonState();
                    lock (this.Grid4Bitmaps)
                    {
                        this.Grid4Bitmaps.Clear();
                    }
                    if (SelectedIndexOfPic < this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls.Count)
                    {
                        (this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls[SelectedIndexOfPic] as MyPicture).IsSelected = false;
                    }
                    if (SelectedIndexOfPic < this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls.Count)
                    {
                        MyPicture pic = this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls[SelectedIndexOfPic] as MyPicture;
                        this.PictureBox_OnSelected(pic, new EventArgs());
                        SelectedIndexOfPic = SelectedIndexOfPic + 1;
                        return;
                    }

                    SelectedIndexOfPic = 0;
                }
                else if (this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls.Count > 0)
                {
                    UserModel = MainUserModel.Photo;
                    if (SelectedIndexOfPic < this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls.Count)
                    {
                        (this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls[SelectedIndexOfPic] as MyPicture).IsSelected = false;
                    }
                    // Steps toward older pictures and wraps past the end; with 3 pictures, index 2
                    // goes to 0.
                    SelectedIndexOfPic++;
                    if (SelectedIndexOfPic >= this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls.Count)
                        SelectedIndexOfPic = 0;
                    MyPicture pic = this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls[SelectedIndexOfPic] as MyPicture;
                    this.PictureBox_OnSelected(pic, new EventArgs());
                }
            }
        }
        private void UiFlowLayoutPanelPicture_ControlRemoved(object sender, ControlEventArgs e)
        {
            m_pictures.Remove(e.Control as MyPicture);
        }

        private void UiFlowLayoutPanelPicture_ControlAdded(object sender, ControlEventArgs e)
        {
            m_pictures.Add(e.Control as MyPicture);
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            try
            {
                // The preview container is set to 1280 x 720 before anything is loaded into it.
                this.bufferedPanelPicVlcContainer.Width = 1280;
                this.bufferedPanelPicVlcContainer.Height = 720;
                // The treatment with the latest CheckTime is opened; with none, the first patient
                // is shown without a treatment.
                object maxTreatmentId = SQLiteHelper.ExecuteScalar("select (id) from  Treatment  order by checktime desc limit 0,1", null);
                if (maxTreatmentId != DBNull.Value && maxTreatmentId != null)
                {

                    this.LoadData(Convert.ToInt64(maxTreatmentId));
                }
                else
                {
                    DataTable dt = SQLiteHelper.QueryTable("select * from Patient order by id limit 0,1", null, "Patient");
                    if (dt.Rows.Count > 0)
                    {
                        this.uiComboBoxSex.Text = dt.Rows[0]["Sex"].ToString();
                        this.uiTextBoxAge.Text = dt.Rows[0]["Age"].ToString();
                        this.uiTextBoxMobil.Text = dt.Rows[0]["Mobil"].ToString();
                        this.uiTextBoxName.Text = dt.Rows[0]["Name"].ToString();
                        this.PID = dt.Rows[0]["ID"];
                        this.DeviceId = dt.Rows[0]["DeviceId"].ToString();
                    }
                }


                // The menu item is hidden, but its handler runs once to lay out the toolbar for
                // AppConfig.IsNetVer and store RunMode.
                无线模式ToolStripMenuItem.Visible = false;
                无线模式ToolStripMenuItem_Click(无线模式ToolStripMenuItem, null);

                OpenVideo();

                // The network version searches for devices at start.
                if (AppConfig.IsNetVer)
                {
                    ToolSearch_Click(ToolSearch, null);
                }
            }
            catch (Exception exp)
            {
                Program.Loger.Error(exp);
            }


        }

        private void OpenVideo()
        {

            // The network version has no local camera.
            if (AppConfig.IsNetVer)
            {
                return;
            }
            try
            {
                // Leaving mp4 playback also switches the right side back to the picture list.
                if (this.vlcControlHisMp4.IsPlaying)
                {
                    this.vlcControlHisMp4.Stop();
                    this.vlcControlHisMp4.SendToBack();
                    this.isPlayingMp4 = false;
                    this.uiButtonPicPage_Click(uiButtonPicPage, new EventArgs());
                }
                else if (this.isPlayingMp4)
                {
                    this.isPlayingMp4 = false;
                    this.vlcControlHisMp4.SendToBack();
                    this.uiButtonPicPage_Click(uiButtonPicPage, new EventArgs());
                }
                this.isRecording = false;
                this.imageButtonRecordVideo.BackColor = Color.Transparent;
                this.imageButtonRecordVideo.ForeColor = Color.Black;
                this.isRecording = false;
                this.videoSourcePlayerCamera.BringToFront();
                this.UserModel = MainUserModel.Video;
                // A running camera is only brought to front.
                if (this.videoSourcePlayerCamera.IsRunning)
                {
                    return;
                }

                // enumerate video devices
                FilterInfoCollection videoDevices = new FilterInfoCollection(FilterCategory.VideoInputDevice);

                foreach (FilterInfo filterInfo in videoDevices)
                {
                    // create video device

                    if (filterInfo.Name.StartsWith("Intra Oral Camera") || filterInfo.Name.StartsWith("Selsara"))
                    {
                        // Only the first device named Intra Oral Camera or Selsara is used; a
                        // later one is never opened.
                        if (filterInfo.Name.Contains("A9W"))
                            this.IsA9W = true;
                        VideoCaptureDevice cameraSource = new VideoCaptureDevice(filterInfo.MonikerString);
                        //设置视频格式
                        var maxVideoResolution = cameraSource.VideoCapabilities.OrderByDescending(t => t.FrameSize.Width).FirstOrDefault();
                        // The capability with the widest frame is chosen; a device listing none
                        // gives null here.
                        cameraSource.VideoResolution = maxVideoResolution;
                        videoSourcePlayerCamera.VideoSource = cameraSource;
                        videoSourcePlayerCamera.Start();
                        this.videoSourcePlayerCamera.BringToFront();
                        // The key SDK starts once, and never for the A9W camera.
                        if (!InitOK && !IsA9W)
                            InitSDK();
                        InitOK = true;
                        return;
                    }
                }
                MessageBox.Show(LoadResFromKey("not find device"));
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
                Program.Loger.Error(exp);
            }
        }


        /// <summary>
        /// Only warns when no supported camera is listed; callers go on either way.
        /// </summary>
        private void CheckDevice()
        {
            // enumerate video devices
            FilterInfoCollection videoDevices = new FilterInfoCollection(FilterCategory.VideoInputDevice);
            foreach (FilterInfo filterInfo in videoDevices)
            {
                // create video device
                if (filterInfo.Name.StartsWith("Intra Oral Camera") || filterInfo.Name.StartsWith("Selsara"))
                {
                    return;
                }
            }
            MessageBox.Show(LoadResFromKey("not find device"));
        }

        private void FilePictureWatcher_Changed(object sender, FileSystemEventArgs e)
        {

            if (!e.FullPath.EndsWith(".jpg"))
            {
                return;
            }
            string filename = null;


            try
            {
                // Waits until the file has been unwritten for 200 ms or a second has passed,
                // polling every 50 ms, so a file still being written is not read.
                DateTime start = DateTime.Now;
                while (File.Exists(e.FullPath))
                {
                    FileInfo fileInfo = new FileInfo(e.FullPath);
                    if ((System.DateTime.Now - fileInfo.LastWriteTime).TotalMilliseconds > 200)
                    {
                        break;
                    }
                    if ((System.DateTime.Now - start).TotalSeconds > 1)
                    {
                        break;
                    }
                    Thread.Sleep(50);
                }

                filename = Path.GetFileNameWithoutExtension(e.FullPath);
                // The listed picture whose id is the file name gets the new image, and the shown
                // photo follows when it is selected.
                var box = m_pictures.FirstOrDefault(t => t.Id == filename);
                if (box != null)
                {
                    box.Image = MainForm.ReadImageFile(e.FullPath);
                    if (box.IsSelected)
                    {
                        lock (this)
                        {
                            this.pictureBoxPhoto.Image = box.Image;
                        }
                    }
                }

            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
                Program.Loger.Error(exp);
            }
        }

        private void labelClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private MainUserModel _userModel;
        MainUserModel UserModel
        {
            get => _userModel;
            set
            {
                _userModel = value;
            }
        }
        #endregion

        #region merger4Grid
        /// <summary>
        /// Draws the first four captured shots into the quadrants of a width x height bitmap; the
        /// list must hold at least four.
        /// </summary>
        private Bitmap Merger4Grid(int width, int height)
        {
            Bitmap preBmp = new Bitmap(width, height);
            var widthMiddle = width / 2;
            var heightMiddle = height / 2;
            Graphics g = Graphics.FromImage(preBmp);
            lock (Grid4Bitmaps)
            {
                //1
                g.DrawImage(Grid4Bitmaps[0], new Rectangle(0, 0, widthMiddle, heightMiddle));
                //2
                g.DrawImage(Grid4Bitmaps[1], new Rectangle(widthMiddle, 0, widthMiddle, heightMiddle));
                //3
                g.DrawImage(Grid4Bitmaps[2], new Rectangle(0, heightMiddle, widthMiddle, heightMiddle));
                //4
                g.DrawImage(Grid4Bitmaps[3], new Rectangle(widthMiddle, heightMiddle, widthMiddle, heightMiddle));
            }
            g.Dispose();
            return preBmp;

        }
        #endregion

        private void imageButtonTakephoto_Click(object sender, System.EventArgs e)
        {
            try
            {

                // With the camera stopped, a press first starts it and goes on only if it then
                // runs.
                if (!this.videoSourcePlayerCamera.IsRunning)
                {
                    OpenVideo();
                    if (!this.videoSourcePlayerCamera.IsRunning) return;
                }
                // While a video plays, a press only stops playback and returns to the picture
                // list.
                if (this.vlcControlHisMp4.IsPlaying)
                {
                    this.vlcControlHisMp4.Stop();
                    this.vlcControlHisMp4.SendToBack();
                    this.isPlayingMp4 = false;
                    this.uiButtonPicPage_Click(uiButtonPicPage, new EventArgs());
                    return;
                }

                if (this.isPlayingMp4)
                {
                    this.isPlayingMp4 = false;
                    this.vlcControlHisMp4.SendToBack();
                    this.uiButtonPicPage_Click(uiButtonPicPage, new EventArgs());
                    return;
                }
                // While recording, a press stops the recording instead of taking a photo.
                if (this.isRecording == true)
                {
                    this.isRecording = false;
                    SetRecordButtonState();
                    return;
                }
                this.imageButtonRecordVideo.BackColor = Color.Transparent;
                this.imageButtonRecordVideo.ForeColor = Color.Black;
                // In Photo mode a press returns to the live view; the next press takes the photo.
                if (this.UserModel == MainUserModel.Photo)
                {
                    OpenVideo();
                    return;
                }

                Bitmap bmp = null;
                // In four-grid mode the shown frame is already composed, so the shot is the
                // half-size copy the next frame makes; DoEvents keeps the UI responsive while
                // waiting.
                if (Is4Grid)
                {
                    this.IsCatch4Grid = true;
                    this.OrgVideoBitmap = null;
                    // Stops waiting when the camera stops delivering, e.g. when it is unplugged.
                    while (this.OrgVideoBitmap == null && this.videoSourcePlayerCamera.IsRunning)
                    {
                        Thread.Sleep(50);
                        Application.DoEvents();
                    }

                    bmp = OrgVideoBitmap;
                    if (bmp == null)
                    {
                        return;
                    }
                }
                else
                {
                    bmp = this.videoSourcePlayerCamera.GetCurrentVideoFrame();
                }
                // Cleared before saving so later frames stop making copies.
                IsCatch4Grid = false;
                AddMypicture(bmp, this.uiTextBoxName.Text);
                OrgVideoBitmap = null;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
                Program.Loger.Error(exp);
            }
        }

        /// <summary>
        /// Saves a photo to PicRoot\day\name\id.jpg, lists it first and selected, and records it in
        /// the database; returns null for a null bitmap or while a four-grid set is still filling.
        /// </summary>
        private MyPicture AddMypicture(Bitmap bmp, string name)
        {
            if (bmp == null)
            {
                return null;
            }

            if (this.Is4Grid)
            {
                lock (Grid4Bitmaps)
                {
                    Grid4Bitmaps.Add(bmp);
                    // Nothing is saved until the list holds five shots; the merged image takes the
                    // first four, sized like the last shot, and the list is then cleared.
                    if (Grid4Bitmaps.Count < 5)
                    {
                        return null;
                    }
                    bmp = Merger4Grid(bmp.Width, bmp.Height);
                    Grid4Bitmaps.Clear();
                }
            }

            var now = System.DateTime.Now;
            var picRootPath = now.ToString("yyyyMMdd");
            string id = now.ToString("yyyyMMddHHmmssf");
            string picFileFullPath = $"{PicRootPath}\\{picRootPath}\\{name}";
            if (!Directory.Exists(picFileFullPath))
            {
                Directory.CreateDirectory(picFileFullPath);
            }
            picFileFullPath = picFileFullPath + "\\" + id + ".jpg";
            bmp.Save(picFileFullPath.Replace('\\', '/'), ImageFormat.Jpeg);
            // A second copy goes to ExportImgPath when one is set, but never in the network
            // version.
            if (!AppConfig.IsNetVer && ExportImgPath.Length > 0)
            {
                bmp.Save((ExportImgPath + "\\" + id + ".jpg").Replace('\\', '/'), ImageFormat.Jpeg);
            }

            MyPicture picture = new MyPicture();
            picture.Id = id;
            picture.Image = bmp;
            picture.FileFullPath = picFileFullPath;
            picture.SizeMode = PictureBoxSizeMode.StretchImage;
            picture.SetBounds(0, 0, (this.uiFlowLayoutPanelPicture.Width - 20) / 2 - 10, Is4_3Monitor ? 80 : 120);
            picture.OnClosing += PictureBox_OnClosing;
            picture.OnDeleted += this.OnPictureDeleted;
            picture.OnSelected += PictureBox_OnSelected;
            if (this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls.Count > 0)
            {
                (this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls[0] as MyPicture).IsSelected = false;
            }
            picture.IsSelected = true;
            // The new picture goes to index 0, so the selection index is reset to it.
            SelectedIndexOfPic = 0;
            this.uiFlowLayoutPanelPicture.Controls.Add(picture);
            this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls.SetChildIndex(picture, 0);

            // At most 40 pictures stay listed; the oldest, at the end, leave the panel but their
            // files remain.
            while (this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls.Count > 40)
            {
                MyPicture pic = this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls[this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls.Count - 1] as MyPicture;
                pic.OnClosing -= PictureBox_OnClosing;
                pic.OnSelected -= PictureBox_OnSelected;
                pic.OnDeleted -= this.OnPictureDeleted;
                pic.DoubleClick -= this.VideoBox_DoubleClick;
                this.uiFlowLayoutPanelPicture.FlowLayoutPanel.Controls.Remove(pic);
            }
            // Without a patient, a placeholder patient named demo is created so the treatment row
            // gets a PID.
            if (PID == null)
            {
                var dt = SQLiteHelper.LoadDataTableFillSchema("Patient");
                var dr = dt.NewRow();
                PID = System.DateTime.Now.ToString("yyyyMMddHHmmssf");
                dr["id"] = PID;
                dr["Name"] = "demo";
                dr["Mobil"] = "99999";
                dr["Age"] = "36";
                this.uiTextBoxName.Text = "demo";
                this.uiTextBoxMobil.Text = "99999";
                this.uiTextBoxAge.Text = "36";
                this.uiComboBoxSex.Text = "";
                dt.Rows.Add(dr);
                SQLiteHelper.SaveOneDataTable(dt);

            }
            {
                // The first photo without a current treatment starts a treatment whose id is this
                // photo's id.
                if (TreatmentId == null)
                {
                    var dt = SQLiteHelper.LoadDataTableFillSchema("Treatment");
                    var dr = dt.NewRow();
                    dr["Id"] = id;
                    TreatmentId = id;
                    dr["PID"] = PID;
                    dr["Name"] = name;
                    dr["Sex"] = this.uiComboBoxSex.Text;
                    dr["Age"] = this.uiTextBoxAge.Text;
                    dr["Mobil"] = this.uiTextBoxMobil.Text;
                    dr["CheckTime"] = System.DateTime.Now;
                    dt.Rows.Add(dr);
                    SQLiteHelper.SaveOneDataTable(dt);

                }

                // The TreatmentFiles row is written on a background task; TreatmentId is read when
                // the task runs.
                Task.Run(() =>
                {
                    var dtPics = SQLiteHelper.LoadDataTableFillSchema("TreatmentFiles");
                    DataRow drP = dtPics.NewRow();
                    drP["Id"] = id;
                    drP["TreatmentId"] = TreatmentId;
                    drP["cls"] = 1;
                    PictureId = Convert.ToInt64(id);
                    dtPics.Rows.Add(drP);
                    SQLiteHelper.SaveOneDataTable(dtPics);
                });
            }
            return picture;
        }

        /// <summary>
        /// Saves a picture received for a patient other than the one shown: the file goes under
        /// that patient's name and into the patient's treatment of today or a new one; nothing is
        /// listed.
        /// </summary>
        private MyPicture AddMypictureBack(Bitmap bmp, DataRow drP)
        {
            if (bmp == null)
            {
                return null;
            }
            var now = System.DateTime.Now;
            var picRootPath = now.ToString("yyyyMMdd");
            string id = now.ToString("yyyyMMddHHmmssf");
            string picFileFullPath = $"{PicRootPath}\\{picRootPath}\\{drP["Name"].ToString()}";
            if (!Directory.Exists(picFileFullPath))
            {
                Directory.CreateDirectory(picFileFullPath);
            }
            picFileFullPath = picFileFullPath + "\\" + id + ".jpg";
            bmp.Save(picFileFullPath.Replace('\\', '/'), ImageFormat.Jpeg);
            {
                // Today's treatment of this patient, comparing the date part of CheckTime with
                // date('now').
                var idToday = SQLiteHelper.ExecuteScalar("select id from  Treatment where  date(CheckTime)=date('now') and pid=" + drP["Id"]?.ToString(), null);
                if (idToday == DBNull.Value || idToday == null)
                {
                    idToday = id;
                    var dt = SQLiteHelper.LoadDataTableFillSchema("Treatment");
                    var dr = dt.NewRow();
                    dr["Id"] = id;
                    dr["PID"] = drP["ID"];
                    dr["Name"] = drP["Name"].ToString();
                    dr["Sex"] = drP["Sex"].ToString();
                    dr["Age"] = drP["Age"].ToString();
                    dr["Mobil"] = drP["Mobil"].ToString();
                    dr["CheckTime"] = System.DateTime.Now;
                    dt.Rows.Add(dr);
                    SQLiteHelper.SaveOneDataTable(dt);

                }

                Task.Run(() =>
                {
                    var dtPics = SQLiteHelper.LoadDataTableFillSchema("TreatmentFiles");
                    DataRow drFile = dtPics.NewRow();
                    drFile["Id"] = id;
                    drFile["TreatmentId"] = idToday;
                    drFile["cls"] = 1;
                    PictureId = Convert.ToInt64(id);
                    dtPics.Rows.Add(drFile);
                    SQLiteHelper.SaveOneDataTable(dtPics);
                });
            }
            return null;
        }

        private void pictureBoxSetting_Click(object sender, EventArgs e)
        {
            this.uiContextMenuStrip1.Show(MousePosition);//在当前鼠标的位置显示菜单
        }
        #region report

        //判断设计器是否关闭
        bool IsReportDesignClosing = false;
        /// <summary>
        /// Set when the designer starts closing, so the save raised by closing asks before storing.
        /// </summary>
        private void GlobalEvents_ClosingDesigner(object sender, System.ComponentModel.CancelEventArgs e)
        {
            IsReportDesignClosing = true;
        }

        private void GlobalEvents_SavingReportInDesigner(object sender, StiSavingObjectEventArgs e)
        {
            var rpt = sender as StiDesignerControl;
            // A save raised by closing asks only when the closing flag is set and the report
            // changed; without the flag it is stored directly.
            if (e.EventSource == StiSaveEventSource.Close)
            {

                if (IsReportDesignClosing)
                {
                    if (rpt.Report.IsModified)
                    {
                        if (System.Windows.Forms.MessageBox.Show(LoadResFromKey("printmode will saved"), LoadResFromKey("promt"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {

                            IsReportDesignClosing = false;
                            e.Processed = true;

                            SaveModeToDB(rpt);

                        }
                    }

                }
                else
                {
                    e.Processed = true;
                    SaveModeToDB(rpt);

                }
            }
            else if (e.EventSource == StiSaveEventSource.SaveAs)
            {
                // Save As is left to the designer.
                e.Processed = false;
            }
            else if (rpt.Report.IsModified)//用其它方式如：Ctrl-S来保存或另存为
            {
                e.Processed = true;
                SaveModeToDB(rpt);
            }
        }

        /// <summary>
        /// Writes the template into row 0 of m_printMode, so PrintOneTreatment must have loaded
        /// that table first.
        /// </summary>
        private void SaveModeToDB(StiDesignerControl stiDesignerControl1)
        {
            try
            {
                MemoryStream ms = new MemoryStream();
                stiDesignerControl1.Report.Save(ms);
                byte[] bytes = ms.ToArray();
                m_printMode.Rows[0]["Data"] = bytes;


                if (SQLiteHelper.SaveOneDataTable(m_printMode))
                {
                    System.Windows.Forms.MessageBox.Show(LoadResFromKey("printmode saved sucess"));
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
                Program.Loger.Error(exp);
            }
        }
        #endregion

        /// <summary>
        /// Loads the template once into static fields, fills the report from the treatment and its
        /// pictures, and runs the chosen operation; only Export returns something, the uploaded
        /// PDF's url.
        /// </summary>
        public async static Task<string> PrintOneTreatment(long id,List<long> picList,PrintOperation operation)
        {
            try
            {
                if (m_printMode == null)
                {
                    // Template row 1 serves zh-CN and row 2 every other language; a missing row is
                    // added empty, so the report starts blank.
                    int reportId = "zh-CN" == AppConfig.Lange.Key ? 1 : 2;
                    m_printMode = SQLiteHelper.QueryTable("select * from Printmodel where id=" + reportId, null, "Printmodel");
                    if (m_printMode.Rows.Count == 0)
                    {
                        var dr = m_printMode.NewRow();
                        dr["Id"] = reportId;
                        m_printMode.Rows.Add(dr);
                    }
                    var dr1 = m_printMode.Rows[0];
                    if (stiReport != null)
                    {
                        stiReport.Dispose();
                    }

                    stiReport = new StiReport();
                    if (dr1["Data"] != DBNull.Value)
                    {
                        stiReport.Load((byte[])dr1["Data"]);
                    }

                }
                DataTable dt = SQLiteHelper.QueryTable("select * from Treatment where id=" + id.ToString(), null, "Treatment");
                // At most 20 pictures, oldest first.
                DataTable dtPics = SQLiteHelper.QueryTable("select * from TreatmentFiles where TreatmentId=" + id.ToString() + " and cls=1 order by id  limit 0,20", null, "TreatmentFiles");
                if (dt.Rows.Count > 0)
                {
                    string name = dt.Rows[0]["Name"].ToString();
                    foreach (DataRow dr in dtPics.Rows)
                    {
                        string datestr = dr["Id"].ToString().Substring(0, 8);
                        string path = $"{PicRootPath}\\{datestr}\\{name}\\{dr["Id"]?.ToString()}.jpg";
                        if (File.Exists(path))
                        {
                            // An empty picList takes every picture; otherwise only the listed ids
                            // get their image bytes.
                            if (picList.Count > 0&&!picList.Contains(Convert.ToInt64(dr["id"])))
                            {
                                continue;
                            }
                            FileStream fs=    File.OpenRead(path);

                            int fileSize = (int)fs.Length;
                            byte[] buffer = new byte[fileSize];
                            fs.Read(buffer, 0, fileSize);
                            fs.Close();
                            dr["Pic"] = buffer;
                        }
                    }
                }
                // Rows without image bytes are removed, walking backwards so indexes stay valid.
                for (int i = dtPics.Rows.Count - 1; i >= 0; i--)
                {
                    DataRow dr = dtPics.Rows[i];
                    if (dr["pic"] == DBNull.Value)
                    dtPics.Rows.Remove(dr);
                }
                dtPics.AcceptChanges();
                DataSet ds = new DataSet("printDataSet");
                ds.Tables.Add(dt);
                ds.Tables.Add(dtPics);
                // The relation from the treatment's first column to TreatmentId nests the pictures
                // under their treatment in the report.
                ds.Relations.Add(new DataRelation("A", dt.Columns[0], dtPics.Columns["TreatmentId"]));
                stiReport.RegData("Treatments", ds);
                stiReport.RegData("SysParam", SysDatabase.SysParam);
                stiReport.RegData("T", SysDatabase.ToothLabel);
                if (operation == PrintOperation.Design)
                {
                    stiReport.Design();
                }
                else if (operation == PrintOperation.Print)
                {
                    stiReport.Render(false);
                    stiReport.Print(false);
                }
                else if (operation == PrintOperation.PrintView)
                {
                    stiReport.Render(false);
                    stiReport.Show();
                }
                else if (operation == PrintOperation.Export)
                {
                    stiReport.Render(false);
                    string gid = Guid.NewGuid().ToString();
                    string pdfFile = ExportPdfPath + "\\" + gid + ".pdf";
                    // The PDF gets a GUID name under ExportPdfPath, and the same GUID is its
                    // object key.
                    stiReport.ExportDocument(StiExportFormat.Pdf, pdfFile);
                    string url = string.Empty;
                    await Task.Run(() =>
                    {
                        OSS.AliyunOss.Instance.PutObject(OSS.AliyunOss.bucketName, gid, pdfFile);
                        url=    OSS.AliyunOss.Instance.getUrl(gid);
                    });
                    return url;
                }
 
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
                Program.Loger.Error(exp);
            }
            return string.Empty;
        }

        private static DataTable m_printMode = null;
        private static StiReport stiReport = null;
        public enum BitRate
        {
            _50kbit = 50 * 100,
            _100kbit = 100 * 100,
            _500kbit = 500 * 100,
            _1000kbit = 1000 * 1000,
            _2000kbit = 2000 * 1000,
            _3000kbit = 3000 * 1000
        }
        public enum PrintOperation
        {
            Design,
            Print,
            PrintView,
            Export
        }
        /// <summary>
        /// Reads the whole file into memory and copies it into a new Bitmap, so no handle stays
        /// open on the file; FileShare.ReadWrite allows reading a file another process holds open.
        /// Returns null when missing or unreadable.
        /// </summary>
        public static Bitmap ReadImageFile(string path)
        {
            try
            {
                if (!File.Exists(path))
                {
                    return null;
                }
                FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                int fileSize = (int)fs.Length;
                byte[] buffer = new byte[fileSize];
                fs.Read(buffer, 0, fileSize);
                fs.Close();
                using (Image imgPhoto = Image.FromStream(new MemoryStream(buffer)))
                    return new Bitmap(imgPhoto);
            }
            catch (Exception exp)
            {
             
                Program.Loger.Error(exp);
            }
            return null;
        }

        private void 套版设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The designer opens with the treatment of highest id, or id 0 when there is none.
            object maxTreatmentId = SQLiteHelper.ExecuteScalar("select max(id) from  Treatment", null);
            PrintOneTreatment(maxTreatmentId == DBNull.Value ? 0 : Convert.ToInt64(maxTreatmentId),new List<long>(),PrintOperation.Design);
            // Cleared so the next print reloads the template from the database.
            m_printMode = null;
        }

        private void 系统参数设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormSysParam formSysParam = new FormSysParam();
            formSysParam.ShowDialog();
        }

        /// <summary>
        /// An object, so null means no current treatment.
        /// </summary>
        object TreatmentId { get; set; }

        /// <summary>
        /// Null until a patient is chosen or a demo patient is created.
        /// </summary>
        object PID { get; set; }
        private PatientMgrForm mgrForm;
        private DataTable m_deviceList;
        private void roundButtonManager_Click(object sender, EventArgs e)
        {
            // The device list is saved before the dialog opens.
            SysDatabase.Device.Merge(m_deviceList, false, MissingSchemaAction.AddWithKey);
            SQLiteHelper.SaveOneDataTable(SysDatabase.Device);
            // The patient form is reused until disposed; a language change disposes it.
            if (mgrForm == null || mgrForm.IsDisposed)
            {
                mgrForm = new PatientMgrForm(PID);
            }
            int px = (this.bufferedTableLayoutLeftCenter.Width - mgrForm.Width) / 2;
            int py = (this.bufferedTableLayoutLeftCenter.Height - mgrForm.Height) / 2 + 100;
            mgrForm.Left = px;
            mgrForm.Top = py;
            if (mgrForm.ShowDialog() == DialogResult.OK)
            {

                // idToday decides below whether the current treatment stays open for new files.
                object idToday = SQLiteHelper.ExecuteScalar("select max(id) from  Treatment where  date(CheckTime)=date('now') and PID=" + mgrForm.SelectRow["Id"]?.ToString(), null);
                object id = SQLiteHelper.ExecuteScalar("select max(id) from  Treatment where   PID=" + mgrForm.SelectRow["Id"]?.ToString(), null);
                if (id == DBNull.Value)
                {
                    if (mgrForm.SelectRow["name"].ToString() == "demo")
                        id = SQLiteHelper.ExecuteScalar("select max(id) from  Treatment where  PID=" + mgrForm.SelectRow["Id"]?.ToString(), null);
                }
                // A patient without any treatment is shown with empty lists and no treatment.
                if (id == DBNull.Value)
                {
                    this.ClearOldData();
                    this.uiTextBoxName.Text = mgrForm.SelectRow["Name"].ToString();
                    this.uiTextBoxMobil.Text = mgrForm.SelectRow["Mobil"].ToString();
                    this.uiTextBoxAge.Text = mgrForm.SelectRow["Age"].ToString();
                    this.uiComboBoxSex.Text = mgrForm.SelectRow["Sex"].ToString();
                    this.pictureBoxPhoto.Image = null;
                    PID = mgrForm.SelectRow["Id"];
                    DeviceId = mgrForm.SelectRow["DeviceId"].ToString();
                    TreatmentId = null;
                }
                else if (!mgrForm.SelectRow["Id"].Equals(PID) && id != DBNull.Value)
                {
                    // Another patient with treatments loads the latest one; the patient already
                    // shown is not reloaded.
                    LoadData(Convert.ToInt64(id));

                }
                if (idToday == DBNull.Value)
                {
                    TreatmentId = null;
                }

                if (!AppConfig.IsNetVer)
                {
                    this.videoSourcePlayerCamera.BringToFront();
                }
      
            }
        }

        private void uiButtonPicPage_Click(object sender, EventArgs e)
        {
            this.uiButtonPicPage.FillColor = Color.White;
            this.uiButtonPicPage.ForeColor = Color.Blue;
            this.uiButtonVideoPage.FillColor = Color.FromArgb(19, 89, 185);
            this.uiButtonVideoPage.ForeColor = Color.White;
            this.uiFlowLayoutPanelPicture.BringToFront();
        }

        private void uiButtonVideoPage_Click(object sender, EventArgs e)
        {
            this.uiButtonPicPage.FillColor = Color.FromArgb(19, 89, 185);
            this.uiButtonPicPage.ForeColor = Color.White;
            this.uiButtonVideoPage.FillColor = Color.White;
            this.uiButtonVideoPage.ForeColor = Color.Blue;
            this.uiFlowLayoutPanelVideo.BringToFront();
        }

        private void imageButtonVideo_Click(object sender, EventArgs e)
        {
            OpenVideo();
        }

        private void VlcPlayerFile_VlcLibDirectoryNeeded(object sender, VlcLibDirectoryNeededEventArgs e)
        {
            e.VlcLibDirectory = new DirectoryInfo(Application.StartupPath);
        }
        #endregion

        private void labelMin_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        private void labelMax_Click(object sender, EventArgs e)
        {
            this.WindowState = this.WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
            this.labelMax.Image = (this.WindowState == FormWindowState.Normal ? Resources.Max : Resources.max1);
        }

        private void imageButtonRecordVideo_Click(object sender, EventArgs e)
        {
            CheckDevice();
            // Only the flag is toggled; the frame handler opens and closes the file.
            isRecording = !isRecording;

            SetRecordButtonState();
        }

        private void SetRecordButtonState()
        {
            if (isRecording)
            {
                this.imageButtonRecordVideo.BackColor = Color.Orange;
                this.imageButtonRecordVideo.ForeColor = Color.White;
            }
            else
            {
                this.imageButtonRecordVideo.BackColor = Color.Transparent;
                this.imageButtonRecordVideo.ForeColor = Color.Black;
            }
        }
        private VideState ScreenVideMode { get; set; }
        private void imageButtonMaxVideo_Click(object sender, EventArgs e)
        {
            // Full screen moves the camera and photo controls onto the form itself with the title
            // hidden; ExitFullScreen moves them back.
            this.bufferedPanelPicVlcContainer.Controls.Remove(this.videoSourcePlayerCamera);
            this.bufferedPanelPicVlcContainer.Controls.Remove(this.pictureBoxPhoto);
            this.bufferedPanelPicVlcContainer.Controls.Remove(this.picEditControl1);
            this.bufferedPanelPicVlcContainer.Controls.Remove(this.picCompareControl1);
            this.panelTitle.Visible = false;
            this.ScreenVideMode = VideState.Max;
            this.Controls.Add(this.videoSourcePlayerCamera);
            this.Controls.Add(this.pictureBoxPhoto);
            this.videoSourcePlayerCamera.BringToFront();
            // On a 4:3 screen the camera gets the whole primary screen.
            if (Is4_3Monitor)
            {
                this.videoSourcePlayerCamera.Height = Screen.PrimaryScreen.Bounds.Height;
                this.videoSourcePlayerCamera.Width = Screen.PrimaryScreen.Bounds.Width;
                this.videoSourcePlayerCamera.Top = (Screen.PrimaryScreen.Bounds.Height - videoSourcePlayerCamera.Height) / 2;
            }
            this.WindowState = FormWindowState.Maximized;
        }

        private bool Is4_3Monitor { get; set; }

        enum VideState
        {
            Normal,
            Max
        }

        enum VideRotateMode
        {
            Normal,
            Horizon,
            Vertic
        }
        private VideRotateMode VideRoteModeSelected { get; set; }
        private void imageButtonHorizon_Click(object sender, EventArgs e)
        {
            CheckDevice();
            // Horizontal and vertical mirroring exclude each other; a second press on the active
            // one returns to Normal.
            if (VideRoteModeSelected == VideRotateMode.Vertic)
            {
                this.imageButtonVertic.BackColor = Color.Transparent;
                this.imageButtonVertic.ForeColor = Color.Black;
            }
            if (VideRoteModeSelected == VideRotateMode.Horizon)
            {
                this.imageButtonHorizon.BackColor = Color.Transparent;
                this.imageButtonHorizon.ForeColor = Color.Black;
                this.VideRoteModeSelected = VideRotateMode.Normal;
            }
            else
            {

                this.imageButtonHorizon.BackColor = Color.Orange;
                this.imageButtonHorizon.ForeColor = Color.White;
                this.VideRoteModeSelected = VideRotateMode.Horizon;
            }

        }

        private void imageButtonVertic_Click(object sender, EventArgs e)
        {
            CheckDevice();
            if (VideRoteModeSelected == VideRotateMode.Horizon)
            {
                this.imageButtonHorizon.BackColor = Color.Transparent;
                this.imageButtonHorizon.ForeColor = Color.Black;
            }
            if (VideRoteModeSelected == VideRotateMode.Vertic)
            {
                this.imageButtonVertic.BackColor = Color.Transparent;
                this.imageButtonVertic.ForeColor = Color.Black;
                this.VideRoteModeSelected = VideRotateMode.Normal;
            }
            else
            {

                this.imageButtonVertic.BackColor = Color.Orange;
                this.imageButtonVertic.ForeColor = Color.White;
                this.VideRoteModeSelected = VideRotateMode.Vertic;
            }

        }

        private bool Is4Grid { get; set; }
        private void imageButton4Grid_Click(object sender, EventArgs e)
        {
            CheckDevice();
            this.Is4Grid = !this.Is4Grid;

            Set4GridButtonState();
        }

        private void Set4GridButtonState()
        {
            if (this.Is4Grid)
            {
                // Entering four-grid mode drops earlier captured quadrants and starts the camera
                // when it is stopped.
                this.Grid4Bitmaps.Clear();
                this.imageButton4Grid.BackColor = Color.Orange;
                this.imageButton4Grid.ForeColor = Color.White;
                if (!this.videoSourcePlayerCamera.IsRunning)
                {
                    this.OpenVideo();
                    return;
                }
                this.videoSourcePlayerCamera.BringToFront();
            }
            else
            {
                this.imageButton4Grid.BackColor = Color.Transparent;
                this.imageButton4Grid.ForeColor = Color.Black;
            }

        }
        private void uiComboBoxLanguage_MouseClick(object sender, MouseEventArgs e)
        {
            FormLang formLang = new FormLang();
            var sp = this.uiComboBoxLanguage.Parent.Parent.PointToScreen(new Point(this.uiComboBoxLanguage.Left, this.uiComboBoxLanguage.Top + this.uiComboBoxLanguage.Height));
            formLang.Left = sp.X;
            formLang.Top = sp.Y;
            formLang.Show();
        }

        private void OnInputLanguageChange(MulLang.Language language)
        {
            if (AppConfig.Lange != language)
            {
                ReloadRes(language);
                // The choice is saved to the lang setting of Obrovel.exe.config beside the
                // program, which the constructor reads at the next start.
                var config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = Application.StartupPath + "\\Obrovel.exe.config" }, ConfigurationUserLevel.None);
                config.AppSettings.Settings["lang"].Value = language.Key;
                config.Save();
                // The patient form is rebuilt on next use so it shows the new texts.
                if (mgrForm != null && !mgrForm.IsDisposed)
                {
                    mgrForm.Dispose();
                    mgrForm = null;
                }
                SetHintToToolButtons();
                TimeStr = LoadResFromKey("time");
            }

        }

        private void ReloadRes(MulLang.Language language)
        {
            this.uiComboBoxLanguage.Text = language.Dec;
            AppConfig.Lange = language;

            // zh-CN uses 11 pt and every other language 9 pt; the labels and buttons below copy
            // labelAge's font.
            if (language.Key == "zh-CN")
            {
                this.labelAge.Font = new System.Drawing.Font("微软雅黑", 11f);
            }
            else
            {
                this.labelAge.Font = new System.Drawing.Font("微软雅黑", 9f);
            }

            this.deviceListControl1.LoadRes();
            // New device rows take these defaults; existing rows keep their old texts.
            this.m_deviceList.Columns["DoIt"].DefaultValue = LoadResFromKey("doit");
            this.m_deviceList.Columns["Look"].DefaultValue = LoadResFromKey("queryImg");
            this.m_deviceList.Columns["Dir"].DefaultValue = LoadResFromKey("imgdir");

            this.labelAge.Text = LoadResFromKey("LabAge");
            this.labelName.Text = LoadResFromKey("LabName");
            this.labelSex.Text = LoadResFromKey("LabSex");
            this.labelTel.Text = LoadResFromKey("LabPhone");

            this.imageButtonVideo.Text = LoadResFromKey("BtnPre");
            this.imageButtonRecordVideo.Text = LoadResFromKey("BtnRecord");
            this.imageButtonTakephoto.Text = LoadResFromKey("BtnSnapshot");
            this.imageButtonCompare.Text = LoadResFromKey("BtnFocusMark");
            this.imageButton4Grid.Text = LoadResFromKey("BtnFourSrceen");
            this.uiButtonPicPage.Text = LoadResFromKey("TBImageHeader");
            this.uiButtonVideoPage.Text = LoadResFromKey("TBVideoHeader");
            this.roundButtonManager.Text = LoadResFromKey("TreatmentManagerTittle");
            this.imageButtonHorizon.Text = LoadResFromKey("HorizonImg");
            this.imageButtonVertic.Text = LoadResFromKey("VerticImg");
            this.imageButtonMaxVideo.Text = LoadResFromKey("MaxVideo");
            this.imageButtonEditPic.Text = LoadResFromKey("EditPic");
            this.Text = LoadResFromKey("soft name");
            this.关于ToolStripMenuItem.Text = LoadResFromKey("about soft");
            this.套版设置ToolStripMenuItem.Text = LoadResFromKey("printmodelset");
            this.系统参数设置ToolStripMenuItem.Text = LoadResFromKey("base data set");
            this.导入影像ToolStripMenuItem.Text = LoadResFromKey("ImportImg");

            this.检查报告模板ToolStripMenuItem.Text = LoadResFromKey("rpttemp");
            this.关于ToolStripMenuItem.Text = LoadResFromKey("about soft");
            this.套版设置ToolStripMenuItem.Text = LoadResFromKey("printmodelset");
            this.无线模式ToolStripMenuItem.Text = LoadResFromKey("netmode");

            ToolSearch.Text = LoadResFromKey("searchdevice");
            ToolPushScreen.Text = LoadResFromKey("pushscreen");
            ToolPushCurr.Text = LoadResFromKey("pushcurrent");
            ToolSet.Text = LoadResFromKey("config");
            ToolDevice.Text = LoadResFromKey("device");
            ToolPushFile.Text = LoadResFromKey("pushfile");
            this.labelName.Font = this.labelAge.Font;
            this.labelSex.Font = this.labelAge.Font;
            this.labelTel.Font = this.labelAge.Font;
            this.imageButtonVideo.Font = this.labelAge.Font;
            this.imageButtonRecordVideo.Font = this.labelAge.Font;
            this.imageButtonTakephoto.Font = this.labelAge.Font;
            this.imageButtonCompare.Font = this.labelAge.Font;
            this.imageButton4Grid.Font = this.labelAge.Font;
            this.uiButtonPicPage.Font = this.labelAge.Font;
            this.uiButtonVideoPage.Font = this.labelAge.Font;
            this.roundButtonManager.Font = this.labelAge.Font;
            this.uiTextBoxName.Font = this.labelAge.Font;
            this.uiComboBoxSex.Font = this.labelAge.Font;
            this.uiTextBoxMobil.Font = this.labelAge.Font;
            this.uiTextBoxAge.Font = this.labelAge.Font;
            this.imageButtonMaxVideo.Font = this.labelAge.Font;
            this.imageButtonHorizon.Font = this.labelAge.Font;
            this.imageButtonVertic.Font = this.labelAge.Font;
            this.imageButtonEditPic.Font = this.labelAge.Font;
            this.picCompareControl1.OnInputLanguageChange(language);
            this.picEditControl1.OnInputLanguageChange(language);
        }
        public static LanguageChangedHander LangChanged = null;
        public static string LoadResFromKey(string key)
        {
            // The resource table is keyed by resource key, with one column per language key; an
            // unknown key gives an empty string.
            var dr = AppConfig.LanguageResuorceData.Rows.Find(key);
            if (dr != null)
            {
                return dr[AppConfig.Lange.Key].ToString();
            }
            return string.Empty;
        }

        public delegate void LanguageChangedHander(MulLang.Language language);

        private void 关于ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutForm dlg = new AboutForm();
            dlg.ShowDialog();
        }

        private void PicCompareControl1_OnClosed()
        {
            // Leaving comparison returns to the live view, or to the device list in the network
            // version.
            if (!AppConfig.IsNetVer)
            {
                OpenVideo();
                return;
            }
            ToolDevice_Click(ToolDevice, new EventArgs());
        }

        private void EditPic_OnSaved(Bitmap img)
        {
            var box = AddMypicture(img, this.uiTextBoxName.Text);
            // No box while a four-grid photo still waits for its other parts.
            if (box != null)
            {
                PictureBox_OnSelected(box, new EventArgs());
            }
        }

        private void imageButtonEditPic_Click(object sender, EventArgs e)
        {
            // Editing starts only from Photo mode with a photo shown; PhotoEdit mode then blocks
            // key commands.
            if (this.UserModel == MainUserModel.Photo)
            {
                if (this.pictureBoxPhoto.Image == null)
                {
                    System.Windows.Forms.MessageBox.Show(LoadResFromKey("please select pic"));
                    return;
                }
                this.UserModel = MainUserModel.PhotoEdit;
                picEditControl1.Dock = DockStyle.Fill;
                picEditControl1.ClearHisDraws();
                picEditControl1.Show();
                picEditControl1.ToothPic = this.pictureBoxPhoto.Image as Bitmap;
                picEditControl1.BringToFront();
            }
        }

        private void imageButtonCompare_Click(object sender, EventArgs e)
        {
            // Toggles comparison; leaving it clears the compared pictures.
            if (this.UserModel == MainUserModel.PhotoCompare)
            {
                this.UserModel = MainUserModel.Photo;
                picCompareControl1.ClearPics();
                picCompareControl1.SendToBack();

            }
            else
            {
                this.UserModel = MainUserModel.PhotoCompare;
                picCompareControl1.Dock = DockStyle.Fill;
                picCompareControl1.Show();
                picCompareControl1.BringToFront();
            }

        }

        private void videoSourcePlayerCamera_DoubleClick(object sender, EventArgs e)
        {
            if (this.ScreenVideMode == VideState.Max)
            {
                ExitFullScreen();
            }
        }

        private void uiButtonPicPage_MouseDown(object sender, MouseEventArgs e)
        {
            // A right click opens Explorer at today's folder of the shown patient, or at the
            // picture root when that folder does not exist.
            if (e.Button == MouseButtons.Right)
            {
                ProcessStartInfo i = new ProcessStartInfo("Explorer.exe");
                DateTime now = System.DateTime.Now;
                var picRootPath = now.ToString("yyyyMMdd");
                string id = now.ToString("yyyyMMddHHmmssf");
                string picFileFullPath = $"{PicRootPath}\\{picRootPath}\\{uiTextBoxName.Text}";
                if (Directory.Exists(picFileFullPath))
                {
                    i.Arguments = "\"" + picFileFullPath + "\"";
                }
                else
                {
                    i.Arguments = "\"" + PicRootPath + "\"";
                }
                Process.Start(i);
            }
        }

        private void uiButtonVideoPage_MouseDown(object sender, MouseEventArgs e)
        {
            // A right click opens Explorer at today's video folder, or at the video root when it
            // does not exist.
            if (e.Button == MouseButtons.Right)
            {
                ProcessStartInfo i = new ProcessStartInfo("Explorer.exe");
                DateTime now = System.DateTime.Now;
                var picRootPath = now.ToString("yyyyMMdd");
                string picFileFullPath = $"{VideoRootPath}\\{picRootPath}\\";
                if (Directory.Exists(picFileFullPath))
                {
                    i.Arguments = "\"" + picFileFullPath.TrimEnd('\\') + "\"";
                }
                else
                {
                    i.Arguments = "\"" + VideoRootPath + "\"";
                }
                Process.Start(i);
            }
        }

        private void 导入影像ToolStripMenuItem_Click(object sender, EventArgs e)
        {

            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Multiselect = true;
            openFileDialog.Filter = "图片文件(*.png;*.jpg)|*.png;*.jpg";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                foreach (var itm in openFileDialog.FileNames)
                {
                    Bitmap bmp = MainForm.ReadImageFile(itm);
                    AddMypicture(bmp, uiTextBoxName.Text);
                    // Ids are the time to a tenth of a second; the next file waits for a new one.
                    Thread.Sleep(100);
                }

            }
        }

        private void 无线模式ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The network version swaps the camera buttons for the device buttons in the 3 x 2
            // toolbar grid and shows the device list; otherwise the camera buttons return and the
            // live view opens.
            if (AppConfig.IsNetVer)
            {
                this.bufferedTableLayoutToolIcon.Controls.Remove(this.imageButtonVideo);
                this.bufferedTableLayoutToolIcon.Controls.Remove(this.imageButtonTakephoto);
                this.bufferedTableLayoutToolIcon.Controls.Remove(this.imageButtonRecordVideo);
                this.bufferedTableLayoutToolIcon.Controls.Remove(this.imageButton4Grid);
                this.bufferedTableLayoutToolIcon.Controls.Remove(this.imageButtonHorizon);
                this.bufferedTableLayoutToolIcon.Controls.Remove(this.imageButtonVertic);
                this.panelToolIconContain.Controls.Clear();
                this.bufferedTableLayoutToolIcon.Controls.Add(this.ToolSearch, 0, 0);
                this.bufferedTableLayoutToolIcon.Controls.Add(this.ToolDevice, 1, 0);
                this.bufferedTableLayoutToolIcon.Controls.Add(this.ToolSet, 2, 0);
                this.bufferedTableLayoutToolIcon.Controls.Add(this.ToolPushScreen, 0, 1);
                this.bufferedTableLayoutToolIcon.Controls.Add(this.ToolPushCurr, 1, 1);
                this.bufferedTableLayoutToolIcon.Controls.Add(this.ToolPushFile, 2, 1);
                this.ToolSearch.Dock = DockStyle.Fill;
                this.ToolSet.Dock = DockStyle.Fill;
                this.ToolDevice.Dock = DockStyle.Fill;
                this.ToolPushScreen.Dock = DockStyle.Fill;
                this.ToolPushCurr.Dock = DockStyle.Fill;
                this.ToolPushFile.Dock = DockStyle.Fill;
                this.deviceListControl1.Dock = DockStyle.Fill;
                this.deviceListControl1.BringToFront();
                UserModel = MainUserModel.DeviceList;
            }
            else
            {
                this.bufferedTableLayoutToolIcon.Controls.Remove(this.ToolSearch);
                this.bufferedTableLayoutToolIcon.Controls.Remove(this.ToolDevice);
                this.bufferedTableLayoutToolIcon.Controls.Remove(this.ToolSet);
                this.bufferedTableLayoutToolIcon.Controls.Remove(this.ToolPushScreen);
                this.bufferedTableLayoutToolIcon.Controls.Remove(this.ToolPushCurr);
                this.bufferedTableLayoutToolIcon.Controls.Remove(this.ToolPushFile);
                this.bufferedTableLayoutToolIcon.Controls.Add(this.imageButtonVideo, 0, 0);
                this.bufferedTableLayoutToolIcon.Controls.Add(this.imageButtonTakephoto, 1, 0);
                this.bufferedTableLayoutToolIcon.Controls.Add(this.imageButtonRecordVideo, 2, 0);
                this.bufferedTableLayoutToolIcon.Controls.Add(this.imageButton4Grid, 0, 1);
                this.bufferedTableLayoutToolIcon.Controls.Add(this.imageButtonHorizon, 1, 1);
                this.bufferedTableLayoutToolIcon.Controls.Add(this.imageButtonVertic, 2, 1);

                this.deviceListControl1.SendToBack();
                this.pictureBoxPhoto.BringToFront();
                OpenVideo();
            }

            var config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = Application.StartupPath+ "\\Obrovel.exe.config" }, ConfigurationUserLevel.None);
            // RunMode is stored as "1" when the menu item is checked, else "0".
            config.AppSettings.Settings["RunMode"].Value = this.无线模式ToolStripMenuItem.Checked ? "1" : "0";
            config.Save();
        }

        private async void ToolSearch_Click(object sender, EventArgs e)
        {
            // The button stays disabled while the search runs on a background task; devices marked
            // AutoConn are connected within the same task.
            ToolSearch.Enabled = false;
            FormWait waitform = new FormWait();
            int px = (this.bufferedTableLayoutLeftCenter.Width - waitform.Width) / 2;
            int py = (this.bufferedTableLayoutLeftCenter.Height - waitform.Height) / 2;
            waitform.Left = px;
            waitform.Top = py;
            waitform.Show();
            this.deviceListControl1.Dock = DockStyle.Fill;
            this.deviceListControl1.BringToFront();
            UserModel = MainUserModel.DeviceList;
            await Task.Run(() =>
            {
                DeviceMgr.Instance.Search();
                foreach (var device in DeviceMgr.Instance.DeviceMapList.Values)
                {
                    if (device.AutoConn)
                    {
                        device.Connect();
                    }
                }
            });
            ToolSearch.Enabled = true;
            waitform.Close();
        }

        private void Instance_OnDeviceFound(DeviceMgr.Device device)
        {
            // The bound device table is changed only on the UI thread.
            this.BeginInvoke(new Action(() =>
            {
                DataRow dr = m_deviceList.Rows.Find(device.DeviceId);
                bool isNewRow = dr == null;
                if (dr == null)
                {
                    dr = m_deviceList.NewRow();
                }

                dr["DeviceId"] = device.DeviceId;
                dr["DeviceName"] = device.DeviceId;
                dr["AutoConn"] = device.AutoConn;
                if (isNewRow)
                {
                    m_deviceList.Rows.Add(dr);
                }
                // A known device's saved settings override the found values; an unknown device
                // gets a new saved row.
                DataRow dr1 = SysDatabase.Device.Rows.Find(dr["DeviceId"]);
                if (dr1 != null)
                {
                    dr["DeviceName"] = dr1["DeviceName"];
                    dr["AutoConn"] = dr1["AutoConn"];
                    dr["IsDefaultDevice"] = dr1["IsDefaultDevice"];
                    // A missing AutoConn value counts as false.
                    device.AutoConn = dr1["AutoConn"] != DBNull.Value && Convert.ToBoolean(dr1["AutoConn"]);
                }
                else
                {
                    DataRow dr2 = SysDatabase.Device.NewRow();
                    dr2["DeviceId"] = device.DeviceId;
                    dr2["DeviceName"] = device.DeviceId;
                    dr2["AutoConn"] = device.AutoConn;
                    SysDatabase.Device.Rows.Add(dr2);
                }
            }));
        }

        private void DeviceListControl1_OnButtonClick(object sender, DataGridViewCellEventArgs e)
        {
            // Row -1 is the header row.
            if(e.RowIndex==-1)
            {
                return;
            }
            // Column indexes follow InitDevieList: 4 is DoIt, 5 Look, 6 Dir, 7 PushImg.
            if (e.ColumnIndex == 4)
            {
                DataRow dr = this.m_deviceList.Rows[e.RowIndex];
                var devid = dr["DeviceId"].ToString();
                // DoIt shows the action, so a row reading Disconnet is connected and the click
                // disconnects it.
                if (dr["DoIt"].ToString() == LoadResFromKey("Disconnet"))
                {
                    DeviceMgr.Instance.DeviceMapList[devid].Disconnect();
                    return;
                }
                else
                {
                    DeviceMgr.Instance.DeviceMapList[devid].Connect();
                    return;
                }
            }
            else if (e.ColumnIndex == 5)
            {
                var devid = this.m_deviceList.Rows[e.RowIndex]["DeviceId"].ToString();
                LoadDataByDeviceID(devid);
            }
            else if (e.ColumnIndex == 6)
            {
                var devid = this.m_deviceList.Rows[e.RowIndex]["DeviceId"].ToString();
                ProcessStartInfo i = new ProcessStartInfo("Explorer.exe");
                var dirtPath = Application.StartupPath + "\\" + devid;
                if (Directory.Exists(dirtPath))
                {
                    i.Arguments = "\"" + dirtPath + "\"";
                }
                else
                {
                    i.Arguments = "\"" + PicRootPath + "\"";
                }
                Process.Start(i);
            }
            else if (e.ColumnIndex == 7)
            {
                this.WindowState = FormWindowState.Minimized;
                var devid = this.m_deviceList.Rows[e.RowIndex]["DeviceId"].ToString();
                // The window is minimized before the screenshot; OnGetJpg restores it once the
                // device has the file.
                Image image = PushDesktop.GetScreenImg();
                if (image != null)
                {
                    if (!Directory.Exists(devid + "/Temp"))
                    {
                        Directory.CreateDirectory(devid + "/Temp");
                    }
                    // Names have one-second resolution; the WaitPushFiles entry "/devid/Temp/name"
                    // has the form OnGetJpg receives as url.
                    string FName = ("Temp/" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg");
                    string filename = devid + "/" + FName;
                    WaitPushFiles.Add("/" + filename);
                    image.Save(filename, ImageFormat.Jpeg);
                    DeviceMgr.Instance.DeviceMapList[devid].Push(FName);
                }
            }
        }

        DataRow GetCurrentDevice()
        {
            // The selected row, else the only row when exactly one exists, else null.
            if (this.deviceListControl1.SelectedIndex >= 0)
            {
                return this.m_deviceList.Rows[this.deviceListControl1.SelectedIndex];
            }
            else if (this.m_deviceList.Rows.Count == 1)
            {
                return this.m_deviceList.Rows[0];
            }
            return null;
        }
        private void ToolPushScreen_Click(object sender, EventArgs e)
        {
            var dr = GetCurrentDevice();
            if (dr == null)
            {
                MessageBox.Show(LoadResFromKey("firstselectD"));
                return;
            }
            var devid = dr["DeviceId"].ToString();
            // Only a connected device, one whose row reads Disconnet, gets a push.
            if (dr["DoIt"].ToString() == LoadResFromKey("Disconnet"))
            {
                if (!Directory.Exists(devid + "/Temp"))
                {
                    Directory.CreateDirectory(devid + "/Temp");
                }
                this.WindowState = FormWindowState.Minimized;
                // CaptureForm supplies the image; without one nothing is pushed.
                CaptureForm form = new CaptureForm();
                form.ShowDialog();
                if (form.Image != null)
                {
                    if (!Directory.Exists(devid + "/Temp"))
                    {
                        Directory.CreateDirectory(devid + "/Temp");
                    }
                    string FName = ("Temp/" + System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg");
                    string filename = devid + "/" + FName;
                    WaitPushFiles.Add("/" + filename);
                    form.Image.Save(filename, ImageFormat.Jpeg);
                    DeviceMgr.Instance.DeviceMapList[devid].Push(FName);
                }
                form.Dispose();
                this.WindowState = FormWindowState.Normal;
            }
        }

        private void Instance_OnConnecFailed(DeviceMgr.Device device, string err)
        {
            this.BeginInvoke((Action)(() =>
            {
                DataRow dr = m_deviceList.Rows.Find(device.DeviceId);
                if (dr != null)
                {
                    dr["Status"] = Resources.wireless;
                    dr["ConnInfo"] = LoadResFromKey("failed") + err;
                    dr["DoIt"] = LoadResFromKey("Disconnet");
                }
            }));
        }

        private void Instance_OnDeviceConnected(DeviceMgr.Device device)
        {
            this.BeginInvoke((Action)(() =>
            {
                DataRow dr = m_deviceList.Rows.Find(device.DeviceId);
                if (dr != null)
                {
                    dr["Status"] = Resources.wireless;
                    dr["ConnInfo"] = LoadResFromKey("connectedOk");
                    dr["DoIt"] = LoadResFromKey("Disconnet");
                }
            }));
        }

        private void Instance_OnDeviceDisconnected(DeviceMgr.Device device)
        {
            // Skipped before the window handle exists, since BeginInvoke needs it.
            if (this.IsHandleCreated)
                this.BeginInvoke((Action)(() =>
                {
                    DataRow dr = m_deviceList.Rows.Find(device.DeviceId);
                    if (dr != null)
                    {
                        dr["Status"] = Resources.无线网络;
                        dr["DoIt"] = LoadResFromKey("doit");
                        dr["ConnInfo"] = LoadResFromKey("disconnected");
                    }
                }));
        }

        void InitDevieList()
        {

            m_deviceList = new DataTable("Device");
            m_deviceList.Columns.Add("DeviceId", typeof(string));
            m_deviceList.Columns.Add("DeviceName", typeof(string));
            m_deviceList.Columns.Add("Status", typeof(Bitmap));
            m_deviceList.Columns.Add("AutoConn", typeof(bool));
            m_deviceList.Columns.Add("DoIt", typeof(string));
            m_deviceList.Columns.Add("Look", typeof(string));
            m_deviceList.Columns.Add("Dir", typeof(string));
            m_deviceList.Columns.Add("PushImg", typeof(Bitmap));
            m_deviceList.Columns.Add("ConnInfo", typeof(string));
            m_deviceList.Columns.Add("IsDefaultDevice", typeof(bool));
            m_deviceList.Columns["Status"].DefaultValue = Resources.无线网络;
            m_deviceList.Columns["DoIt"].DefaultValue = LoadResFromKey("doit");
            m_deviceList.Columns["Look"].DefaultValue = LoadResFromKey("queryImg");
            m_deviceList.Columns["Dir"].DefaultValue = LoadResFromKey("imgdir");
            m_deviceList.Columns["PushImg"].DefaultValue = Resources.推送小;
            // DeviceId is the key, so Rows.Find and Merge match rows by it.
            m_deviceList.PrimaryKey = new DataColumn[] { m_deviceList.Columns["DeviceId"] };
        }

        private void ToolDevice_Click(object sender, EventArgs e)
        {
            this.deviceListControl1.Dock = DockStyle.Fill;
            this.deviceListControl1.BringToFront();
            UserModel = MainUserModel.DeviceList;
        }

        private void ToolSet_Click(object sender, EventArgs e)
        {
            FormConfig form = new FormConfig();
            form.ShowDialog();
        }

        private void ToolPushCurr_Click(object sender, EventArgs e)
        {
            var dr = GetCurrentDevice();
            if (dr == null)
            {
                MessageBox.Show(LoadResFromKey("firstselectD"));
                return;
            }
            // A shown photo is required; its path in Tag names nothing in the pushed file, which
            // takes a time name.
            if (this.pictureBoxPhoto.Image == null)
            {
                MessageBox.Show(LoadResFromKey("PleaseInBrowser"));
                return;
            }
            var devid = dr["DeviceId"].ToString();
            if (dr["DoIt"].ToString() == LoadResFromKey("Disconnet"))
            {
                if (!Directory.Exists(devid + "/Temp"))
                {
                    Directory.CreateDirectory(devid + "/Temp");
                }
                var name = Path.GetFileName(pictureBoxPhoto.Tag.ToString());
                var filename = System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg";

                // Same sizes as screen pushes, 1536 x 864 for PushType 0 and 1280 x 1024
                // otherwise, stretched without keeping the aspect ratio.
                Bitmap bitmap = AppConfig.PushType == 0 ? new Bitmap(pictureBoxPhoto.Image, 1536, 864) : new Bitmap(pictureBoxPhoto.Image, 1280, 1024);
                bitmap.Save(Application.StartupPath + "\\" + devid + "\\temp\\" + filename, ImageFormat.Jpeg);
                string FName = "Temp/" + filename;
                var itemFName = devid + "/" + FName;
                WaitPushFiles.Add("/" + itemFName);
                DeviceMgr.Instance.DeviceMapList[devid].Push(FName);
            }
        }

        private void Instance_OnDeviceReceivedJpg(string deviceId, string fullPathName)
        {
            // Pictures from devices missing from the saved device table are ignored.
            if (SysDatabase.Device.Rows.Find(deviceId) != null)
            {
                Bitmap bmp = ReadImageFile(fullPathName);
                // A picture from the current patient's device is added to the list; one from
                // another device goes to the patient bound to that device, and is dropped when
                // there is none.
                if (this.DeviceId == deviceId)
                {
                    this.BeginInvoke(new Action(() =>
                    {
                        this.AddMypicture(bmp, this.uiTextBoxName.Text);
                    }));
                }
                else
                {
                    // Quotes are doubled so the device id stays a single SQL string literal.
                    DataTable patient = SQLiteHelper.QueryTable("select * from Patient where deviceId='" + deviceId.Replace("'", "''") + "'", null, "Patient");
                    if (patient.Rows.Count > 0)
                    {
                        this.BeginInvoke(new Action(() =>
                        {
                            this.AddMypictureBack(bmp, patient.Rows[0]);
                        }));
                    }
                }
            }
        }

        private void ToolPushFile_Click(object sender, EventArgs e)
        {
            var dr = GetCurrentDevice();
            if (dr == null)
            {
                MessageBox.Show(LoadResFromKey("firstselectD"));
                return;
            }

            var devid = dr["DeviceId"].ToString();
            if (dr["DoIt"].ToString() == LoadResFromKey("Disconnet"))
            {
                if (!Directory.Exists(devid + "/Temp"))
                {
                    Directory.CreateDirectory(devid + "/Temp");
                }
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = LoadResFromKey("ImgFile") + "(*.jpg)|*.jpg";
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    var filename = System.DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg";
                    // The chosen file is resized to the push size, and both images are released
                    // before pushing.
                    var img=    Image.FromFile(openFileDialog.FileName);
                    Bitmap bitmap = AppConfig.PushType == 0 ? new Bitmap(img, 1536, 864) : new Bitmap(img, 1280, 1024);
                    bitmap.Save(Application.StartupPath + "\\" + devid + "\\temp\\" + filename, ImageFormat.Jpeg);
                    img.Dispose();
                    bitmap.Dispose();
                    string FName = "Temp/" + filename;
                    var itemFName = devid + "/" + FName;
                    WaitPushFiles.Add("/" + itemFName);
                    DeviceMgr.Instance.DeviceMapList[devid].Push(FName);
                }
            }
        }

        private void 检查报告模板ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormTreatTemplate treatTemplate = new FormTreatTemplate();
            treatTemplate.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.panelTitle = new System.Windows.Forms.Panel();
            this.labelMax = new System.Windows.Forms.Label();
            this.roundButtonManager = new Sunny.UI.UIButton();
            this.pictureBoxSetting = new System.Windows.Forms.PictureBox();
            this.uiContextMenuStrip1 = new Sunny.UI.UIContextMenuStrip();
            this.系统参数设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.检查报告模板ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.套版设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.无线模式ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导入影像ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.关于ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uiComboBoxSex = new System.Windows.Forms.Label();
            this.uiTextBoxMobil = new System.Windows.Forms.Label();
            this.uiTextBoxAge = new System.Windows.Forms.Label();
            this.uiComboBoxLanguage = new Sunny.UI.UIComboBox();
            this.uiTextBoxName = new System.Windows.Forms.Label();
            this.labelClose = new System.Windows.Forms.Label();
            this.labelMin = new System.Windows.Forms.Label();
            this.labelTel = new System.Windows.Forms.Label();
            this.labelAge = new System.Windows.Forms.Label();
            this.labelSex = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.bufferedTableLayoutMain = new ObroVel.WinFormCtl.BufferedTableLayout();
            this.bufferedTableLayoutRight = new ObroVel.WinFormCtl.BufferedTableLayout();
            this.bufferedTableLayoutToolIcon = new ObroVel.WinFormCtl.BufferedTableLayout();
            this.imageButtonVideo = new ObroVel.WinFormCtl.ImageButton();
            this.imageButtonHorizon = new ObroVel.WinFormCtl.ImageButton();
            this.imageButtonVertic = new ObroVel.WinFormCtl.ImageButton();
            this.imageButtonMaxVideo = new ObroVel.WinFormCtl.ImageButton();
            this.imageButton4Grid = new ObroVel.WinFormCtl.ImageButton();
            this.imageButtonCompare = new ObroVel.WinFormCtl.ImageButton();
            this.imageButtonRecordVideo = new ObroVel.WinFormCtl.ImageButton();
            this.imageButtonTakephoto = new ObroVel.WinFormCtl.ImageButton();
            this.imageButtonEditPic = new ObroVel.WinFormCtl.ImageButton();
            this.bufferedTableLayout2 = new ObroVel.WinFormCtl.BufferedTableLayout();
            this.uiButtonVideoPage = new Sunny.UI.UIButton();
            this.uiButtonPicPage = new Sunny.UI.UIButton();
            this.bufferedPanelRightBottom = new ObroVel.WinFormCtl.BufferedPanel();
            this.uiFlowLayoutPanelVideo = new Sunny.UI.UIFlowLayoutPanel();
            this.uiFlowLayoutPanelPicture = new Sunny.UI.UIFlowLayoutPanel();
            this.bufferedTableLayoutLeftCenter = new ObroVel.WinFormCtl.BufferedTableLayout();
            this.bufferedPanelPicVlcContainer = new ObroVel.WinFormCtl.BufferedPanel();
            this.deviceListControl1 = new ObroVel.UserControls.DeviceListControl();
            this.panelToolIconContain = new System.Windows.Forms.Panel();
            this.ToolPushFile = new ObroVel.WinFormCtl.ImageButton();
            this.ToolPushCurr = new ObroVel.WinFormCtl.ImageButton();
            this.ToolDevice = new ObroVel.WinFormCtl.ImageButton();
            this.ToolSet = new ObroVel.WinFormCtl.ImageButton();
            this.ToolPushScreen = new ObroVel.WinFormCtl.ImageButton();
            this.ToolSearch = new ObroVel.WinFormCtl.ImageButton();
            this.vlcControlHisMp4 = new Vlc.DotNet.Forms.VlcControl();
            this.picCompareControl1 = new PicCompareControl();
            this.picEditControl1 = new PicEditControl();
            this.videoSourcePlayerCamera = new AForge.Controls.VideoSourcePlayer();
            this.pictureBoxPhoto = new System.Windows.Forms.PictureBox();
            this.panelTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSetting)).BeginInit();
            this.uiContextMenuStrip1.SuspendLayout();
            this.bufferedTableLayoutMain.SuspendLayout();
            this.bufferedTableLayoutRight.SuspendLayout();
            this.bufferedTableLayoutToolIcon.SuspendLayout();
            this.bufferedTableLayout2.SuspendLayout();
            this.bufferedPanelRightBottom.SuspendLayout();
            this.bufferedTableLayoutLeftCenter.SuspendLayout();
            this.bufferedPanelPicVlcContainer.SuspendLayout();
            this.panelToolIconContain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.vlcControlHisMp4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPhoto)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTitle
            // 
            this.panelTitle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(89)))), ((int)(((byte)(185)))));
            this.panelTitle.Controls.Add(this.labelMax);
            this.panelTitle.Controls.Add(this.roundButtonManager);
            this.panelTitle.Controls.Add(this.pictureBoxSetting);
            this.panelTitle.Controls.Add(this.uiComboBoxSex);
            this.panelTitle.Controls.Add(this.uiTextBoxMobil);
            this.panelTitle.Controls.Add(this.uiTextBoxAge);
            this.panelTitle.Controls.Add(this.uiComboBoxLanguage);
            this.panelTitle.Controls.Add(this.uiTextBoxName);
            this.panelTitle.Controls.Add(this.labelClose);
            this.panelTitle.Controls.Add(this.labelMin);
            this.panelTitle.Controls.Add(this.labelTel);
            this.panelTitle.Controls.Add(this.labelAge);
            this.panelTitle.Controls.Add(this.labelSex);
            this.panelTitle.Controls.Add(this.labelName);
            this.panelTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTitle.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.panelTitle.Location = new System.Drawing.Point(0, 0);
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Size = new System.Drawing.Size(1486, 47);
            this.panelTitle.TabIndex = 0;
            // 
            // labelMax
            // 
            this.labelMax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelMax.AutoSize = true;
            this.labelMax.BackColor = System.Drawing.Color.Transparent;
            this.labelMax.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelMax.Image = global::ObroVel.Properties.Resources.Max;
            this.labelMax.Location = new System.Drawing.Point(1417, 10);
            this.labelMax.Name = "labelMax";
            this.labelMax.Size = new System.Drawing.Size(33, 20);
            this.labelMax.TabIndex = 23;
            this.labelMax.Text = "      ";
            this.labelMax.Click += new System.EventHandler(this.labelMax_Click);
            // 
            // roundButtonManager
            // 
            this.roundButtonManager.Cursor = System.Windows.Forms.Cursors.Hand;
            this.roundButtonManager.FillColor = System.Drawing.Color.White;
            this.roundButtonManager.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.roundButtonManager.ForeColor = System.Drawing.Color.Blue;
            this.roundButtonManager.Location = new System.Drawing.Point(701, 10);
            this.roundButtonManager.MinimumSize = new System.Drawing.Size(1, 1);
            this.roundButtonManager.Name = "roundButtonManager";
            this.roundButtonManager.Radius = 8;
            this.roundButtonManager.Size = new System.Drawing.Size(127, 31);
            this.roundButtonManager.Style = Sunny.UI.UIStyle.Custom;
            this.roundButtonManager.TabIndex = 21;
            this.roundButtonManager.Text = "患者管理";
            this.roundButtonManager.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.roundButtonManager.Click += new System.EventHandler(this.roundButtonManager_Click);
            // 
            // pictureBoxSetting
            // 
            this.pictureBoxSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxSetting.ContextMenuStrip = this.uiContextMenuStrip1;
            this.pictureBoxSetting.Image = global::ObroVel.Properties.Resources.设置SYS;
            this.pictureBoxSetting.Location = new System.Drawing.Point(1298, 10);
            this.pictureBoxSetting.Name = "pictureBoxSetting";
            this.pictureBoxSetting.Size = new System.Drawing.Size(27, 27);
            this.pictureBoxSetting.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxSetting.TabIndex = 20;
            this.pictureBoxSetting.TabStop = false;
            this.pictureBoxSetting.Click += new System.EventHandler(this.pictureBoxSetting_Click);
            // 
            // uiContextMenuStrip1
            // 
            this.uiContextMenuStrip1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiContextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.系统参数设置ToolStripMenuItem,
            this.检查报告模板ToolStripMenuItem,
            this.套版设置ToolStripMenuItem,
            this.无线模式ToolStripMenuItem,
            this.导入影像ToolStripMenuItem,
            this.toolStripMenuItem1,
            this.关于ToolStripMenuItem});
            this.uiContextMenuStrip1.Name = "uiContextMenuStrip1";
            this.uiContextMenuStrip1.Size = new System.Drawing.Size(177, 166);
            // 
            // 系统参数设置ToolStripMenuItem
            // 
            this.系统参数设置ToolStripMenuItem.Name = "系统参数设置ToolStripMenuItem";
            this.系统参数设置ToolStripMenuItem.Size = new System.Drawing.Size(176, 26);
            this.系统参数设置ToolStripMenuItem.Text = "基础资料设置";
            this.系统参数设置ToolStripMenuItem.Click += new System.EventHandler(this.系统参数设置ToolStripMenuItem_Click);
            // 
            // 检查报告模板ToolStripMenuItem
            // 
            this.检查报告模板ToolStripMenuItem.Name = "检查报告模板ToolStripMenuItem";
            this.检查报告模板ToolStripMenuItem.Size = new System.Drawing.Size(176, 26);
            this.检查报告模板ToolStripMenuItem.Text = "检查报告模板";
            this.检查报告模板ToolStripMenuItem.Click += new System.EventHandler(this.检查报告模板ToolStripMenuItem_Click);
            // 
            // 套版设置ToolStripMenuItem
            // 
            this.套版设置ToolStripMenuItem.Name = "套版设置ToolStripMenuItem";
            this.套版设置ToolStripMenuItem.Size = new System.Drawing.Size(176, 26);
            this.套版设置ToolStripMenuItem.Text = "套版设置";
            this.套版设置ToolStripMenuItem.Click += new System.EventHandler(this.套版设置ToolStripMenuItem_Click);
            // 
            // 无线模式ToolStripMenuItem
            // 
            this.无线模式ToolStripMenuItem.Name = "无线模式ToolStripMenuItem";
            this.无线模式ToolStripMenuItem.Size = new System.Drawing.Size(176, 26);
            this.无线模式ToolStripMenuItem.Text = "网络模式";
            this.无线模式ToolStripMenuItem.Click += new System.EventHandler(this.无线模式ToolStripMenuItem_Click);
            // 
            // 导入影像ToolStripMenuItem
            // 
            this.导入影像ToolStripMenuItem.Name = "导入影像ToolStripMenuItem";
            this.导入影像ToolStripMenuItem.Size = new System.Drawing.Size(176, 26);
            this.导入影像ToolStripMenuItem.Text = "导入影像";
            this.导入影像ToolStripMenuItem.Click += new System.EventHandler(this.导入影像ToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(173, 6);
            // 
            // 关于ToolStripMenuItem
            // 
            this.关于ToolStripMenuItem.Name = "关于ToolStripMenuItem";
            this.关于ToolStripMenuItem.Size = new System.Drawing.Size(176, 26);
            this.关于ToolStripMenuItem.Text = "关于爱牙看看";
            this.关于ToolStripMenuItem.Click += new System.EventHandler(this.关于ToolStripMenuItem_Click);
            // 
            // uiComboBoxSex
            // 
            this.uiComboBoxSex.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiComboBoxSex.ForeColor = System.Drawing.Color.White;
            this.uiComboBoxSex.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiComboBoxSex.Location = new System.Drawing.Point(250, 15);
            this.uiComboBoxSex.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiComboBoxSex.MinimumSize = new System.Drawing.Size(63, 0);
            this.uiComboBoxSex.Name = "uiComboBoxSex";
            this.uiComboBoxSex.Padding = new System.Windows.Forms.Padding(0, 0, 30, 0);
            this.uiComboBoxSex.Size = new System.Drawing.Size(103, 20);
            this.uiComboBoxSex.TabIndex = 19;
            this.uiComboBoxSex.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // uiTextBoxMobil
            // 
            this.uiTextBoxMobil.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTextBoxMobil.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.uiTextBoxMobil.ForeColor = System.Drawing.Color.White;
            this.uiTextBoxMobil.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiTextBoxMobil.Location = new System.Drawing.Point(564, 14);
            this.uiTextBoxMobil.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiTextBoxMobil.MinimumSize = new System.Drawing.Size(1, 16);
            this.uiTextBoxMobil.Name = "uiTextBoxMobil";
            this.uiTextBoxMobil.Size = new System.Drawing.Size(116, 22);
            this.uiTextBoxMobil.TabIndex = 17;
            this.uiTextBoxMobil.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // uiTextBoxAge
            // 
            this.uiTextBoxAge.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTextBoxAge.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.uiTextBoxAge.ForeColor = System.Drawing.Color.White;
            this.uiTextBoxAge.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiTextBoxAge.Location = new System.Drawing.Point(412, 14);
            this.uiTextBoxAge.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiTextBoxAge.MinimumSize = new System.Drawing.Size(1, 16);
            this.uiTextBoxAge.Name = "uiTextBoxAge";
            this.uiTextBoxAge.Size = new System.Drawing.Size(58, 22);
            this.uiTextBoxAge.TabIndex = 17;
            this.uiTextBoxAge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // uiComboBoxLanguage
            // 
            this.uiComboBoxLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.uiComboBoxLanguage.DataSource = null;
            this.uiComboBoxLanguage.DropDownStyle = Sunny.UI.UIDropDownStyle.DropDownList;
            this.uiComboBoxLanguage.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(89)))), ((int)(((byte)(185)))));
            this.uiComboBoxLanguage.FillColor2 = System.Drawing.Color.Gray;
            this.uiComboBoxLanguage.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.uiComboBoxLanguage.ForeColor = System.Drawing.Color.White;
            this.uiComboBoxLanguage.ItemHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(155)))), ((int)(((byte)(200)))), ((int)(((byte)(255)))));
            this.uiComboBoxLanguage.ItemSelectBackColor = System.Drawing.Color.WhiteSmoke;
            this.uiComboBoxLanguage.Location = new System.Drawing.Point(1137, 10);
            this.uiComboBoxLanguage.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiComboBoxLanguage.MinimumSize = new System.Drawing.Size(63, 0);
            this.uiComboBoxLanguage.Name = "uiComboBoxLanguage";
            this.uiComboBoxLanguage.Padding = new System.Windows.Forms.Padding(0, 0, 30, 2);
            this.uiComboBoxLanguage.RectColor = System.Drawing.Color.Gray;
            this.uiComboBoxLanguage.Size = new System.Drawing.Size(143, 26);
            this.uiComboBoxLanguage.Style = Sunny.UI.UIStyle.Custom;
            this.uiComboBoxLanguage.TabIndex = 16;
            this.uiComboBoxLanguage.Text = "中文";
            this.uiComboBoxLanguage.TextAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // uiTextBoxName
            // 
            this.uiTextBoxName.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.uiTextBoxName.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.uiTextBoxName.ForeColor = System.Drawing.Color.White;
            this.uiTextBoxName.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.uiTextBoxName.Location = new System.Drawing.Point(85, 14);
            this.uiTextBoxName.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.uiTextBoxName.MinimumSize = new System.Drawing.Size(1, 16);
            this.uiTextBoxName.Name = "uiTextBoxName";
            this.uiTextBoxName.Size = new System.Drawing.Size(82, 22);
            this.uiTextBoxName.TabIndex = 16;
            this.uiTextBoxName.Text = "demo";
            this.uiTextBoxName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelClose
            // 
            this.labelClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelClose.AutoSize = true;
            this.labelClose.BackColor = System.Drawing.Color.Transparent;
            this.labelClose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelClose.Image = global::ObroVel.Properties.Resources.close;
            this.labelClose.Location = new System.Drawing.Point(1456, 12);
            this.labelClose.Name = "labelClose";
            this.labelClose.Size = new System.Drawing.Size(25, 20);
            this.labelClose.TabIndex = 14;
            this.labelClose.Text = "    ";
            this.labelClose.Click += new System.EventHandler(this.labelClose_Click);
            // 
            // labelMin
            // 
            this.labelMin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelMin.AutoSize = true;
            this.labelMin.BackColor = System.Drawing.Color.Transparent;
            this.labelMin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelMin.Image = global::ObroVel.Properties.Resources.min;
            this.labelMin.Location = new System.Drawing.Point(1374, 10);
            this.labelMin.Name = "labelMin";
            this.labelMin.Size = new System.Drawing.Size(33, 20);
            this.labelMin.TabIndex = 13;
            this.labelMin.Text = "      ";
            this.labelMin.Click += new System.EventHandler(this.labelMin_Click);
            // 
            // labelTel
            // 
            this.labelTel.BackColor = System.Drawing.Color.Transparent;
            this.labelTel.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.labelTel.ForeColor = System.Drawing.Color.White;
            this.labelTel.Location = new System.Drawing.Point(477, 14);
            this.labelTel.Name = "labelTel";
            this.labelTel.Size = new System.Drawing.Size(80, 20);
            this.labelTel.TabIndex = 3;
            this.labelTel.Text = "电话：";
            this.labelTel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelAge
            // 
            this.labelAge.BackColor = System.Drawing.Color.Transparent;
            this.labelAge.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.labelAge.ForeColor = System.Drawing.Color.White;
            this.labelAge.Location = new System.Drawing.Point(346, 14);
            this.labelAge.Name = "labelAge";
            this.labelAge.Size = new System.Drawing.Size(61, 20);
            this.labelAge.TabIndex = 2;
            this.labelAge.Text = "年龄：";
            this.labelAge.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelSex
            // 
            this.labelSex.BackColor = System.Drawing.Color.Transparent;
            this.labelSex.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.labelSex.ForeColor = System.Drawing.Color.White;
            this.labelSex.Location = new System.Drawing.Point(174, 14);
            this.labelSex.Name = "labelSex";
            this.labelSex.Size = new System.Drawing.Size(69, 20);
            this.labelSex.TabIndex = 1;
            this.labelSex.Text = "性别：";
            this.labelSex.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelName
            // 
            this.labelName.BackColor = System.Drawing.Color.Transparent;
            this.labelName.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.labelName.ForeColor = System.Drawing.Color.White;
            this.labelName.Location = new System.Drawing.Point(0, 14);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(81, 20);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "姓名：";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // bufferedTableLayoutMain
            // 
            this.bufferedTableLayoutMain.ColumnCount = 2;
            this.bufferedTableLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 78.5F));
            this.bufferedTableLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21.5F));
            this.bufferedTableLayoutMain.Controls.Add(this.bufferedTableLayoutRight, 1, 0);
            this.bufferedTableLayoutMain.Controls.Add(this.bufferedTableLayoutLeftCenter, 0, 0);
            this.bufferedTableLayoutMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bufferedTableLayoutMain.Location = new System.Drawing.Point(0, 47);
            this.bufferedTableLayoutMain.Name = "bufferedTableLayoutMain";
            this.bufferedTableLayoutMain.RowCount = 1;
            this.bufferedTableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bufferedTableLayoutMain.Size = new System.Drawing.Size(1486, 681);
            this.bufferedTableLayoutMain.TabIndex = 24;
            // 
            // bufferedTableLayoutRight
            // 
            this.bufferedTableLayoutRight.ColumnCount = 1;
            this.bufferedTableLayoutRight.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bufferedTableLayoutRight.Controls.Add(this.bufferedTableLayoutToolIcon, 0, 0);
            this.bufferedTableLayoutRight.Controls.Add(this.bufferedTableLayout2, 0, 1);
            this.bufferedTableLayoutRight.Controls.Add(this.bufferedPanelRightBottom, 0, 2);
            this.bufferedTableLayoutRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bufferedTableLayoutRight.Location = new System.Drawing.Point(1169, 3);
            this.bufferedTableLayoutRight.Name = "bufferedTableLayoutRight";
            this.bufferedTableLayoutRight.RowCount = 3;
            this.bufferedTableLayoutRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 260F));
            this.bufferedTableLayoutRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.bufferedTableLayoutRight.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bufferedTableLayoutRight.Size = new System.Drawing.Size(314, 675);
            this.bufferedTableLayoutRight.TabIndex = 23;
            // 
            // bufferedTableLayoutToolIcon
            // 
            this.bufferedTableLayoutToolIcon.BackColor = System.Drawing.Color.White;
            this.bufferedTableLayoutToolIcon.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bufferedTableLayoutToolIcon.BackgroundImage")));
            this.bufferedTableLayoutToolIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.bufferedTableLayoutToolIcon.ColumnCount = 3;
            this.bufferedTableLayoutToolIcon.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.bufferedTableLayoutToolIcon.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.bufferedTableLayoutToolIcon.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.bufferedTableLayoutToolIcon.Controls.Add(this.imageButtonVideo, 0, 0);
            this.bufferedTableLayoutToolIcon.Controls.Add(this.imageButtonHorizon, 1, 1);
            this.bufferedTableLayoutToolIcon.Controls.Add(this.imageButtonVertic, 2, 1);
            this.bufferedTableLayoutToolIcon.Controls.Add(this.imageButtonMaxVideo, 0, 2);
            this.bufferedTableLayoutToolIcon.Controls.Add(this.imageButton4Grid, 0, 1);
            this.bufferedTableLayoutToolIcon.Controls.Add(this.imageButtonCompare, 1, 2);
            this.bufferedTableLayoutToolIcon.Controls.Add(this.imageButtonRecordVideo, 2, 0);
            this.bufferedTableLayoutToolIcon.Controls.Add(this.imageButtonTakephoto, 1, 0);
            this.bufferedTableLayoutToolIcon.Controls.Add(this.imageButtonEditPic, 2, 2);
            this.bufferedTableLayoutToolIcon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bufferedTableLayoutToolIcon.Location = new System.Drawing.Point(15, 15);
            this.bufferedTableLayoutToolIcon.Margin = new System.Windows.Forms.Padding(15);
            this.bufferedTableLayoutToolIcon.Name = "bufferedTableLayoutToolIcon";
            this.bufferedTableLayoutToolIcon.RowCount = 3;
            this.bufferedTableLayoutToolIcon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.bufferedTableLayoutToolIcon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.bufferedTableLayoutToolIcon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.bufferedTableLayoutToolIcon.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.bufferedTableLayoutToolIcon.Size = new System.Drawing.Size(284, 230);
            this.bufferedTableLayoutToolIcon.TabIndex = 23;
            // 
            // imageButtonVideo
            // 
            this.imageButtonVideo.BackColor = System.Drawing.Color.Transparent;
            this.imageButtonVideo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imageButtonVideo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageButtonVideo.FlatAppearance.BorderSize = 0;
            this.imageButtonVideo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.imageButtonVideo.Image = global::ObroVel.Properties.Resources.预览;
            this.imageButtonVideo.Location = new System.Drawing.Point(3, 3);
            this.imageButtonVideo.Name = "imageButtonVideo";
            this.imageButtonVideo.Size = new System.Drawing.Size(88, 70);
            this.imageButtonVideo.TabIndex = 28;
            this.imageButtonVideo.Text = "预览";
            this.imageButtonVideo.UseVisualStyleBackColor = false;
            this.imageButtonVideo.Click += new System.EventHandler(this.imageButtonVideo_Click);
            // 
            // imageButtonHorizon
            // 
            this.imageButtonHorizon.BackColor = System.Drawing.Color.Transparent;
            this.imageButtonHorizon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imageButtonHorizon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageButtonHorizon.FlatAppearance.BorderSize = 0;
            this.imageButtonHorizon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.imageButtonHorizon.Image = global::ObroVel.Properties.Resources.水平摄像;
            this.imageButtonHorizon.Location = new System.Drawing.Point(97, 79);
            this.imageButtonHorizon.Name = "imageButtonHorizon";
            this.imageButtonHorizon.Size = new System.Drawing.Size(88, 70);
            this.imageButtonHorizon.TabIndex = 28;
            this.imageButtonHorizon.Text = "水平镜像";
            this.imageButtonHorizon.UseVisualStyleBackColor = false;
            this.imageButtonHorizon.Click += new System.EventHandler(this.imageButtonHorizon_Click);
            // 
            // imageButtonVertic
            // 
            this.imageButtonVertic.BackColor = System.Drawing.Color.Transparent;
            this.imageButtonVertic.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imageButtonVertic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageButtonVertic.FlatAppearance.BorderSize = 0;
            this.imageButtonVertic.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.imageButtonVertic.Image = global::ObroVel.Properties.Resources.垂直摄像;
            this.imageButtonVertic.Location = new System.Drawing.Point(191, 79);
            this.imageButtonVertic.Name = "imageButtonVertic";
            this.imageButtonVertic.Size = new System.Drawing.Size(90, 70);
            this.imageButtonVertic.TabIndex = 29;
            this.imageButtonVertic.Text = "垂直镜像";
            this.imageButtonVertic.UseVisualStyleBackColor = false;
            this.imageButtonVertic.Click += new System.EventHandler(this.imageButtonVertic_Click);
            // 
            // imageButtonMaxVideo
            // 
            this.imageButtonMaxVideo.BackColor = System.Drawing.Color.Transparent;
            this.imageButtonMaxVideo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imageButtonMaxVideo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageButtonMaxVideo.FlatAppearance.BorderSize = 0;
            this.imageButtonMaxVideo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.imageButtonMaxVideo.Image = global::ObroVel.Properties.Resources.全屏;
            this.imageButtonMaxVideo.Location = new System.Drawing.Point(3, 155);
            this.imageButtonMaxVideo.Name = "imageButtonMaxVideo";
            this.imageButtonMaxVideo.Size = new System.Drawing.Size(88, 72);
            this.imageButtonMaxVideo.TabIndex = 30;
            this.imageButtonMaxVideo.Text = "全屏";
            this.imageButtonMaxVideo.UseVisualStyleBackColor = false;
            this.imageButtonMaxVideo.Click += new System.EventHandler(this.imageButtonMaxVideo_Click);
            // 
            // imageButton4Grid
            // 
            this.imageButton4Grid.BackColor = System.Drawing.Color.Transparent;
            this.imageButton4Grid.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imageButton4Grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageButton4Grid.FlatAppearance.BorderSize = 0;
            this.imageButton4Grid.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.imageButton4Grid.Image = global::ObroVel.Properties.Resources.分屏;
            this.imageButton4Grid.Location = new System.Drawing.Point(3, 79);
            this.imageButton4Grid.Name = "imageButton4Grid";
            this.imageButton4Grid.Size = new System.Drawing.Size(88, 70);
            this.imageButton4Grid.TabIndex = 26;
            this.imageButton4Grid.Text = "分屏";
            this.imageButton4Grid.UseVisualStyleBackColor = false;
            this.imageButton4Grid.Click += new System.EventHandler(this.imageButton4Grid_Click);
            // 
            // imageButtonCompare
            // 
            this.imageButtonCompare.BackColor = System.Drawing.Color.Transparent;
            this.imageButtonCompare.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imageButtonCompare.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageButtonCompare.FlatAppearance.BorderSize = 0;
            this.imageButtonCompare.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.imageButtonCompare.Image = global::ObroVel.Properties.Resources.图像对比;
            this.imageButtonCompare.Location = new System.Drawing.Point(97, 155);
            this.imageButtonCompare.Name = "imageButtonCompare";
            this.imageButtonCompare.Size = new System.Drawing.Size(88, 72);
            this.imageButtonCompare.TabIndex = 31;
            this.imageButtonCompare.Text = "图像对比";
            this.imageButtonCompare.UseVisualStyleBackColor = false;
            this.imageButtonCompare.Click += new System.EventHandler(this.imageButtonCompare_Click);
            // 
            // imageButtonRecordVideo
            // 
            this.imageButtonRecordVideo.BackColor = System.Drawing.Color.Transparent;
            this.imageButtonRecordVideo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imageButtonRecordVideo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageButtonRecordVideo.FlatAppearance.BorderSize = 0;
            this.imageButtonRecordVideo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.imageButtonRecordVideo.Image = global::ObroVel.Properties.Resources.录制;
            this.imageButtonRecordVideo.Location = new System.Drawing.Point(191, 3);
            this.imageButtonRecordVideo.Name = "imageButtonRecordVideo";
            this.imageButtonRecordVideo.Size = new System.Drawing.Size(90, 70);
            this.imageButtonRecordVideo.TabIndex = 25;
            this.imageButtonRecordVideo.Text = "录像";
            this.imageButtonRecordVideo.UseVisualStyleBackColor = false;
            this.imageButtonRecordVideo.Click += new System.EventHandler(this.imageButtonRecordVideo_Click);
            // 
            // imageButtonTakephoto
            // 
            this.imageButtonTakephoto.BackColor = System.Drawing.Color.Transparent;
            this.imageButtonTakephoto.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imageButtonTakephoto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageButtonTakephoto.FlatAppearance.BorderSize = 0;
            this.imageButtonTakephoto.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.imageButtonTakephoto.Image = global::ObroVel.Properties.Resources.拍照;
            this.imageButtonTakephoto.Location = new System.Drawing.Point(97, 3);
            this.imageButtonTakephoto.Name = "imageButtonTakephoto";
            this.imageButtonTakephoto.Size = new System.Drawing.Size(88, 70);
            this.imageButtonTakephoto.TabIndex = 24;
            this.imageButtonTakephoto.Text = "拍照";
            this.imageButtonTakephoto.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.imageButtonTakephoto.UseVisualStyleBackColor = false;
            this.imageButtonTakephoto.Click += new System.EventHandler(this.imageButtonTakephoto_Click);
            // 
            // imageButtonEditPic
            // 
            this.imageButtonEditPic.BackColor = System.Drawing.Color.Transparent;
            this.imageButtonEditPic.Cursor = System.Windows.Forms.Cursors.Hand;
            this.imageButtonEditPic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageButtonEditPic.FlatAppearance.BorderSize = 0;
            this.imageButtonEditPic.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.imageButtonEditPic.Image = global::ObroVel.Properties.Resources.图像编辑;
            this.imageButtonEditPic.Location = new System.Drawing.Point(191, 155);
            this.imageButtonEditPic.Name = "imageButtonEditPic";
            this.imageButtonEditPic.Size = new System.Drawing.Size(90, 72);
            this.imageButtonEditPic.TabIndex = 34;
            this.imageButtonEditPic.Text = "图像编辑";
            this.imageButtonEditPic.UseVisualStyleBackColor = false;
            this.imageButtonEditPic.Click += new System.EventHandler(this.imageButtonEditPic_Click);
            // 
            // bufferedTableLayout2
            // 
            this.bufferedTableLayout2.ColumnCount = 2;
            this.bufferedTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.bufferedTableLayout2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.bufferedTableLayout2.Controls.Add(this.uiButtonVideoPage, 1, 0);
            this.bufferedTableLayout2.Controls.Add(this.uiButtonPicPage, 0, 0);
            this.bufferedTableLayout2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bufferedTableLayout2.Location = new System.Drawing.Point(3, 263);
            this.bufferedTableLayout2.Name = "bufferedTableLayout2";
            this.bufferedTableLayout2.RowCount = 1;
            this.bufferedTableLayout2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bufferedTableLayout2.Size = new System.Drawing.Size(308, 44);
            this.bufferedTableLayout2.TabIndex = 24;
            // 
            // uiButtonVideoPage
            // 
            this.uiButtonVideoPage.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.uiButtonVideoPage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiButtonVideoPage.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(89)))), ((int)(((byte)(185)))));
            this.uiButtonVideoPage.FillHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(89)))), ((int)(((byte)(185)))));
            this.uiButtonVideoPage.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.uiButtonVideoPage.Location = new System.Drawing.Point(157, 8);
            this.uiButtonVideoPage.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiButtonVideoPage.Name = "uiButtonVideoPage";
            this.uiButtonVideoPage.Radius = 15;
            this.uiButtonVideoPage.Size = new System.Drawing.Size(80, 28);
            this.uiButtonVideoPage.Style = Sunny.UI.UIStyle.Custom;
            this.uiButtonVideoPage.TabIndex = 1;
            this.uiButtonVideoPage.Text = "视频列表";
            this.uiButtonVideoPage.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiButtonVideoPage.Click += new System.EventHandler(this.uiButtonVideoPage_Click);
            this.uiButtonVideoPage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.uiButtonVideoPage_MouseDown);
            // 
            // uiButtonPicPage
            // 
            this.uiButtonPicPage.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.uiButtonPicPage.Cursor = System.Windows.Forms.Cursors.Hand;
            this.uiButtonPicPage.FillColor = System.Drawing.Color.White;
            this.uiButtonPicPage.FillHoverColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(89)))), ((int)(((byte)(185)))));
            this.uiButtonPicPage.Font = new System.Drawing.Font("微软雅黑", 11F);
            this.uiButtonPicPage.ForeColor = System.Drawing.Color.Blue;
            this.uiButtonPicPage.Location = new System.Drawing.Point(71, 8);
            this.uiButtonPicPage.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiButtonPicPage.Name = "uiButtonPicPage";
            this.uiButtonPicPage.Radius = 15;
            this.uiButtonPicPage.RectColor = System.Drawing.Color.FromArgb(((int)(((byte)(19)))), ((int)(((byte)(89)))), ((int)(((byte)(185)))));
            this.uiButtonPicPage.Size = new System.Drawing.Size(80, 28);
            this.uiButtonPicPage.Style = Sunny.UI.UIStyle.Custom;
            this.uiButtonPicPage.TabIndex = 0;
            this.uiButtonPicPage.Text = "图像列表";
            this.uiButtonPicPage.TipsFont = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiButtonPicPage.Click += new System.EventHandler(this.uiButtonPicPage_Click);
            this.uiButtonPicPage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.uiButtonPicPage_MouseDown);
            // 
            // bufferedPanelRightBottom
            // 
            this.bufferedPanelRightBottom.BackgroundImage = global::ObroVel.Properties.Resources.rigtbottomframe;
            this.bufferedPanelRightBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.bufferedPanelRightBottom.Controls.Add(this.uiFlowLayoutPanelVideo);
            this.bufferedPanelRightBottom.Controls.Add(this.uiFlowLayoutPanelPicture);
            this.bufferedPanelRightBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bufferedPanelRightBottom.Location = new System.Drawing.Point(3, 313);
            this.bufferedPanelRightBottom.Name = "bufferedPanelRightBottom";
            this.bufferedPanelRightBottom.Padding = new System.Windows.Forms.Padding(15);
            this.bufferedPanelRightBottom.Size = new System.Drawing.Size(308, 359);
            this.bufferedPanelRightBottom.TabIndex = 25;
            // 
            // uiFlowLayoutPanelVideo
            // 
            this.uiFlowLayoutPanelVideo.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiFlowLayoutPanelVideo.Location = new System.Drawing.Point(12, 203);
            this.uiFlowLayoutPanelVideo.Margin = new System.Windows.Forms.Padding(8);
            this.uiFlowLayoutPanelVideo.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiFlowLayoutPanelVideo.Name = "uiFlowLayoutPanelVideo";
            this.uiFlowLayoutPanelVideo.Padding = new System.Windows.Forms.Padding(2);
            this.uiFlowLayoutPanelVideo.RectColor = System.Drawing.Color.White;
            this.uiFlowLayoutPanelVideo.Size = new System.Drawing.Size(433, 387);
            this.uiFlowLayoutPanelVideo.Style = Sunny.UI.UIStyle.Custom;
            this.uiFlowLayoutPanelVideo.TabIndex = 25;
            this.uiFlowLayoutPanelVideo.Text = "uiFlowLayoutPanel1";
            this.uiFlowLayoutPanelVideo.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // uiFlowLayoutPanelPicture
            // 
            this.uiFlowLayoutPanelPicture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.uiFlowLayoutPanelPicture.FillColor = System.Drawing.Color.White;
            this.uiFlowLayoutPanelPicture.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.uiFlowLayoutPanelPicture.Location = new System.Drawing.Point(15, 15);
            this.uiFlowLayoutPanelPicture.Margin = new System.Windows.Forms.Padding(8);
            this.uiFlowLayoutPanelPicture.MinimumSize = new System.Drawing.Size(1, 1);
            this.uiFlowLayoutPanelPicture.Name = "uiFlowLayoutPanelPicture";
            this.uiFlowLayoutPanelPicture.Padding = new System.Windows.Forms.Padding(2);
            this.uiFlowLayoutPanelPicture.RectColor = System.Drawing.Color.White;
            this.uiFlowLayoutPanelPicture.Size = new System.Drawing.Size(155, 212);
            this.uiFlowLayoutPanelPicture.Style = Sunny.UI.UIStyle.Custom;
            this.uiFlowLayoutPanelPicture.TabIndex = 24;
            this.uiFlowLayoutPanelPicture.Text = null;
            this.uiFlowLayoutPanelPicture.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // bufferedTableLayoutLeftCenter
            // 
            this.bufferedTableLayoutLeftCenter.BackColor = System.Drawing.Color.White;
            this.bufferedTableLayoutLeftCenter.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("bufferedTableLayoutLeftCenter.BackgroundImage")));
            this.bufferedTableLayoutLeftCenter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.bufferedTableLayoutLeftCenter.ColumnCount = 1;
            this.bufferedTableLayoutLeftCenter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bufferedTableLayoutLeftCenter.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.bufferedTableLayoutLeftCenter.Controls.Add(this.bufferedPanelPicVlcContainer, 0, 0);
            this.bufferedTableLayoutLeftCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bufferedTableLayoutLeftCenter.Location = new System.Drawing.Point(15, 15);
            this.bufferedTableLayoutLeftCenter.Margin = new System.Windows.Forms.Padding(15);
            this.bufferedTableLayoutLeftCenter.Name = "bufferedTableLayoutLeftCenter";
            this.bufferedTableLayoutLeftCenter.RowCount = 1;
            this.bufferedTableLayoutLeftCenter.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.bufferedTableLayoutLeftCenter.Size = new System.Drawing.Size(1136, 651);
            this.bufferedTableLayoutLeftCenter.TabIndex = 24;
            // 
            // bufferedPanelPicVlcContainer
            // 
            this.bufferedPanelPicVlcContainer.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.bufferedPanelPicVlcContainer.Controls.Add(this.deviceListControl1);
            this.bufferedPanelPicVlcContainer.Controls.Add(this.panelToolIconContain);
            this.bufferedPanelPicVlcContainer.Controls.Add(this.vlcControlHisMp4);
            this.bufferedPanelPicVlcContainer.Controls.Add(this.picCompareControl1);
            this.bufferedPanelPicVlcContainer.Controls.Add(this.picEditControl1);
            this.bufferedPanelPicVlcContainer.Controls.Add(this.videoSourcePlayerCamera);
            this.bufferedPanelPicVlcContainer.Controls.Add(this.pictureBoxPhoto);
            this.bufferedPanelPicVlcContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bufferedPanelPicVlcContainer.Location = new System.Drawing.Point(15, 15);
            this.bufferedPanelPicVlcContainer.Margin = new System.Windows.Forms.Padding(15);
            this.bufferedPanelPicVlcContainer.Name = "bufferedPanelPicVlcContainer";
            this.bufferedPanelPicVlcContainer.Size = new System.Drawing.Size(1106, 621);
            this.bufferedPanelPicVlcContainer.TabIndex = 0;
            // 
            // deviceListControl1
            // 
            this.deviceListControl1.Location = new System.Drawing.Point(386, 211);
            this.deviceListControl1.Name = "deviceListControl1";
            this.deviceListControl1.Size = new System.Drawing.Size(776, 332);
            this.deviceListControl1.TabIndex = 10;
            // 
            // panelToolIconContain
            // 
            this.panelToolIconContain.Controls.Add(this.ToolPushFile);
            this.panelToolIconContain.Controls.Add(this.ToolPushCurr);
            this.panelToolIconContain.Controls.Add(this.ToolDevice);
            this.panelToolIconContain.Controls.Add(this.ToolSet);
            this.panelToolIconContain.Controls.Add(this.ToolPushScreen);
            this.panelToolIconContain.Controls.Add(this.ToolSearch);
            this.panelToolIconContain.Location = new System.Drawing.Point(463, 24);
            this.panelToolIconContain.Name = "panelToolIconContain";
            this.panelToolIconContain.Size = new System.Drawing.Size(214, 167);
            this.panelToolIconContain.TabIndex = 9;
            // 
            // ToolPushFile
            // 
            this.ToolPushFile.BackColor = System.Drawing.Color.Transparent;
            this.ToolPushFile.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ToolPushFile.FlatAppearance.BorderSize = 0;
            this.ToolPushFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ToolPushFile.Image = global::ObroVel.Properties.Resources.推送;
            this.ToolPushFile.Location = new System.Drawing.Point(136, 92);
            this.ToolPushFile.Name = "ToolPushFile";
            this.ToolPushFile.Size = new System.Drawing.Size(75, 58);
            this.ToolPushFile.TabIndex = 5;
            this.ToolPushFile.Text = "推X光片";
            this.ToolPushFile.UseVisualStyleBackColor = false;
            this.ToolPushFile.Click += new System.EventHandler(this.ToolPushFile_Click);
            // 
            // ToolPushCurr
            // 
            this.ToolPushCurr.BackColor = System.Drawing.Color.Transparent;
            this.ToolPushCurr.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ToolPushCurr.FlatAppearance.BorderSize = 0;
            this.ToolPushCurr.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ToolPushCurr.Image = global::ObroVel.Properties.Resources.推送;
            this.ToolPushCurr.Location = new System.Drawing.Point(136, 12);
            this.ToolPushCurr.Name = "ToolPushCurr";
            this.ToolPushCurr.Size = new System.Drawing.Size(75, 58);
            this.ToolPushCurr.TabIndex = 4;
            this.ToolPushCurr.Text = "推图像";
            this.ToolPushCurr.UseVisualStyleBackColor = false;
            this.ToolPushCurr.Click += new System.EventHandler(this.ToolPushCurr_Click);
            // 
            // ToolDevice
            // 
            this.ToolDevice.BackColor = System.Drawing.Color.Transparent;
            this.ToolDevice.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ToolDevice.FlatAppearance.BorderSize = 0;
            this.ToolDevice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ToolDevice.Image = global::ObroVel.Properties.Resources.内窥镜;
            this.ToolDevice.Location = new System.Drawing.Point(65, 92);
            this.ToolDevice.Name = "ToolDevice";
            this.ToolDevice.Size = new System.Drawing.Size(75, 60);
            this.ToolDevice.TabIndex = 3;
            this.ToolDevice.Text = "设备";
            this.ToolDevice.UseVisualStyleBackColor = false;
            this.ToolDevice.Click += new System.EventHandler(this.ToolDevice_Click);
            // 
            // ToolSet
            // 
            this.ToolSet.BackColor = System.Drawing.Color.Transparent;
            this.ToolSet.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ToolSet.FlatAppearance.BorderSize = 0;
            this.ToolSet.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ToolSet.Image = global::ObroVel.Properties.Resources.设置;
            this.ToolSet.Location = new System.Drawing.Point(0, 92);
            this.ToolSet.Name = "ToolSet";
            this.ToolSet.Size = new System.Drawing.Size(75, 60);
            this.ToolSet.TabIndex = 2;
            this.ToolSet.Text = "设置";
            this.ToolSet.UseVisualStyleBackColor = false;
            this.ToolSet.Click += new System.EventHandler(this.ToolSet_Click);
            // 
            // ToolPushScreen
            // 
            this.ToolPushScreen.BackColor = System.Drawing.Color.Transparent;
            this.ToolPushScreen.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ToolPushScreen.FlatAppearance.BorderSize = 0;
            this.ToolPushScreen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ToolPushScreen.Image = global::ObroVel.Properties.Resources.推送;
            this.ToolPushScreen.Location = new System.Drawing.Point(70, 12);
            this.ToolPushScreen.Name = "ToolPushScreen";
            this.ToolPushScreen.Size = new System.Drawing.Size(75, 58);
            this.ToolPushScreen.TabIndex = 1;
            this.ToolPushScreen.Text = "同屏推送";
            this.ToolPushScreen.UseVisualStyleBackColor = false;
            this.ToolPushScreen.Click += new System.EventHandler(this.ToolPushScreen_Click);
            // 
            // ToolSearch
            // 
            this.ToolSearch.BackColor = System.Drawing.Color.Transparent;
            this.ToolSearch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ToolSearch.FlatAppearance.BorderSize = 0;
            this.ToolSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ToolSearch.Image = global::ObroVel.Properties.Resources.搜索;
            this.ToolSearch.Location = new System.Drawing.Point(0, 10);
            this.ToolSearch.Name = "ToolSearch";
            this.ToolSearch.Size = new System.Drawing.Size(75, 63);
            this.ToolSearch.TabIndex = 0;
            this.ToolSearch.Text = "搜索";
            this.ToolSearch.UseVisualStyleBackColor = false;
            this.ToolSearch.Click += new System.EventHandler(this.ToolSearch_Click);
            // 
            // vlcControlHisMp4
            // 
            this.vlcControlHisMp4.BackColor = System.Drawing.Color.Black;
            this.vlcControlHisMp4.Location = new System.Drawing.Point(836, 3);
            this.vlcControlHisMp4.Name = "vlcControlHisMp4";
            this.vlcControlHisMp4.Size = new System.Drawing.Size(270, 165);
            this.vlcControlHisMp4.Spu = -1;
            this.vlcControlHisMp4.TabIndex = 7;
            this.vlcControlHisMp4.Text = "vlcControlHistMp4";
            this.vlcControlHisMp4.VlcLibDirectory = null;
            this.vlcControlHisMp4.VlcMediaplayerOptions = null;
            this.vlcControlHisMp4.VlcLibDirectoryNeeded += new System.EventHandler<Vlc.DotNet.Forms.VlcLibDirectoryNeededEventArgs>(this.VlcPlayerFile_VlcLibDirectoryNeeded);
            // 
            // picCompareControl1
            // 
            this.picCompareControl1.Location = new System.Drawing.Point(528, 414);
            this.picCompareControl1.Name = "picCompareControl1";
            this.picCompareControl1.Size = new System.Drawing.Size(469, 479);
            this.picCompareControl1.TabIndex = 6;
            // 
            // picEditControl1
            // 
            this.picEditControl1.Location = new System.Drawing.Point(21, 369);
            this.picEditControl1.Name = "picEditControl1";
            this.picEditControl1.Size = new System.Drawing.Size(436, 625);
            this.picEditControl1.TabIndex = 5;
            this.picEditControl1.ToothPic = null;
            // 
            // videoSourcePlayerCamera
            // 
            this.videoSourcePlayerCamera.BorderColor = System.Drawing.Color.Gray;
            this.videoSourcePlayerCamera.Location = new System.Drawing.Point(41, 171);
            this.videoSourcePlayerCamera.Name = "videoSourcePlayerCamera";
            this.videoSourcePlayerCamera.Size = new System.Drawing.Size(322, 242);
            this.videoSourcePlayerCamera.TabIndex = 3;
            this.videoSourcePlayerCamera.VideoSource = null;
            this.videoSourcePlayerCamera.DoubleClick += new System.EventHandler(this.videoSourcePlayerCamera_DoubleClick);
            // 
            // pictureBoxPhoto
            // 
            this.pictureBoxPhoto.Location = new System.Drawing.Point(41, 7);
            this.pictureBoxPhoto.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBoxPhoto.Name = "pictureBoxPhoto";
            this.pictureBoxPhoto.Size = new System.Drawing.Size(297, 159);
            this.pictureBoxPhoto.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxPhoto.TabIndex = 2;
            this.pictureBoxPhoto.TabStop = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(242)))), ((int)(((byte)(245)))));
            this.ClientSize = new System.Drawing.Size(1486, 728);
            this.Controls.Add(this.bufferedTableLayoutMain);
            this.Controls.Add(this.panelTitle);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Obrovel System 3.0";
            this.panelTitle.ResumeLayout(false);
            this.panelTitle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSetting)).EndInit();
            this.uiContextMenuStrip1.ResumeLayout(false);
            this.bufferedTableLayoutMain.ResumeLayout(false);
            this.bufferedTableLayoutRight.ResumeLayout(false);
            this.bufferedTableLayoutToolIcon.ResumeLayout(false);
            this.bufferedTableLayout2.ResumeLayout(false);
            this.bufferedPanelRightBottom.ResumeLayout(false);
            this.bufferedTableLayoutLeftCenter.ResumeLayout(false);
            this.bufferedPanelPicVlcContainer.ResumeLayout(false);
            this.panelToolIconContain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.vlcControlHisMp4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPhoto)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelTitle;
        private System.Windows.Forms.Label labelTel;
        private System.Windows.Forms.Label labelAge;
        private System.Windows.Forms.Label labelSex;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelClose;
        private System.Windows.Forms.Label labelMin;
        private System.Windows.Forms.Label uiTextBoxMobil;
        private System.Windows.Forms.Label uiTextBoxAge;
        private System.Windows.Forms.Label uiTextBoxName;
        private System.Windows.Forms.Label uiComboBoxSex;
        private Sunny.UI.UIComboBox uiComboBoxLanguage;
        private ObroVel.WinFormCtl.BufferedTableLayout bufferedTableLayoutMain;
        private ObroVel.WinFormCtl.BufferedTableLayout bufferedTableLayoutRight;
        private ObroVel.WinFormCtl.BufferedTableLayout bufferedTableLayoutToolIcon;
        private ObroVel.WinFormCtl.ImageButton imageButtonTakephoto;
        private Sunny.UI.UIButton uiButtonVideoPage;
        private Sunny.UI.UIButton uiButtonPicPage;
        private ObroVel.WinFormCtl.ImageButton imageButtonRecordVideo;
        private ObroVel.WinFormCtl.ImageButton imageButtonHorizon;
        private ObroVel.WinFormCtl.ImageButton imageButtonVertic;
        private ObroVel.WinFormCtl.ImageButton imageButtonMaxVideo;
        private ObroVel.WinFormCtl.ImageButton imageButtonCompare;
        private ObroVel.WinFormCtl.BufferedTableLayout bufferedTableLayout2;
        private ObroVel.WinFormCtl.BufferedTableLayout bufferedTableLayoutLeftCenter;
        private System.Windows.Forms.PictureBox pictureBoxSetting;
        private Sunny.UI.UIContextMenuStrip uiContextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 系统参数设置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 套版设置ToolStripMenuItem;
        private ObroVel.WinFormCtl.BufferedPanel bufferedPanelPicVlcContainer;
        private System.Windows.Forms.PictureBox pictureBoxPhoto;
        private ObroVel.WinFormCtl.BufferedPanel bufferedPanelRightBottom;
        private Sunny.UI.UIFlowLayoutPanel uiFlowLayoutPanelPicture;
        private AForge.Controls.VideoSourcePlayer videoSourcePlayerCamera;
        private Sunny.UI.UIFlowLayoutPanel uiFlowLayoutPanelVideo;
        private ObroVel.WinFormCtl.ImageButton imageButtonVideo;
        private ObroVel.WinFormCtl.ImageButton imageButtonEditPic;
        private ObroVel.WinFormCtl.ImageButton imageButton4Grid;
        private Sunny.UI.UIButton roundButtonManager;
        private System.Windows.Forms.Label labelMax;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 关于ToolStripMenuItem;
        private PicEditControl picEditControl1;
        private PicCompareControl picCompareControl1;
        private Vlc.DotNet.Forms.VlcControl vlcControlHisMp4;
        private System.Windows.Forms.ToolStripMenuItem 导入影像ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 无线模式ToolStripMenuItem;
        private System.Windows.Forms.Panel panelToolIconContain;
        private ObroVel.WinFormCtl.ImageButton ToolDevice;
        private ObroVel.WinFormCtl.ImageButton ToolSet;
        private ObroVel.WinFormCtl.ImageButton ToolPushScreen;
        private ObroVel.WinFormCtl.ImageButton ToolSearch;
        private ObroVel.UserControls.DeviceListControl deviceListControl1;
        private ObroVel.WinFormCtl.ImageButton ToolPushCurr;
        private ObroVel.WinFormCtl.ImageButton ToolPushFile;
        private System.Windows.Forms.ToolStripMenuItem 检查报告模板ToolStripMenuItem;
    }
}
