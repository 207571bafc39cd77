/*
 * Tests that book folders and lists persist on disk under MySettings.ItemsPath. Each test builds a
 * tree with BaseBookItems.CreateRoot and adds items through CreateObject. It then calls CreateRoot
 * a second time and finds the item by title, so the assertions see what was read back from the
 * files rather than the objects in memory. The constructor runs TestHost.Init before every test
 * and shows the main window only once per process. Most tests Dispose what they created, which
 * also deletes its files.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using HondanaSan;
using Xunit;

public class BookItemsTests
{
    /// <summary>
    /// Static because xUnit builds a new instance of the class for every test, and the window
    /// should be shown only once across all of them.
    /// </summary>
    static bool _started;

    public BookItemsTests()
    {
        TestHost.Init();
        // The root reads the tags from [Items], which the window makes on its first start.
        if (!_started)
            using (MainForm form = new TestHost.Window())
                form.Show();
        // Set only after the window has been disposed, so if Show throws, the next test tries to
        // make [Items] again.
        _started = true;
    }

    /// <summary>
    /// Compares titles exactly and gives null when no item matches; the removal test relies on that
    /// null.
    /// </summary>
    static BaseBookItems Find(BaseBookFolder folder, string title)
    {
        return folder.Items.FirstOrDefault(i => i.Title == title);
    }

    /// <summary>
    /// The two columns are untyped, so they hold strings, and the row comes back still attached to
    /// its one-row table. AddItem reads Asin and Title from it.
    /// </summary>
    static DataRow Row(string asin, string title)
    {
        DataTable t = new DataTable();
        t.Columns.Add("Asin");
        t.Columns.Add("Title");
        return t.Rows.Add(asin, title);
    }

    [Fact]
    public void CreatedFolderIsReadAgainFromItsDirectory()
    {
        RootBookFolder root = BaseBookItems.CreateRoot();
        // The last argument is false here, unlike the fixed list in the next test; the directory
        // name is built from folder.Title plus ".folder".
        BaseBookItems folder = BaseBookItems.CreateObject(typeof(BookFolder), root.ItemFolder, "棚", false);
        Assert.True(Directory.Exists(MySettings.ItemsPath + "\\" + folder.Title + ".folder"));

        // A fresh root reads the tree from disk again, so finding a BookFolder there shows it was
        // rebuilt from the directory alone.
        Assert.IsType<BookFolder>(Find(BaseBookItems.CreateRoot().ItemFolder, folder.Title));
        folder.Dispose();
    }

    [Fact]
    public void ListMadeBesideASystemListStaysInTheTree()
    {
        RootBookFolder root = BaseBookItems.CreateRoot();
        BaseBookItems folder = BaseBookItems.CreateObject(typeof(BookFolder), root.ItemFolder, "並び", false);
        // Created with the flag true, which the test name calls a system list; the list created
        // after it with false must still be a node of the folder.
        BaseBookItems.CreateObject(typeof(FavoriteBookItems), folder, "固定", true);
        BaseBookItems fav = BaseBookItems.CreateObject(typeof(FavoriteBookItems), folder, "後から", false);
        Assert.Contains(fav, folder.Nodes.Cast<object>());
    }

    [Fact]
    public void RenamedListKeepsItsRows()
    {
        RootBookFolder root = BaseBookItems.CreateRoot();
        FavoriteBookItems fav = (FavoriteBookItems)BaseBookItems.CreateObject(typeof(FavoriteBookItems), root.ItemFolder, "改名前", false);
        fav.AddItem(Row("A1", "本一"));
        // The GUID suffix makes the new title unique, so a file left behind by an earlier run
        // cannot satisfy the lookup below.
        string title = "改名後" + Guid.NewGuid().ToString("N");
        fav.Title = title;

        FavoriteBookItems read = (FavoriteBookItems)Find(BaseBookItems.CreateRoot().ItemFolder, title);
        Assert.Equal("本一", read.GetViewTable().Rows.Find("A1")["Title"]);
        // The log under the old name must be gone; only the renamed files remain.
        Assert.False(File.Exists(MySettings.ItemsPath + "\\改名前.favorite.log"));
        read.Dispose();
    }

    [Fact]
    public void RowsWrittenThroughTheQueueAreReadBackInOrder()
    {
        RootBookFolder root = BaseBookItems.CreateRoot();
        FavoriteBookItems fav = (FavoriteBookItems)BaseBookItems.CreateObject(typeof(FavoriteBookItems), root.ItemFolder, "順序", false);
        fav.AddItem(Row("A1", "一"));
        fav.AddItem(Row("A2", "二"));
        // Re-adding A1 moves it back to the top.
        fav.AddItem(Row("A1", "一"));

        FavoriteBookItems read = (FavoriteBookItems)Find(BaseBookItems.CreateRoot().ItemFolder, fav.Title);
        DataTable table = read.GetViewTable();
        // A1 was added twice, but the expected result is A1 then A2 with a count of 2. The second
        // add moved A1 rather than duplicating it.
        Assert.Equal(new[] { "A1", "A2" }, table.Rows.Cast<DataRow>().Select(r => (string)r["Asin"]));
        Assert.Equal("二", table.Rows[1]["Title"]);
        Assert.Equal(2u, read.Count);

        // AddID moves a known key to the end; a line feed in a value stays inside it.
        read.AddID("A1");
        read.AddItem(Row("A3", "三\n続き"));
        table = ((FavoriteBookItems)Find(BaseBookItems.CreateRoot().ItemFolder, fav.Title)).GetViewTable();
        // Worked order: A3 is added at the top, A2 stays, and A1 is moved to the end, giving A3,
        // A2, A1.
        Assert.Equal(new[] { "A3", "A2", "A1" }, table.Rows.Cast<DataRow>().Select(r => (string)r["Asin"]));
        // The "\n" that was written is read back as "\r\n".
        Assert.Equal("三\r\n続き", table.Rows[0]["Title"]);
        read.Dispose();
    }

    [Fact]
    public void UnreadLogIsNotCompactedAway()
    {
        RootBookFolder root = BaseBookItems.CreateRoot();
        FavoriteBookItems fav = (FavoriteBookItems)BaseBookItems.CreateObject(typeof(FavoriteBookItems), root.ItemFolder, "読めない", false);
        fav.AddItem(Row("A1", "一"));
        FavoriteBookItems read = (FavoriteBookItems)Find(BaseBookItems.CreateRoot().ItemFolder, fav.Title);
        // Another program holds the log while the list is read.
        using (File.Open(fav.LogFilePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            read.GetViewTable();
        // The log could not be read above, so Compaction is expected to throw instead of rewriting
        // the list from an empty view.
        Assert.ThrowsAny<Exception>(() => read.Compaction());

        // A fresh read still finds A1, which shows that the failed compaction lost no rows.
        read = (FavoriteBookItems)Find(BaseBookItems.CreateRoot().ItemFolder, fav.Title);
        Assert.Equal("一", read.GetViewTable().Rows.Find("A1")["Title"]);
        read.Dispose();
    }

    [Fact]
    public void RemovedListTakesItsFilesAlong()
    {
        RootBookFolder root = BaseBookItems.CreateRoot();
        FavoriteBookItems fav = (FavoriteBookItems)BaseBookItems.CreateObject(typeof(FavoriteBookItems), root.ItemFolder, "削除", false);
        fav.AddItem(Row("A1", "一"));
        string path = MySettings.ItemsPath + "\\" + fav.Title + ".favorite";
        Assert.True(File.Exists(path) && File.Exists(path + ".log"));
        bool removed = false;
        // Dispose must raise RemovedItems as well as delete the list file and its .log.
        fav.RemovedItems += (s, e) => removed = true;

        fav.Dispose();

        Assert.True(removed);
        Assert.False(File.Exists(path) || File.Exists(path + ".log"));
        Assert.Null(Find(root.ItemFolder, fav.Title));
        // Assert.Throws needs the exact type, so disposing the root's cart list must throw a plain
        // Exception, not a subclass.
        Assert.Throws<Exception>(() => root.CartItems.Dispose());
    }

    [Fact]
    public void TitleRefusesNullAndCancel()
    {
        RootBookFolder root = BaseBookItems.CreateRoot();
        FavoriteBookItems fav = (FavoriteBookItems)BaseBookItems.CreateObject(typeof(FavoriteBookItems), root.ItemFolder, "取消", false);
        fav.AddItem(Row("A1", "一"));
        string title = fav.Title;
        // Null must raise ArgumentNullException before any handler runs, while the cancel handler
        // below is not attached yet.
        Assert.Throws<ArgumentNullException>(() => fav.Title = null);
        fav.TitleChanging += (s, e) => e.Cancel = true;

        // A cancelled TitleChanging makes the setter throw, and the title and the file keep their
        // old name.
        Assert.ThrowsAny<Exception>(() => fav.Title = "別名");

        Assert.Equal(title, fav.Title);
        Assert.True(File.Exists(MySettings.ItemsPath + "\\" + title + ".favorite"));
        fav.Dispose();
    }

    [Fact]
    public void TitleRefusesAnEmptyName()
    {
        RootBookFolder root = BaseBookItems.CreateRoot();
        FavoriteBookItems fav = (FavoriteBookItems)BaseBookItems.CreateObject(typeof(FavoriteBookItems), root.ItemFolder, "空名", false);
        // Assert.Throws matches the exact type, so an empty name must raise ArgumentException
        // itself, not ArgumentNullException.
        Assert.Throws<ArgumentException>(() => fav.Title = "");
        fav.Dispose();
    }

    [Fact]
    public void FailedWriteStaysQueuedUntilRetried()
    {
        RootBookFolder root = BaseBookItems.CreateRoot();
        FavoriteBookItems fav = (FavoriteBookItems)BaseBookItems.CreateObject(typeof(FavoriteBookItems), root.ItemFolder, "失敗", false);
        // A directory in the log's place makes the write fail.
        Directory.CreateDirectory(fav.LogFilePath);
        int reported = 0;
        // The second report frees the path and asks for a retry.
        FileWriteExceptionEvent handler = (s, e) =>
        {
            if (++reported == 2)
            {
                Directory.Delete(fav.LogFilePath);
                e.Cancel = false;
            }
        };
        // Windows of other tests leave their handlers (a dialog) on the shared SearchManager.
        FieldInfo field = typeof(SearchManager).GetField("FileWriteException", BindingFlags.NonPublic | BindingFlags.Instance);
        object others = field.GetValue(SearchManager.Instance);
        field.SetValue(SearchManager.Instance, handler);
        try
        {
            // Trace: the write fails and is reported once, and Cancel is left as it was, so the
            // row stays queued. Dequeuing tries again, fails again, and gives report 2. The
            // handler then removes the directory and clears Cancel, and the retried write
            // completes.
            fav.AddItem(Row("A1", "一"));
            Assert.Equal(1, reported);
            Assert.False(fav.IsFileWriteCompleted);

            fav.DequeueFileWriteQueue();
            Assert.Equal(2, reported);
            Assert.True(fav.IsFileWriteCompleted);
        }
        finally
        {
            field.SetValue(SearchManager.Instance, others);
        }
        // The row read back from a new root shows that the retried write reached the file.
        FavoriteBookItems read = (FavoriteBookItems)Find(BaseBookItems.CreateRoot().ItemFolder, fav.Title);
        Assert.Equal("一", read.GetViewTable().Rows.Find("A1")["Title"]);
        read.Dispose();
    }
}
