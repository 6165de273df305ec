/*
 * Runs the WinForms application as a single instance per executable path. Main registers global
 * exception handlers, then looks for another process with the same name and the same executable
 * file. If none is found it configures log4net, loads the optional language table, initialises
 * SysDatabase and runs MainForm. Otherwise it restores and focuses the existing instance's window
 * and returns, so the second copy exits.
 */
using System;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using log4net;

namespace ObroVel
{
	static class Program
    {
        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(System.IntPtr hWnd, int cmdShow);
        private const int SW_SHOWNORMAL = 1;
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        public static MainForm ApplicationMainForm;

        /// <summary>
        /// Returns the first other process whose name and main-module path match this one, or null.
        /// A process with the same name started from another folder is not treated as a running
        /// instance.
        /// </summary>
        public static Process RunningInstance()
        {
            Process current = Process.GetCurrentProcess();

            Process[] Processes = Process.GetProcessesByName(current.ProcessName);
            foreach (Process Process in Processes)
            {
                //获取主模块                      
                if (Process.Id != current.Id)
                {
                    // Location is converted to backslash separators before the exact,
                    // case-sensitive comparison with the other process's module path.
                    if (Assembly.GetExecutingAssembly().Location.Replace("/", "\\") == Process.MainModule.FileName)
                        return Process;
                }
            }
            return null;
        }

        /// <summary> 
        ///      应用程序的主入口点。 
        /// </summary> 
        [STAThread]
        static void Main(string[] args)
        {
            // Both handlers are attached before Application.Run. ThreadException covers exceptions
            // on the UI thread, and UnhandledException covers those on other threads.
            Application.ThreadException +=
              new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
            AppDomain.CurrentDomain.UnhandledException +=
               new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Process instance = Program.RunningInstance();
            if (instance == null)
            {
                // ConfigureAndWatch reloads log4net.xml from the executable's folder whenever it
                // changes on disk.
                log4net.Config.
      XmlConfigurator.ConfigureAndWatch(new FileInfo(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\log4net.xml"));

                Loger.Info("系统准备启动.....");
                AppConfig.LanguageResuorceData = new System.Data.DataTable("langres");

                // If langres.xml is missing, LanguageResuorceData stays an empty table.
                if (System.IO.File.Exists(Application.StartupPath + "\\langres.xml"))
                {
                    AppConfig.LanguageResuorceData.ReadXml(Application.StartupPath + "\\langres.xml");
                }

                SysDatabase.Init();
                ApplicationMainForm = new MainForm();
                Application.Run(ApplicationMainForm);
                return;
            }
            HandleRunningInstance(instance); //弹出
        } 
        public static void HandleRunningInstance(Process instance)
        {
            // SW_SHOWNORMAL restores the window if it was minimised before it is brought to the
            // front.
            ShowWindowAsync(instance.MainWindowHandle, SW_SHOWNORMAL);  //显示
            SetForegroundWindow(instance.MainWindowHandle);             //放到前端
        }

        /// <summary>
        /// A static field, so it is set before Main runs, which is earlier than the log4net
        /// configuration.
        /// </summary>
        public static ILog Loger = LogManager.GetLogger("Appliation");

        private static bool AI_OK(string procName)
        {
            Process[] Processes = Process.GetProcessesByName(procName);
            return Processes.Length > 0;
        }
        /// <summary>
        /// Does nothing if the file is missing. Otherwise it starts the file directly, not through
        /// the shell, using the file's own folder as the working directory.
        /// </summary>
        private static void StartAIProcess(string fullName)
        {

            if (File.Exists(fullName))
            {
                ProcessStartInfo startInfo = new ProcessStartInfo(fullName);
                startInfo.UseShellExecute = false;
                startInfo.WorkingDirectory = Path.GetDirectoryName(fullName);
                Process.Start(startInfo);
            }
        }


        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Loger.Error(e);
            // ExceptionObject may be any object, so only Exception instances are passed on.
            if (e.ExceptionObject is Exception)
            {
                HandleException((Exception)e.ExceptionObject);
            }

        }
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            Loger.Error(e);
            HandleException(e.Exception);
            // Only UI-thread exceptions show a message to the user.
            MessageBox.Show(e.Exception.Message);
        }
        public static void HandleException(Exception ex)
        {
            Loger.Error(ex.Message, ex);
        }
    }
}
