/*
 * Prepares the tests once, in the static constructor that runs the first time TestHost is touched.
 * It clears the settings directory, selects the "Stubs.Jet" provider, starts a catalogue server on
 * a free loopback port and points the web service setting at its Url. It then shows and disposes a
 * MainForm so its Load creates the database, and detaches that form's SearchManager handlers. A
 * flag set by AddRequest and cleared by AllEndRequest lets WaitForRequests, and Window's Dispose,
 * wait until no requests remain.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CatalogueService;
using HondanaSan;

/// <summary>
/// テストの共通準備です。Jet の代わりは App.config が登録し、ADOX の代わりはビルドが出力に置きます。
/// 最初の Init で一度だけ、空いているポートでカタログ サーバを起動して Web サービスの接続先にし、
/// データの無い初めての起動を行います。
/// </summary>
public static class TestHost
{
    /// <summary>
    /// A static field initializer runs before the static constructor body, so _server exists when
    /// the constructor starts it.
    /// </summary>
    private static readonly CatalogueServer _server = new CatalogueServer(FreePort());
    /// <summary>テストが商品を加えるカタログ サーバです。</summary>
    public static CatalogueServer Server { get { return _server; } }
    /// <summary>
    /// Starts true so that waiting before any request returns at once.
    /// </summary>
    private static volatile bool _requestsEnded = true;

    static TestHost()
    {
        // Removing stored settings makes each run a first start with no data.
        if (Directory.Exists(MySettings.SettingsDirectory))
            Directory.Delete(MySettings.SettingsDirectory, true);
        MySettings.ProviderAndConnection[0] = "Stubs.Jet";
        _server.Start();
        // Mono はテストの App.config の applicationSettings を読まないので、接続先はここで設定します。
        HondanaSan.Properties.Settings.Default["HondanaSan_Amazon_AWSECommerceService"] = _server.Url;
        AppDomain.CurrentDomain.DomainUnload += delegate { _server.Dispose(); };
        // MainForm の Load がデータベースと Items 表を作ります。
        using (MainForm form = new MainForm())
        {
            form.Show();
            // フォームの無いテストのため、Load が SearchManager に付けたハンドラと同期コンテキストを外します。
            foreach (EventInfo e in typeof(SearchManager).GetEvents())
            {
                // Handlers are matched by the name pattern "Instance_" plus the event name, and
                // events with no such method are skipped.
                MethodInfo handler = typeof(MainForm).GetMethod("Instance_" + e.Name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (handler != null)
                    e.RemoveEventHandler(SearchManager.Instance, Delegate.CreateDelegate(e.EventHandlerType, form, handler));
            }
        }
        SearchManager.Instance.SynchronizingObject = null;
        // AllEndRequest は要求が空になった時の最後の通知で、IsAlive が false になった後に送られます。
        SearchManager.Instance.AddRequest += delegate { _requestsEnded = false; };
        SearchManager.Instance.AllEndRequest += delegate { _requestsEnded = true; };
    }

    private static int FreePort()
    {
        // Port 0 lets the system choose a free port, which is read back before the listener stops.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>
    /// Empty: calling it only makes the runtime run the static constructor.
    /// </summary>
    public static void Init()
    {
    }

    /// <summary>
    /// SearchManager に実行中や待ちの要求が無くなるまで、メッセージを処理しながら待ちます。
    /// 要求はウィンドウへ結果を送り終えるまで待つので、送り先のウィンドウを閉じる前に呼びます。
    /// 閉じたウィンドウへ送る要求はいつまでも待ち、テストの AppDomain がアンロードできなくなります。
    /// </summary>
    public static void WaitForRequests()
    {
        Pump(() => _requestsEnded);
    }

    /// <summary>
    /// done が真になるまで (長くて 30 秒) メッセージを処理しながら待ち、done の値を返します。
    /// </summary>
    public static bool Pump(Func<bool> done)
    {
        // done is checked every 20 ms. It is checked once more on return, so a condition met just
        // at the deadline still counts as true.
        for (DateTime end = DateTime.Now.AddSeconds(30); !done() && DateTime.Now < end; Thread.Sleep(20))
            Application.DoEvents();
        return done();
    }

    /// <summary>
    /// テストが開くメイン ウィンドウです。閉じる前に WaitForRequests で要求を待ちます。
    /// </summary>
    public class Window : MainForm
    {
        protected override void Dispose(bool disposing)
        {
            // Waits only on explicit disposal, not on the finalizer path.
            if (disposing)
                WaitForRequests();
            base.Dispose(disposing);
        }
    }
}
