/*
 * Keeps a list keyed by ASIN whose update, insert, compaction and clear operations each forward to
 * the matching internal routine of the base class, adding the Favorite storage flag.
 */
using HondanaSan.Amazon;
using System.Data;

namespace HondanaSan
{
    [BookItemsIcon(imageKey="Favorite")]
    [BookItemsCreate(extension = "favorite")]
    public class FavoriteBookItems : LogBookItems
    {
        public FavoriteBookItems(string name, BaseBookFolder parent)
            : base(name, parent)
        {
        }

        public override BookItemElementName KeyElementType
        {
            get { return BookItemElementName.Asin; }
        }

        public override BookItemElementName StorageElementType
        {
            get { return base.StorageElementType | BookItemElementName.Favorite; }
        }

        [BookItemsMethodInfo("値段情報の更新")]
        public override void Update()
        {
            UpdateItemsInternal();
        }

        public override void AddItem(DataRow row)
        {
            // New rows are inserted at index 0, so the newest addition sits at the top.
            InsertItemInternal(row, 0);
        }

        public override void Compaction()
        {
            CompactionInternal();
        }

        public void ClearItems()
        {
            ClearItemsInternal();
        }
    }
}
