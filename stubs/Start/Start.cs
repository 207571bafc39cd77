// The start on this machine: runs HondanaSan's own Main with the stand-ins for what this machine
// lacks: the Jet provider (stubs/Jet, registered in Start.exe.config as "Stubs.Jet"), ADOX
// (stubs/ADOX) and the catalogue web service (stubs/CatalogueService). Like .NET Framework's default,
// an exception that escapes a handler shows a ThreadExceptionDialog (Mono would print it and end).
using System;
using System.Threading;
using System.Windows.Forms;
using CatalogueService;
using HondanaSan;

namespace Start
{
    static class Program
    {
        /// <summary>
        /// カタログ サーバを起動し、プログラムの Main を呼びます。
        /// </summary>
        [STAThread]
        static void Main()
        {
            MySettings.ProviderAndConnection[0] = "Stubs.Jet";
            // 漏れた例外はダイアログで知らせ、Ignoreで続け、Abortでプログラムを終えます。
            Application.ThreadException += delegate(object sender, ThreadExceptionEventArgs e)
            {
                using (ThreadExceptionDialog dialog = new ThreadExceptionDialog(e.Exception))
                    if (dialog.ShowDialog() == DialogResult.Abort)
                        Environment.Exit(0);
            };
            using (CatalogueServer server = new CatalogueServer(CatalogueServer.DefaultPort))
            {
                server.Start();
                typeof(MainForm).Assembly.EntryPoint.Invoke(null, null);
            }
        }
    }
}
