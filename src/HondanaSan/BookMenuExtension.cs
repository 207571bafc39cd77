/*
 * Adds context-menu entries for a book item, found by reflection. Attach scans the executing
 * assembly for BookMenuExtension subclasses and checks each one's BookMenuExtension attributes
 * against the item's runtime type. For each match it builds the extension with that item and
 * appends the extension's entries after a separator. Every added item gets a name starting with
 * BookMenuExtension_, and the Closing handler that Attach subscribes removes all such items, so
 * the menu is back to its own items before its next use. The two extensions here set or clear a
 * SyncTagBookItems color, and clear a FavoriteBookItems.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Reflection;

namespace HondanaSan
{
    /// <summary>
    /// Marks a BookMenuExtension subclass with the book-item type it serves; AllowMultiple lets one
    /// extension list several types, and Attach also accepts subclasses of each listed type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BookMenuExtensionAttribute : Attribute
    {
        public BookMenuExtensionAttribute(Type type)
        {
            _type = type;
        }

        Type _type;

        public Type Type
        {
            get
            {
                return _type;
            }
        }
    }

    /// <summary>
    /// Base for context-menu extensions bound to one book item. Attach builds a subclass only
    /// through a public constructor taking exactly one BaseBookItems, so a subclass without that
    /// signature is silently skipped.
    /// </summary>
    public abstract class BookMenuExtension
    {
        public BookMenuExtension(BaseBookItems bookItem)
        {
            _bookItems = bookItem;
        }

        BaseBookItems _bookItems;

        public BaseBookItems BookItems
        {
            get
            {
                return _bookItems;
            }
        }

        public abstract IEnumerable<BookMenuExtensionMenuItem> MenuItem
        {
            get;
        }

        public class BookMenuExtensionMenuItem
        {
            public BookMenuExtensionMenuItem(string itemTitle, EventHandler click)
            {
                _itemTitle = itemTitle;
                this.Click = click;
            }

            string _itemTitle;

            public string ItemTitle
            {
                get
                {
                    return _itemTitle;
                }
            }

            public EventHandler Click;
        }

        public static void Attach(BaseBookItems bookItem, ContextMenuStrip menu)
        {
            if (bookItem == null)
                throw new ArgumentNullException("item");
            if (menu == null)
                throw new ArgumentNullException("menu");
            // Only types in the executing assembly are scanned, and the scan is repeated on every
            // call, so an extension must live in this assembly to be found.
            foreach (Type type in Assembly.GetExecutingAssembly().GetTypes())
            {
                if (type.IsSubclassOf(typeof(BookMenuExtension)))
                {
                    foreach (object item in type.GetCustomAttributes(typeof(BookMenuExtensionAttribute), false))
                    {
                        BookMenuExtensionAttribute attr = item as BookMenuExtensionAttribute;
                        // Matches the item's exact type or any type it derives from; e.g. an item
                        // whose class derives from SyncTagBookItems still gets
                        // TagBookMenuExtension's entries.
                        if (attr.Type == bookItem.GetType() || bookItem.GetType().IsSubclassOf(attr.Type))
                        {
                            var ctor = type.GetConstructor(new Type[] { typeof(BaseBookItems) });
                            if (ctor != null)
                            {
                                BookMenuExtension extension = (BookMenuExtension)ctor.Invoke(new object[] { bookItem });
                                // Reset per extension, so each extension that yields at least one
                                // entry gets its own separator in front of its entries, and one
                                // that yields none adds nothing.
                                bool separatorAdded = false;
                                foreach (var extensionItem in extension.MenuItem)
                                {
                                    if (!separatorAdded)
                                    {
                                        ToolStripSeparator sep = new ToolStripSeparator();
                                        sep.Name = "BookMenuExtension_Separator";
                                        menu.Items.Add(sep);
                                        separatorAdded = true;
                                    }
                                    ToolStripMenuItem mi = new ToolStripMenuItem(extensionItem.ItemTitle);
                                    mi.Click += extensionItem.Click;
                                    // The shared prefix, which the separator's name also carries,
                                    // is what menu_Closing searches for; a name is the prefix plus
                                    // the title, so two entries with the same title get the same
                                    // name.
                                    mi.Name = "BookMenuExtension_" + extensionItem.ItemTitle;
                                    menu.Items.Add(mi);
                                }
                                menu.Closing += new ToolStripDropDownClosingEventHandler(menu_Closing);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs as the menu starts closing: removes every item whose name starts with the prefix,
        /// separators included, then unsubscribes, which works with a new delegate because
        /// delegates compare by target and method.
        /// </summary>
        static void menu_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            int index = 0;
            while (((ContextMenuStrip)sender).Items.Count > index)
            {
                var item = ((ContextMenuStrip)sender).Items[index];
                // The index advances only when nothing is removed, because RemoveAt shifts the
                // next item into the same slot.
                if (item.Name.StartsWith("BookMenuExtension_"))
                    ((ContextMenuStrip)sender).Items.RemoveAt(index);
                else
                    index++;
            }
            ((ContextMenuStrip)sender).Closing -= new ToolStripDropDownClosingEventHandler(menu_Closing);
        }
    }

    [BookMenuExtension(typeof(SyncTagBookItems))]
    public class TagBookMenuExtension : BookMenuExtension
    {
        public TagBookMenuExtension(BaseBookItems item)
            : base(item)
        {
            // Rejecting other types here means the casts to SyncTagBookItems in the click handlers
            // cannot throw, even for an instance built outside Attach.
            if (!(item is SyncTagBookItems))
            {
                throw new ArgumentException("item");
            }
        }

        public override IEnumerable<BookMenuExtension.BookMenuExtensionMenuItem> MenuItem
        {
            get
            {
                yield return new BookMenuExtensionMenuItem("タグ色の選択", OnSelectColorClick);
                yield return new BookMenuExtensionMenuItem("タグ色のクリア", OnClearColorClick);
                yield break;
            }
        }

        void OnSelectColorClick(object sender, EventArgs e)
        {
            ColorDialog dialog = new ColorDialog();
            // The dialog opens on the item's current color, and only an OK result writes the
            // choice back, so Cancel leaves the item unchanged.
            dialog.Color = ((SyncTagBookItems)BookItems).Color;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                ((SyncTagBookItems)BookItems).Color = dialog.Color;
            }
        }

        /// <summary>
        /// Color.Empty is the cleared value; it is not equal to any ARGB color, transparent black
        /// included, so a cleared color stays distinguishable from a chosen one.
        /// </summary>
        void OnClearColorClick(object sender, EventArgs e)
        {
            ((SyncTagBookItems)BookItems).Color = System.Drawing.Color.Empty;
        }
    }

    [BookMenuExtension(typeof(FavoriteBookItems))]
    public class FavoriteBookMenuExtension : BookMenuExtension
    {
        public FavoriteBookMenuExtension(BaseBookItems item)
            : base(item)
        {
            if (!(item is FavoriteBookItems))
            {
                throw new ArgumentException("item");
            }
        }

        public override IEnumerable<BookMenuExtension.BookMenuExtensionMenuItem> MenuItem
        {
            get
            {
                yield return new BookMenuExtensionMenuItem("内容のクリア", OnClearClick);
                yield break;
            }
        }

        void OnClearClick(object sender, EventArgs e)
        {
            ((FavoriteBookItems)BookItems).ClearItems();
        }
    }
}
