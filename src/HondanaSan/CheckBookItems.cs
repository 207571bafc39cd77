/*
 * Extends the favorite list with a periodic check. Update stamps LastUpdate, refreshes the items
 * through the base class, then flags and reports each live row whose publication date has arrived.
 * Edits to a live row's columns are reported to SearchManager one by one, except while AddItem is
 * inserting, which is what _isInserting guards. LastUpdate is written to the header and read back
 * from it. ItemLookupComplete_CheckItemInitialize fills a row from the first item of a lookup
 * response and builds a status message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using HondanaSan.Amazon;

namespace HondanaSan
{
    [BookItemsIcon(imageKey="ItemCheck")]
    [BookItemsCreate(extension = "check")]
    public class CheckBookItems : FavoriteBookItems
    {
        /// <summary>
        /// Setting a different value rewrites the header at once; assigning the same value writes
        /// nothing.
        /// </summary>
        public DateTime LastUpdate
        {
            get
            {
                return _lastUpdate;
            }
            set
            {
                if (LastUpdate != value)
                {
                    _lastUpdate = value;
                    WriteHeader();
                }
            }
        }
        /// <summary>
        /// MinValue makes the first ScheduleUpdate call find the list overdue for any ordinary
        /// span.
        /// </summary>
        private DateTime _lastUpdate = DateTime.MinValue;

        public CheckBookItems(string name, BaseBookFolder parent)
            : base(name, parent)
        {
        }

        public override BookItemElementName StorageElementType
        {
            // Adds the Check flag to the flags the base types already combine, so all of them are
            // kept together.
            get { return base.StorageElementType | BookItemElementName.Check; }
        }

        [BookItemsMethodInfo("値段チェック")]
        public override bool ScheduleUpdate(TimeSpan span)
        {
            // Returns true only when strictly more than span has passed since LastUpdate; it then
            // runs a full Update synchronously before returning.
            if (DateTime.Now - LastUpdate > span)
            {
                Update();
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only during AddItem, so that OnTableColumnChanging does not report the column
        /// writes made while a row is being inserted.
        /// </summary>
        private bool _isInserting = false;

        public override void AddItem(DataRow row)
        {
            try
            {
                // Set before the insert and cleared in finally, so a failed insert or update
                // cannot leave change reporting switched off. The row goes in at index 0, then
                // UpdateItem refreshes it for this list.
                _isInserting = true;
                DataRow newRow = InsertItemInternal(row, 0);
                UpdateItem(newRow, this);
            }
            finally
            {
                _isInserting = false;
            }
        }

        public override void Update()
        {
            try
            {
                ++SuspendFileWrite;
                // The counter is raised around the assignment, so the header write triggered by
                // the setter happens while SuspendFileWrite is raised; finally restores the
                // counter even if the setter throws.
                LastUpdate = DateTime.Now;
            }
            finally
            {
                --SuspendFileWrite;
            }
            DataTable table = AttachTable();
            base.Update();
            foreach (DataRow row in table.Rows)
            {
                // Only rows not yet flagged and not deleted are examined. Setting
                // PublicationDateCheck below makes each row report its release at most once: a row
                // dated today is reported on this pass and skipped on every later one.
                if ((bool)row[BookItemElementName.PublicationDateCheck.ToString()] == false &&
                    (bool)row[BookItemElementName.Delete.ToString()] == false)
                {
                    DateTime releaseDate = PublicationDateToDateTime(row[BookItemElementName.PublicationDate.ToString()] as string, true);
                    // The comparison is >=, so a release dated today already counts as released.
                    if (DateTime.Today >= releaseDate)
                    {
                        // The flag is written with SuspendFileWrite raised, and OnReleaseItem runs
                        // only after the counter is lowered. Because no insert is in progress, the
                        // write also passes through OnTableColumnChanging and is reported as a
                        // column change.
                        ++SuspendFileWrite;
                        try
                        {
                            row[BookItemElementName.PublicationDateCheck.ToString()] = true;
                        }
                        finally
                        {
                            --SuspendFileWrite;
                        }
                        SearchManager.Instance.OnReleaseItem(row, releaseDate);
                    }
                }
            }
        }

        protected override Dictionary<string, string> OnWriteHeader()
        {
            Dictionary<string, string> headers = base.OnWriteHeader();
            // Written with DateTime.ToString, the form OnReadHeader later reads back with
            // DateTime.Parse.
            headers.Add("LastUpdate", LastUpdate.ToString());
            return headers;
        }

        protected override void OnReadHeader(string key, string value)
        {
            switch (key)
            {
                case "LastUpdate":
                    // An unparsable value is ignored and LastUpdate keeps its prior value. Every
                    // key, this one included, still goes to the base reader.
                    try
                    {
                        LastUpdate = System.DateTime.Parse(value);
                    }
                    catch { }
                    break;
            }
            base.OnReadHeader(key, value);
        }

        protected override void OnTableColumnChanging(object sender, DataColumnChangeEventArgs e)
        {
            base.OnTableColumnChanging(sender, e);
            // Inserts are skipped. Otherwise only live rows are considered, and a change is
            // reported only when the proposed value differs from the current one per ObjectEquals.
            // A column name that is not a BookItemElementName member makes Enum.Parse throw; that
            // exception, like any other here, is swallowed, so the edit itself still proceeds.
            if (!_isInserting)
            {
                try
                {
                    bool isDelete = (bool)GetDataRowValue(e.Row, BookItemElementName.Delete);
                    if (!isDelete)
                    {
                        BookItemElementName itemElement = (BookItemElementName)Enum.Parse(typeof(BookItemElementName), e.Column.ColumnName);
                        object oldValue = e.Row[e.Column];
                        object newValue = e.ProposedValue;
                        if (!ObjectEquals(oldValue, newValue))
                        {
                            SearchManager.Instance.OnCheckBookItemsChanged(itemElement, e.Row, oldValue, newValue);
                        }
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Each check throws when a layer of the response is missing or empty, and the first error
        /// of the first item is thrown with its message and code. Only the first item of the first
        /// group is copied into a live row, because both breaks stop after one pass. The message
        /// names the row's title, or the requested ItemId when the title is empty, and is null when
        /// args is null.
        /// </summary>
        private string ItemLookupComplete_CheckItemInitialize(ItemLookupResponse response, ItemLookup itemLookup, object args)
        {
            string message = null;
            DataRow row = (DataRow)args;
            if (response == null)
                throw new Exception("結果取得できませんでした｡");
            if (response.Items == null)
                throw new Exception("結果取得できませんでした｡");
            if (response.Items.Length == 0)
                throw new Exception("結果取得できませんでした｡");
            if (response.Items[0].Item == null || response.Items[0].Item.Length == 0)
                throw new Exception("結果取得できませんでした｡");
            if(response.Items[0].Item[0].Errors != null)
                throw new Exception(response.Items[0].Item[0].Errors[0].Message + ":" + response.Items[0].Item[0].Errors[0].Code);
            if(row != null)
            {
                bool deleted = (bool)GetDataRowValue(row, BookItemElementName.Delete, false);
                if (!deleted)
                {
                    foreach (Items items in response.Items)
                    {
                        foreach (Item item in items.Item)
                        {
                            try
                            {
                                ++SuspendFileWrite;
                                AmazonItemToDataRow(row, item);
                            }
                            finally
                            {
                                --SuspendFileWrite;
                            }
                            break;
                        }
                        break;
                    }
                }
                string title = GetDataRowValue(row, BookItemElementName.Title) as string;
                if (!string.IsNullOrEmpty(title))
                {
                    message = string.Format("｢{0}｣についての監視の準備を完了しました。", title);
                }
                else
                {
                    message = string.Format("Asin:{0}についての監視の準備を完了しました。", itemLookup.Request[0].ItemId);
                }
            }
            return message;
        }
    }
}
