/*
 * Declares a favorite-type book list tied by its BookItemsCreate attribute to the "ean" extension,
 * whose key element is the EAN.
 */
namespace HondanaSan
{
    /// <summary>
    /// 入力されたEANのリストです｡更新で各EANを一つずつ検索します｡
    /// </summary>
    [BookItemsCreate(extension = "ean")]
    public class EANSearchBookItems : FavoriteBookItems
    {
        public EANSearchBookItems(string name, BaseBookFolder parent)
            : base(name, parent)
        {
        }

        public override BookItemElementName KeyElementType
        {
            // Fixed value, so every instance of this list reports EAN as its key element.
            get { return BookItemElementName.EAN; }
        }
    }
}
