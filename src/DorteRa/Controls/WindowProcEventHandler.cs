using System.ComponentModel;
using System.Windows.Forms;

namespace DorteRa.Controls
{
    /// <summary>
    /// ウィンドウプロシージャのメッセージを受け取るイベントのハンドラを表します。
    /// </summary>
    internal delegate void WindowProcEventHandler(object sender, ref Message m, CancelEventArgs e);
}
