using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using CatalogueService;
using HondanaSan;

/// <summary>
/// テストの共通準備です。Jet の代わりは App.config が登録し、ADOX の代わりは
/// ビルドが出力に置きます。ここではデータベースを初めての起動の状態にし、カタログ サーバを一度だけ起動して Web サービスの接続先にします。
/// </summary>
public static class TestHost
{
    private static CatalogueServer _server;

    public static void Init()
    {
        if (_server != null)
            return;
        if (File.Exists(MySettings.ItemsFilePath))
            File.Delete(MySettings.ItemsFilePath);
        MySettings.ProviderAndConnection[0] = "Stubs.Jet";
        // 空いているポートを使います。
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        _server = new CatalogueServer(port);
        _server.Start();
        // Mono's settings provider does not read the test dll's applicationSettings.
        HondanaSan.Properties.Settings.Default["HondanaSan_Amazon_AWSECommerceService"] = _server.Url;
        AppDomain.CurrentDomain.DomainUnload += delegate { _server.Dispose(); };
    }
}
