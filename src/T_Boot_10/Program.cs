using System;
using System.Windows.Forms;

namespace T_Boot_10
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new T_Boot_UIEvent());
        }
    }
}
