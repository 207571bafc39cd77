/*
 * Tests the DorteRa.Core helpers on their own: saving and loading settings as XML, change events
 * from HookDictionary, XML round trips of a dictionary through DictionarySerializer, finding
 * plugin types with PluginLoader and PluginAttribute, and storing and reapplying form bounds and
 * window state with FormSetting. The types at the top are fixtures for these tests.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using DorteRa.Core;
using Xunit;

namespace HondanaSan.Tests
{
    /// <summary>
    /// The interface PluginLoader is asked to find implementations of.
    /// </summary>
    public interface ITestPlugin { }

    [Plugin("marked")]
    public class MarkedPlugin : ITestPlugin { }

    public class UnmarkedPlugin : ITestPlugin { }

    public class TestSettings
    {
        public string Name { get; set; }
        public List<int> Numbers { get; set; }
    }

    /// <summary>
    /// Values is hidden from XmlSerializer, so the dictionary is written and read only through
    /// Items.
    /// </summary>
    public class DictionaryHolder
    {
        [XmlIgnore]
        public Dictionary<string, int> Values = new Dictionary<string, int>();

        /// <summary>
        /// The property has only a getter, and each get wraps the same Values. The round trip shows
        /// that loaded pairs added to the wrapper reach Values.
        /// </summary>
        public DictionarySerializer<string, int> Items
        {
            get { return new DictionarySerializer<string, int>(Values); }
        }
    }

    public class DorteRaTests
    {
        [Fact]
        public void SettingSerializerSavesAndLoads()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            SettingSerializer.Save(path, new TestSettings { Name = "本棚", Numbers = new List<int> { 1, 2 } });
            TestSettings loaded = SettingSerializer.Load<TestSettings>(path);
            File.Delete(path);
            Assert.Equal("本棚", loaded.Name);
            Assert.Equal(new[] { 1, 2 }, loaded.Numbers);
            // Once the file is deleted, Load still returns an object, one whose Name is null,
            // instead of throwing.
            Assert.Null(SettingSerializer.Load<TestSettings>(path).Name);
        }

        [Fact]
        public void HookDictionaryRaisesChangeEvents()
        {
            var dic = new HookDictionary<string, int>();
            var changes = new List<string>();
            dic.DictionaryChanged += (s, e) => changes.Add(e.ChangedType + ":" + e.Key);
            dic["a"] = 1;
            dic["a"] = 2;
            dic.Remove("a");
            // Removing a missing key raises no event. Clear raises one event with an empty key.
            dic.Remove("missing");
            dic.Clear();
            Assert.Equal(new[] { "ItemAdded:a", "ItemChanged:a", "ItemRemoved:a", "Clear:" }, changes);
        }

        [Fact]
        public void DictionarySerializerRoundTripsThroughXml()
        {
            var holder = new DictionaryHolder();
            holder.Values["x"] = 1;
            holder.Values["y"] = 2;
            var serializer = new XmlSerializer(typeof(DictionaryHolder));
            var writer = new StringWriter();
            serializer.Serialize(writer, holder);
            var loaded = (DictionaryHolder)serializer.Deserialize(new StringReader(writer.ToString()));
            Assert.Equal(holder.Values, loaded.Values);
            // The wrapper enumerates Pair objects, and the test expects x before y.
            var copied = new List<Pair<string, int>>(holder.Items);
            Assert.Equal(new[] { "x=1", "y=2" }, copied.ConvertAll(p => p.First + "=" + p.Second));
        }

        [Fact]
        public void PluginLoaderFindsPluginTypesByAttribute()
        {
            Assembly assembly = typeof(DorteRaTests).Assembly;
            // Given the attribute type, only MarkedPlugin is returned. Without it, every
            // implementation qualifies, UnmarkedPlugin included.
            Type[] marked = PluginLoader<ITestPlugin>.LoadPluginType(typeof(PluginAttribute), assembly);
            Assert.Equal(new[] { typeof(MarkedPlugin) }, marked);
            Assert.Contains(typeof(UnmarkedPlugin), PluginLoader<ITestPlugin>.LoadPluginType(assembly));
            Assert.Equal("marked", PluginAttribute.GetPluginTitle(marked[0]));
        }

        [Fact]
        public void FormSettingSavesAndRestoresBoundsAndState()
        {
            using (var form = new Form())
            using (var other = new Form())
            {
                form.Show();
                form.Bounds = new Rectangle(40, 50, 300, 200);
                // Captures form's bounds and state. Load then applies them to other.
                var setting = new FormSetting(form);
                setting.Load(other);
                Assert.Equal(new Rectangle(40, 50, 300, 200), other.Bounds);

                new FormSetting(setting.Size, setting.Location, FormWindowState.Maximized).Load(other);
                Assert.Equal(FormWindowState.Maximized, other.WindowState);
                // With IgnoreMinimized, a saved Minimized state leaves other Maximized.
                new FormSetting(setting.Size, setting.Location, FormWindowState.Minimized).Load(other, FormSetting.WindowStateMode.IgnoreMinimized);
                Assert.Equal(FormWindowState.Maximized, other.WindowState);
            }
        }
    }
}
