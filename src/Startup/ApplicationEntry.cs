/*
 * Starts the WinForms application while allowing only one copy per executable path. Main first
 * asks FindOtherInstance for another process with the same name and file path. If one exists, its
 * main window is brought forward and Main returns without creating a form. Any exception raised
 * during the check or while the form runs is caught and reported in a message box.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BelreNia.Startup
{
    static class ApplicationEntry
    {
        /// <summary>
        /// Holds the single form for the duration of Application.Run.
        /// </summary>
        private static BelreNia.MainForm mainForm;

        [DllImport("user32.dll", SetLastError = true)]
        static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool IsIconic(IntPtr hWnd);

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                // 多重起動防止
                Process p = FindOtherInstance();
                // A non-null result means another copy is running, and this copy shows nothing of
                // its own.
                if (null != p)
                {
                    ActivateExistingWindow(p.MainWindowHandle); // 既に起動中なら起動していたアプリを前面に表示して終了
                    return; // 多重起動防止のため、他に起動されているアプリがあれば何もしない
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                mainForm = new BelreNia.MainForm();
                Application.Run(mainForm);
            }
            catch(Exception )
            {
                string errMessage = string.Format(Properties.Resources.ERR_MSG_UNKNOWN + "\r\n" + "MpbL30W failed.");
                MessageBox.Show(errMessage, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }
        /// <summary>
        /// 自身のプロセスから起動しているプロセスを返す。
        /// なければ（最初のプロセスであれば）nullを返す。
        /// </summary>
        /// <returns></returns>
        public static Process FindOtherInstance()
        {
            Process current = Process.GetCurrentProcess();
            // Matching by name alone could include unrelated programs, so the full executable path
            // is also compared, ignoring case; the first match other than the current process is
            // returned.
            foreach (Process process in Process.GetProcessesByName(current.ProcessName))
            {
                // 自分自身のプロセスIDは無視する
                if (process.Id != current.Id)
                {
                    //プロジェクト名.exeが動いているパスを取得
                    if (string.Compare(
                        process.MainModule.FileName,
                        current.MainModule.FileName, true) == 0)
                    {
                        // 同じ場所にあるexeだったら、それは起動中のアプリ
                        return process;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// ウィンドウハンドルを渡して、該当ウィンドウを前面に出す
        /// </summary>
        /// <param name="hWnd"></param>
        public static void ActivateExistingWindow(IntPtr hWnd)
        {
            // アイコン化されていたら
            if (IsIconic(hWnd))
            {
                // Only a minimized window gets this ShowWindowAsync call before being brought to
                // the foreground.
                ShowWindowAsync(hWnd, 9);
            }
            SetForegroundWindow(hWnd);
        }
    }
}
