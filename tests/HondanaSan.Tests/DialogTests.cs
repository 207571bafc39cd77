/*
 * Drives modal dialogs from tests. OnDialog is called before whatever shows the dialog, and arms a
 * WinForms timer. That timer ticks inside the dialog's modal loop, finds the visible dialog, fills
 * it and presses its AcceptButton, so the blocked call returns as if the user clicked OK. Call
 * invokes private MainForm handlers by reflection. Made snapshots the temporary folder's children,
 * runs a handler and returns the single new list it produced. If OnDialog is not armed first, the
 * handler's dialog waits forever.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using HondanaSan;
using Xunit;
using static MainFormTests;

public class DialogTests
{
    // Fills the next modal dialog of type T when it is shown and presses its OK button.
    static void OnDialog<T>(Action<T> fill) where T : Form
    {
        // A Forms Timer ticks on the UI thread's message loop, which keeps running while
        // ShowDialog blocks.
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            var dlg = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
            // Ticks before the dialog is shown do nothing, and the timer tries again 100 ms later.
            if (dlg == null) return;
            // The timer is disposed before fill runs, so a later tick cannot fill and accept the
            // same dialog a second time.
            timer.Dispose();
            fill(dlg);
            ((Button)dlg.AcceptButton).PerformClick();
        };
        timer.Start();
    }

    /// <summary>
    /// Searches all nested controls. It throws when no control has the name.
    /// </summary>
    static C Find<C>(Control parent, string name) where C : Control => (C)parent.Controls.Find(name, true)[0];

    /// <summary>
    /// Only non-public instance methods are found. An exception thrown inside comes out wrapped in
    /// TargetInvocationException, which the last test relies on.
    /// </summary>
    static object Call(MainForm form, string method, params object[] args) =>
        typeof(MainForm).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);

    // Runs the menu handler and returns the list it made in the temporary folder.
    static T Made<T>(MainForm form, string handler) where T : BaseBookItems
    {
        var temporary = F<RootBookFolder>(form, "_rootBookFolder").TemporaryFolder;
        // ToList copies the children now, so nodes the handler adds are not in before.
        var before = temporary.Nodes.Cast<TreeNode>().ToList();
        Call(form, handler, null, EventArgs.Empty);
        // Single throws if the handler made no new list of type T, or more than one.
        return temporary.Nodes.OfType<T>().Single(n => !before.Contains(n));
    }

    [Fact]
    public void OptionsSavedComeBackOnNextLoad()
    {
        TestHost.Init();
        // Makes sure the settings folder exists before the dialog saves into it.
        Directory.CreateDirectory(MySettings.SettingsDirectory);
        // Inverts the current value, so the assert fails if the checkbox is never saved.
        var rank = !MySettings.Instance.EnableSalesRankView;
        OnDialog<OptionDialog>(d =>
        {
            Find<CheckBox>(d, "checkBox_EnableSalesRankView").Checked = rank;
            Find<NumericUpDown>(d, "numericUpDown_ScheduleInterval").Value = 5;
            Find<ComboBox>(d, "comboBox_DoubleClickAction").SelectedIndex = 2;
        });
        MySettings.Instance.ShowDialog(null);

        // Load builds a new object from the file, independent of the Instance that was just
        // edited.
        var loaded = (MySettings)MySettings.Load();
        Assert.Equal(rank, loaded.EnableSalesRankView);
        // The numeric box's 5 comes back as five hours.
        Assert.Equal(TimeSpan.FromHours(5), loaded.ScheduleInterval);
        Assert.Equal(DoubleClickAction.Copy, loaded.DoubleClickAction);
    }

    [Fact]
    public void LocalSearchDialogMakesLocalSearchList()
    {
        using (var form = Open())
        {
            OnDialog<LocalSearchDialog>(d =>
            {
                Find<ComboBox>(d, "comboBox_SearchText").Text = "漫画";
                Find<RadioButton>(d, "radioButton_TagText").Checked = true;
            });
            var items = Made<LocalSearchBookItems>(form, "toolStripMenuItem_Search_Click");
            // The title starts with the search kind's label and the search text in corner
            // brackets.
            Assert.StartsWith("タグ部分検索 ｢漫画｣", items.Title);
            Assert.Equal("漫画", items.SearchText);
            Assert.Equal(SearchType.TagText, items.SearchType);
        }
    }

    [Fact]
    public void EANsOneALineMakeEANSearchList()
    {
        using (var form = Open())
        {
            // Input is a dashed ISBN-10, a blank line and an EAN-13. The blank line gives no
            // entry, so two EANs are expected.
            OnDialog<EANInputDialog>(d => Find<TextBox>(d, "textBox_EAN").Text = "4-00-310101-4\r\n\r\n4988001234567\r\n");
            var items = Made<EANSearchBookItems>(form, "toolStripMenuItem_EANInput_Click");
            // Pumps messages until the list has finished looking up its EANs.
            while (items.IsUpdate)
                Application.DoEvents();
            var eans = items.GetViewTable().Rows.Cast<System.Data.DataRow>().Select(r => r["EAN"] as string);
            // 4-00-310101-4 becomes 978 plus 400310101 plus a new check digit. The weighted sum
            // 9+21+8+12+0+0+3+3+0+3+0+3 = 62 gives 10 − 2 = 8, hence 9784003101018.
            Assert.Equal(new[] { "9784003101018", "4988001234567" }, eans);
        }
    }

    [Fact]
    public void NewStockItemIsWrittenWithItsMemo()
    {
        using (var form = Open())
        {
            // Points the form's current list at the database list, so the new-item handler writes
            // there.
            typeof(MainForm).GetProperty("CurrentListBookItems", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(form, F<RootBookFolder>(form, "_rootBookFolder").DataBaseItems);
            OnDialog<ItemEditDialog>(d =>
            {
                d.ItemTitle = "手書きの本";
                d.ItemPrice = 1200;
                d.ItemTag = "手書き";
                d.ItemMemoText = "棚の上";
            });
            Call(form, "toolStripMenuItem_DataBaseNew_Click", null, EventArgs.Empty);

            var cmd = MySettings.Instance.ReadConnection.CreateCommand();
            cmd.CommandText = "SELECT Price, MemoText FROM Items WHERE Title = ?";
            var p = cmd.CreateParameter();
            p.Value = "手書きの本";
            cmd.Parameters.Add(p);
            using (var reader = cmd.ExecuteReader())
            {
                Assert.True(reader.Read());
                // Convert.ToInt32 accepts whatever numeric type the provider returns for Price.
                Assert.Equal(1200, Convert.ToInt32(reader[0]));
                Assert.Equal("棚の上", reader[1]);
            }
        }
    }

    [Fact]
    public void FailingImportReachesCallerThroughResult()
    {
        using (var form = Open())
        {
            var path = Path.GetTempFileName();
            // The file holds XML cut off mid-element, so parsing fails.
            File.WriteAllText(path, "<Root><ItemRoot><RequestRoot");
            var ex = Assert.Throws<TargetInvocationException>(() => Call(form, "ImportAmazonCheck", path));
            // Reflection wraps the XmlException, so the test checks the inner exception.
            Assert.IsAssignableFrom<System.Xml.XmlException>(ex.InnerException);
        }
    }
}
