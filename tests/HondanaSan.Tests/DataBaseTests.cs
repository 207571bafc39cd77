/*
 * Tests that setting a tag on a list row writes the row to the Items table, and that tag text, tag
 * renames and deletes, tag colours and local search work on what was written. Tag opens a fresh
 * list in a new tab and sets each row's Tag. Stored reads one column back through the settings'
 * read connection. Found runs a throwaway local search and collects the RecordIDs it returns.
 * Tests that span restarts dispose one form before the next Open, so the second form reads only
 * what the first one wrote.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HondanaSan;
using Xunit;
using static MainFormTests;

public class DataBaseTests
{
    /// <summary>
    /// 題名ごとに一行の一覧をタブに開き、各行に題名をタグとして付けます。
    /// </summary>
    static DataRow[] Tag(MainForm form, params string[] titles)
    {
        RootBookFolder root = F<RootBookFolder>(form, "_rootBookFolder");
        // A new Guid in the name gives every call its own list. Without it, lists from earlier
        // tests sharing the same items file could collide with this one.
        BaseBookItems items = BaseBookItems.CreateObject(typeof(FavoriteBookItems), root.ItemFolder, "一覧" + Guid.NewGuid().ToString("N"), false);
        DataTable t = new DataTable();
        t.Columns.Add("Asin");
        t.Columns.Add("Title");
        foreach (string title in titles)
            items.AddItem(t.Rows.Add(Guid.NewGuid().ToString("N").Substring(0, 10), title));
        F<TreeView>(form, "treeView").SelectedNode = items;
        F<ToolStripMenuItem>(form, "toolStripMenuItem_NewTab").PerformClick();
        // Lets the new tab bind its grid before the rows are read back from it.
        Application.DoEvents();
        // The grid's order need not match the arguments, so the rows are sorted by their title's
        // position in titles. That way result[i] always belongs to titles[i].
        DataRow[] rows = F<DataGridView>(form, "dataGridView1").Rows.Cast<DataGridViewRow>().Select(r => ((DataRowView)r.DataBoundItem).Row).OrderBy(r => Array.IndexOf(titles, r["Title"])).ToArray();
        foreach (DataRow row in rows)
            row["Tag"] = row["Title"];
        return rows;
    }

    /// <summary>
    /// The column name is spliced into the SQL text, while the ID travels in the positional ?
    /// parameter. ExecuteScalar returns the first column of the first row, or null when no row
    /// matches.
    /// </summary>
    static object Stored(string column, DataRow row)
    {
        DbCommand command = MySettings.Instance.ReadConnection.CreateCommand();
        command.CommandText = "SELECT " + column + " FROM [Items] WHERE ID=?";
        command.Parameters.Add(command.CreateParameter());
        // Stored IDs are "ASIN:" followed by the row's Asin.
        command.Parameters[0].Value = "ASIN:" + row["Asin"];
        return command.ExecuteScalar();
    }

    /// <summary>
    /// The search list is built in the temporary folder, and its rows are copied out before Dispose
    /// removes it.
    /// </summary>
    static object[] Found(MainForm form, SearchType type, string text)
    {
        LocalSearchBookItems search = (LocalSearchBookItems)BaseBookItems.CreateObject(typeof(LocalSearchBookItems), F<RootBookFolder>(form, "_rootBookFolder").TemporaryFolder, "検索" + Guid.NewGuid().ToString("N"), false);
        search.SearchText = text;
        search.SearchType = type;
        object[] found = search.GetViewTable().Rows.Cast<DataRow>().Select(r => r["RecordID"]).ToArray();
        search.Dispose();
        return found;
    }

    [Fact]
    public void FirstStartCreatesTheItemsTable()
    {
        using (Open())
        {
            Assert.True(File.Exists(MySettings.ItemsFilePath));
            Assert.Contains("Items", MySettings.Instance.ReadConnection.GetSchema("Tables").Rows.Cast<DataRow>().Select(r => r["TABLE_NAME"]));
        }
    }

    [Fact]
    public void TaggedRowIsStoredAndGetsItsRecordID()
    {
        using (MainForm form = Open())
        {
            DataRow row = Tag(form, "記録")[0];
            Assert.IsType<int>(row["RecordID"]);
            Assert.Equal(row["RecordID"], Stored("RecordID", row));
            Assert.Equal("記録", Stored("Tag", row));
        }
    }

    [Fact]
    public void TagTypedInTheGridIsNormalisedBeforeItIsStored()
    {
        using (MainForm form = Open())
        {
            DataRow row = Tag(form, "整形")[0];
            DataGridView grid = F<DataGridView>(form, "dataGridView1");
            grid.CurrentCell = grid.Rows[0].Cells["Column_Tag"];
            grid.BeginEdit(true);
            // Two spaces and a repeated word go in. The stored tag keeps each word once, in
            // first-seen order, with single spaces.
            grid.EditingControl.Text = "fav  novel fav";
            grid.EndEdit();
            Assert.Equal("fav novel", Stored("Tag", row));
        }
    }

    [Fact]
    public void RenamingAndDeletingATagRewriteOnlyThatTag()
    {
        DataRow[] rows;
        using (MainForm form = Open())
            rows = Tag(form, "旧_札 消札", "旧X札");
        using (MainForm form = Open())
        {
            TagListBookFolder tags = F<RootBookFolder>(form, "_rootBookFolder").TagListFolder;
            tags.Tags.Single(t => t.Title == "旧_札").Title = "新札";
            // Disposing the tag deletes it from every row, so the first row ends with only the new
            // name.
            tags.Tags.Single(t => t.Title == "消札").Dispose();
        }
        // Both reads happen after the form is closed, so they see what was committed to the file.
        Assert.Equal("新札", Stored("Tag", rows[0]));
        Assert.Equal("旧X札", Stored("Tag", rows[1]));
    }

    [Fact]
    public void TagColourComesBackAtTheNextStart()
    {
        using (MainForm form = Open())
            Tag(form, "Tint");
        using (MainForm form = Open())
            F<RootBookFolder>(form, "_rootBookFolder").TagListFolder.Tags.Single(t => t.Title == "Tint").Color = System.Drawing.Color.Red;
        using (MainForm form = Open())
            Assert.Equal(System.Drawing.Color.Red, F<RootBookFolder>(form, "_rootBookFolder").TagListFolder.Tags.Single(t => t.Title == "Tint").Color);
    }

    [Fact]
    public void LocalSearchFindsRowsByTagAndByText()
    {
        using (MainForm form = Open())
        {
            DataRow[] rows = Tag(form, "探_索 他", "探X索");
            // The same "_" case applies to search. A Tag search finds only the exact tag, while a
            // TagText search for part of a tag finds the second row.
            Assert.Equal(new[] { rows[0]["RecordID"] }, Found(form, SearchType.Tag, "探_索"));
            Assert.Equal(new[] { rows[1]["RecordID"] }, Found(form, SearchType.TagText, "X索"));
        }
    }
}
