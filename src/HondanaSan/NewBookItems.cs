using System;
using System.Linq;
using System.Data;
namespace HondanaSan
{
	[BookItemsIcon(imageKey="Favorite")]
	[BookItemsCreate(extension="new")]
	public class NewBookItems :FavoriteBookItems
	{

		public NewBookItems(string name, BaseBookFolder parent)
			:base(name, parent)
		{

		}

		/// <summary>
		/// New items are inserted at index 0, so the newest entry always comes first.
		/// </summary>
		public override void AddItem(DataRow row)
		{
			InsertItemInternal(row, 0);
		}

		/// <summary>
		/// Returns false, not an exception, when the row has no key column or the key is null or
		/// empty. Rows.Contains needs a primary key on the attached table.
		/// </summary>
		public bool Contains(DataRow row)
		{
			int keyIndex = row.Table.Columns.IndexOf(KeyElementType.ToString());
			if (keyIndex < 0)
			{
				return false;
			}
			// A DBNull or other non-string value in the key column gives null, and so false.
			string key = row[KeyElementType.ToString()] as string;
			if (string.IsNullOrEmpty(key))
			{
				return false;
			}
			DataTable table = AttachTable();
			return table.Rows.Contains(key);
		}
	}
}
