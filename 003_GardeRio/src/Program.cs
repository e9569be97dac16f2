using System;
using System.Windows.Forms;
using GardeRio;

namespace GardeRio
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
            // The entry point starts MainUI; this test window is not opened here.
            Application.Run(new MainUI());
        }
    }
}
