// The start on this machine: runs HondanaSan's own Main with the stand-ins for what this machine
// lacks: the Jet provider (stubs/Jet, registered in Start.exe.config as "Stubs.Jet"), ADOX
// (stubs/ADOX) and the catalogue web service (stubs/CatalogueService).
using System;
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
            using (CatalogueServer server = new CatalogueServer(CatalogueServer.DefaultPort))
            {
                server.Start();
                typeof(MainForm).Assembly.EntryPoint.Invoke(null, null);
            }
        }
    }
}
