/*
 * Starts the Windows Forms app, switching the UI thread to the en-US culture when the configured
 * language is English, then runs the main window until it closes.
 */
using System;
using System.Windows.Forms;

namespace NewScp
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The culture is set before MainUI is built so that its resources load in English.
            if (ScpRuntime.GetInstance().GetMyCfg().language == Utils.Language.English)
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            }
            MainUI mainUi = new MainUI(true);
            Application.Run(mainUi);
        }
    }
}
