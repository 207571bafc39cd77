/*
 * Holds one list-view column's name and width as a settings record; the parameterless constructor
 * lets XmlSerializer rebuild it inside MySettings.ColumnSettings, and Width is stored without any
 * range check.
 */
namespace HondanaSan
{
    /// <summary>
    /// リストビューの列の名前と幅を保持します。
    /// </summary>
    public class ColumnSetting
    {
        private string _name;
        private int _width;

        /// <summary>
        /// 列の名前を取得または設定します。
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 列の幅を取得または設定します。
        /// </summary>
        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public ColumnSetting() { }

        public ColumnSetting(string name, int width)
        {
            Name = name;
            Width = width;
        }
    }
}
