using System;
using System.Windows.Forms;

namespace RalneLio.Tools.OutlookComponent
{
    static class Program
    {
        /// <summary>
        /// Shows the splash until it has faded out, then runs the main viewer form.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            using (Splash l_Splash = new Splash())
                l_Splash.ShowDialog();
            Application.Run(new OutlookStyleUIView());
        }
    }
}
