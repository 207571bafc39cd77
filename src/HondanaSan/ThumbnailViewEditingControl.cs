/*
 * Supplies an editing text box whose own validation never cancels, so leaving it is not blocked.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace HondanaSan
{
    /// <summary>ThumbnailListViewの編集時のエディット・コントロールクラス</summary>
    /// <remarks>
    /// 使用はしないが、編集イベント時ListViewが特殊なコントロールを使うため用意。
    /// </remarks>
    internal class ThumbnailViewEditingControl : DataGridViewTextBoxEditingControl
    {
        /// <summary>コントロールを作る</summary>
        public ThumbnailViewEditingControl()
            : base()
        {
        }

        /// <summary>エディット中のコントロールの妥当性を検証する。常に有効とする。</summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            // Cleared before base handling; Validating subscribers still run and may set it again.
            e.Cancel = false;
            base.OnValidating(e);
        }
    }
}
