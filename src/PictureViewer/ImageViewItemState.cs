/*
 * Load state of an image item: loaded or no image, loading, or failed.
 */
namespace PictureViewer
{
    /// <summary>
    /// 画像の読み込み状態
    /// </summary>
    public enum ImageViewItemState
    {
        Normal = 0,     //読み込み済み、または画像なし
        Loading,        //読み込み中
        Error,          //読み込みに失敗した
    }
}
