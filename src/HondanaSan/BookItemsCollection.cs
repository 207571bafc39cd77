/*
 * Presents the child nodes of a Windows Forms TreeNodeCollection as a list of BaseBookItems. Each
 * node is cast on the way out, and items pass straight into the wrapped collection on the way in.
 * Insert, and so Add, raises ItemAdded once the node is in the tree. RemoveAt, and so Remove,
 * raises ItemRemoved with the item it took out. Clear and the indexer setter change the tree
 * without raising either event. The attribute classes above carry per-class settings such as an
 * image key and a file extension, as NewBookItems declares with Favorite and new.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using HondanaSan.Properties;

namespace HondanaSan
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
	public class BookItemsIconAttribute : Attribute
	{
		public string imageKey;
	}
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public class BookItemsCreateAttribute : Attribute
	{
		public string extension = string.Empty;
		public bool directory;
	}
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple=true, Inherited=true)]
	public class BookItemsSubFileAttribute : Attribute 
	{
		public string Extension = string.Empty;
		public BookItemsSubFileAttribute(string extension)
		{
			Extension = extension;
		}
	}
	[AttributeUsage(AttributeTargets.Method)]
	public class BookItemsMethodInfoAttribute
		: Attribute
	{
		public string Info;
		public BookItemsMethodInfoAttribute(string info)
		{
			Info = info;
		}
	}
	
	/// <summary>
	/// BaseBookItems.ItemsとBaseBookItems._TreeNodeCollectionの介在
	/// </summary>
	public class BookItemsCollection
		: IList<BaseBookItems>
	{
		/// <summary>
		/// The wrapped collection receives every read and write, so this list keeps no copy of its
		/// own.
		/// </summary>
		TreeNodeCollection _treeNodeCollection;
		public IEnumerable<BaseBookItems> Items
		{
			get
			{
				foreach (TreeNode node in _treeNodeCollection)
				{
					yield return (BaseBookItems)node;
				}
			}
		}

		public BookItemsCollection(TreeNodeCollection treeNodeCollection)
		{
			_treeNodeCollection = treeNodeCollection;
		}

		public IEnumerator<BaseBookItems> GetEnumerator()
		{
			foreach (TreeNode node in _treeNodeCollection)
			{
				yield return (BaseBookItems)node;
			}
		} 

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			foreach (TreeNode node in _treeNodeCollection)
			{
				yield return (BaseBookItems)node;
			}
		}

		
		public int IndexOf(BaseBookItems item)
		{
			return _treeNodeCollection.IndexOf(item);
		}

		
		public void Insert(int index, BaseBookItems item)
		{
			_treeNodeCollection.Insert(index, item);
			if (ItemAdded != null) ItemAdded(this, new ItemEventArgs(item));
		}

		public void RemoveAt(int index)
		{
			// The item is read before removal because afterwards the index no longer points to it,
			// and the event must report the removed item.
			BaseBookItems item = this[index];
			_treeNodeCollection.RemoveAt(index);
			if (ItemRemoved != null) ItemRemoved(this, new ItemEventArgs(item));
		}

		public BaseBookItems this[int index]
		{
			get
			{
				return (BaseBookItems)_treeNodeCollection[index];
			}
			set
			{
				_treeNodeCollection[index] = value;
			}
		}

		public void Add(BaseBookItems item)
		{
			// Appending through Insert at Count is what makes Add raise ItemAdded.
			Insert(Count, item);
		}

		public void Clear()
		{
			_treeNodeCollection.Clear();
		}

		public bool Contains(BaseBookItems item)
		{
			return _treeNodeCollection.Contains(item);
		}

		public void CopyTo(BaseBookItems[] array, int arrayIndex)
		{
			// Copying stops at the end of the array or the end of the list, whichever comes first;
			// with Count 3, an array of length 5 and arrayIndex 1, items 0 to 2 land in slots 1 to
			// 3.
			for (int i = 0 ; i + arrayIndex != array.Length ; i++)
			{
				if (i >= Count)
				{
					return;
				}
				array[i + arrayIndex] = this[i];
			}
		}

		public int Count
		{
			get { return _treeNodeCollection.Count; }
		}

		public bool IsReadOnly
		{
			get { return _treeNodeCollection.IsReadOnly; }
		}

		public bool Remove(BaseBookItems item)
		{
			int i = IndexOf(item);
			// IndexOf gives -1 when the item is not a child, so that case returns false without
			// raising ItemRemoved.
			if (0 <= i && i < Count)
			{
				RemoveAt(i);
				return true;
			}
			return false;
		}

		public class ItemEventArgs : EventArgs
		{
			private BaseBookItems _items;
			public BaseBookItems Items
			{
				get { return _items; }
			}
			public ItemEventArgs(BaseBookItems items)
			{
				_items = items;
			}
		}
		public delegate void ItemEventHandler(object sender, ItemEventArgs e);
		public event ItemEventHandler ItemAdded;
		public event ItemEventHandler ItemRemoved;
	}
}
