/*
 * Tests the item lookup panel and the picture viewer it contains. The first test loads an ASIN
 * from the test catalogue server, pumping messages until the panel reports the item. It then reads
 * the field grid and waits for the picture. The second test loads a local PNG by its file URL,
 * both waiting and not waiting, and checks that fit-to-frame scaling survives a collapse.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using HondanaSan;
using Xunit;

/// <summary>
/// 商品詳細パネルを、スタンドインのカタログ相手に引く。
/// </summary>
public class ItemLookupPanelTests
{
    [Fact]
    public void LookupShowsTheItemsFieldsAndPicture()
    {
        TestHost.Init();
        using (Form form = new Form())
        {
            ItemLookupPanel panel = new ItemLookupPanel { Dock = DockStyle.Fill };
            form.Controls.Add(panel);
            form.Show();
            // MainForm does the same: callbacks come back on the UI thread.
            SearchManager.Instance.SynchronizingObject = SynchronizationContext.Current;
            try
            {
                // Set from the ItemLoaded event. Pump waits on it.
                bool loaded = false;
                panel.ItemLoaded += delegate { loaded = true; };
                // Index 1 is chosen before the ASIN, and the field grid is read while it is
                // selected.
                panel.SelectedIndex = 1;
                panel.Asin = "4990100018";
                Assert.True(TestHost.Pump(() => loaded));

                DataGridView data = (DataGridView)panel.Controls.Find("dataGridView_Data", true)[0];
                // Each grid row becomes "name=value" so it can be checked with a plain Contains.
                string[] rows = data.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + "=" + r.Cells[1].Value).ToArray();
                Assert.Contains("タイトル=月影の庭", rows);
                Assert.Contains("作成･著=山科 透子", rows);
                Assert.Contains("ページ数=312", rows);

                // Index 0 is selected before the picture viewer is waited on.
                panel.SelectedIndex = 0;
                PictureViewer.PictureViewer viewer = (PictureViewer.PictureViewer)panel.Controls.Find("pictureViewer1", true)[0];
                // Waits until an image is present and loading has ended in the Normal state.
                Assert.True(TestHost.Pump(() => viewer.Image != null && viewer.State == PictureViewer.ImageViewItemState.Normal));
                Assert.EndsWith("/4990100018.Large.png", viewer.Url);
            }
            finally
            {
                // Cleared in finally so later tests do not post callbacks to this test's context.
                SearchManager.Instance.SynchronizingObject = null;
            }
        }
    }

    [Fact]
    public void PictureViewerLoadsFileAddressesAndKeepsItsScale()
    {
        string file = Path.Combine(Path.GetTempPath(), "PictureViewerTest.png");
        // A 40×20 bitmap written to a temp file gives a local image with a known size.
        using (Bitmap bitmap = new Bitmap(40, 20))
            bitmap.Save(file);
        string url = new Uri(file).AbsoluteUri;
        using (Form form = new Form())
        {
            PictureViewer.PictureViewer viewer = new PictureViewer.PictureViewer { MinimumSize = Size.Empty };
            form.Controls.Add(viewer);
            form.Show();
            // 空のリストに空の範囲を足しても、何も選ばない。
            viewer.AddRangeUrlList(new string[0]);
            Assert.Equal(-1, viewer.LoadIndex);

            // ファイルのアドレスは、待っても待たなくても読める。
            viewer.WaitOnLoad = true;
            viewer.Url = url;
            Assert.NotNull(viewer.Image);
            viewer.Image = null;
            viewer.WaitOnLoad = false;
            viewer.Url = url;
            // With WaitOnLoad off, loading is asynchronous, so the test pumps until the state
            // leaves Loading.
            Assert.True(TestHost.Pump(() => viewer.State != PictureViewer.ImageViewItemState.Loading));
            Assert.NotNull(viewer.Image);

            // 枠に合わせる倍率は、畳んで戻しても変わらない。
            viewer.LocationMode = PictureViewer.PictureViewer.EnumLocationMode.ScaleFit;
            viewer.Size = new Size(200, 100);
            double scale = viewer.ImageScale;
            // Collapses the height to zero and restores it. The fitted scale must come back
            // unchanged.
            viewer.Size = new Size(200, 0);
            viewer.Size = new Size(200, 100);
            Assert.Equal(scale, viewer.ImageScale);
        }

        PictureViewer.ImageViewItem item = new PictureViewer.ImageViewItem(url);
        item.CreateImage(true);
        // A clone keeps its source path.
        Assert.Equal(url, item.Clone().Path);
    }
}
