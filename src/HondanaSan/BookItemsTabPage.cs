/*
 * Keeps a WinForms TabPage tied to one BaseBookItems collection: the tab caption follows the
 * collection's Title, and the tab leaves its TabControl when the collection raises RemovedItems.
 * The BookItems setter is the one place that moves both event subscriptions from an old collection
 * to a new one. The constructors store the wrapper in the TabPage's Tag so the explicit cast can
 * find it again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace HondanaSan
{
    /// <summary>
    /// Wraps a TabPage whose Tag points back to this object, so it converts to its TabPage
    /// implicitly and a TabPage converts back by an explicit cast.
    /// </summary>
    public class BookItemsTabPage
    {
        #region Data
        
        private bool _lock;
        
        /// <summary>
        /// XmlSerializer skips this property, which leaves Path and Lock as this class's public
        /// read-write properties.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public BaseBookItems BookItems
        {
            get
            {
                return _bookItems;
            }
            set
            {
                // Assigning the same instance does nothing, so handlers are never attached twice.
                // Otherwise the old collection is detached and the caption cleared before the new
                // one is attached and its Title shown. Assigning null leaves an empty caption.
                if (object.ReferenceEquals(_bookItems,value) == false)
                {
                    if (BookItems != null)
                    {
                        _tabPage.Text = string.Empty;
                        BookItems.TitleChanged -= BaseBookItems_TitleChanged;
                        BookItems.RemovedItems -= BookItems_RemoveItems;
                    }
                    _bookItems = value;
                    if (_bookItems != null)
                    {
                        _tabPage.Text = _bookItems.Title;
                        BookItems.TitleChanged += BaseBookItems_TitleChanged;
                        BookItems.RemovedItems += BookItems_RemoveItems;
                    }
                }
            }
        }
        private BaseBookItems _bookItems;
        
        public bool Lock
        {
            get
            {
                return _lock;
            }
            set
            {
                _lock = value;
            }
        }

        public string Path
        {
            get
            {
                // While a collection is attached, its FullPath wins, and a value set here is kept
                // but not returned until BookItems becomes null.
                if (_bookItems != null)
                    return _bookItems.FullPath;
                return _path;
            }
            set
            {
                if (_path != value)
                {
                    _path = value;
                }
            }
        }
        private string _path;
        
        #endregion //data

        private TabPage _tabPage = new TabPage();

        public static implicit operator TabPage(BookItemsTabPage page)
        {
            return page._tabPage;
        }

        /// <summary>
        /// Returns null when the Tag is not a BookItemsTabPage, for example on a tab created
        /// elsewhere.
        /// </summary>
        public static explicit operator BookItemsTabPage(TabPage tabPage)
        {
            return tabPage.Tag as BookItemsTabPage;
        }

        public BookItemsTabPage()
        {
            _tabPage.Tag = this;
        }
        public BookItemsTabPage(BaseBookItems book) : this()
        {
            _tabPage.Tag = this;
            BookItems = book;
        }

        /// <summary>
        /// タイトルが変更された時に呼ばれる
        /// </summary>
        void BaseBookItems_TitleChanged(object sender, EventArgs e)
        {
            _tabPage.Text = _bookItems.Title;
        }

        /// <summary>
        /// BookItems削除時呼ばれてタブを閉じる
        /// </summary>
        void BookItems_RemoveItems(object sender, EventArgs e)
        {
            // If the tab is not inside a TabControl, parent is null and the exception is
            // swallowed, so nothing is removed.
            try
            {
                TabControl parent = _tabPage.Parent as TabControl;
                parent.TabPages.Remove(_tabPage);
            }
            catch
            {
            }
        }
    }
}
