using System;
using System.Windows.Forms;

namespace DerbyFacialConventor {
    class Program {
        [STAThread]
        static void Main() {
            // These application-wide settings must be applied before the first form is created.
#if NETCOREAPP
            Application.SetHighDpiMode(HighDpiMode.SystemAware);
#endif
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new DerbyVMDConvetor());
        }
    }
}
