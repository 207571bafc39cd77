/*
 * Tag item whose title is the tag name. Names containing a half-width or full-width space are
 * refused in the constructor, and renames to such titles are cancelled through TitleChanging. The
 * tag name becomes a where condition on the Tag column. An optional Color, when set, replaces the
 * sub text with a color name or RGB text and also supplies the sub text color.
 */
using System;
using System.Windows.Forms;
namespace HondanaSan
{
    /// <summary>
    /// TagBookItems の概要の説明です。
    /// </summary>
    [BookItemsIcon(imageKey = "Tag")]
    public class SyncTagBookItems : DataBaseBookItems
    {
        #region [Color] 色
        private System.Drawing.Color _color = System.Drawing.Color.Empty;
        public System.Drawing.Color Color
        {
            get
            {
                return _color;
            }
            set
            {
                if (this._color != value)
                {
                    this._color = value;
                    // ColorChanged fires only when the value actually changes.
                    if (this.ColorChanged != null) this.ColorChanged(this, new EventArgs());
                }
            }
        }
        #endregion
        public SyncTagBookItems(string name, BaseBookFolder parent)
            : base(name, parent)
        {
            this.TitleChanging +=new TitleChangingEventHandler(this.SyncTagBookItems_TitleChanging);
            try
            {
                // Any failure here disposes the half-built item before the exception reaches the
                // caller: the space check, a parent that is not a TagListBookFolder, or an error
                // in OnTagItemAdded. The parent is therefore notified only of names that pass the
                // check.
                if (name.IndexOf(' ') >= 0 || name.IndexOf('\u3000') >= 0) { throw new Exception("タグ名に空白は含めません｡"); }
                ((TagListBookFolder)Parent).OnTagItemAdded(this);
            }
            catch (System.Exception e)
            {
                this.Dispose();
                throw (e);
            }
        }

        void SyncTagBookItems_TitleChanging(object sender, TitleChangingEventArgs e)
        {
            // Cancels a rename to any title containing U+0020 or U+3000, the same rule the
            // constructor applies.
            if (e.Title.IndexOf(' ') >= 0 || e.Title.IndexOf('\u3000') >= 0) { e.Cancel = true; }
        }
        #region [Tag] タグ名前 プロパティTitleと同じ / SelectWhereCommand検索コマンド
        public string Tag
        {
            get
            {
                return this.Title;
            }
            set
            {
                this.Title = value;
            }
        }

        public override string SelectWhereCommand
        {
            get
            {
                WhereStringBuilder builder = new WhereStringBuilder('_', '%');
                return builder.Build(this.Tag, "Tag", true);
            }
        }
        #endregion

        public override string SubText
        {
            get
            {
                if (Color != System.Drawing.Color.Empty)
                {
                    return ToColorText(Color);
                }
                else
                {
                    return base.SubText;
                }
            }
        }
        public static string ToColorText(System.Drawing.Color color)
        {
            // Color.ToString gives "Color [Red]" for a named color and a comma-separated A, R, G,
            // B list inside the brackets for others. For "Color [Red]", first is 7 and last is 10,
            // which yields "Red". Color.FromArgb(10,20,30) contains commas and becomes
            // "R=10,G=20,B=30", without alpha. If any exception is raised, the full ToString text
            // is returned.
            string ret = color.ToString();
            try
            {
                if (ret.Contains(","))
                {
                    ret = string.Format("R={0},G={1},B={2}", color.R, color.G, color.B);
                }
                else
                {
                    int first = ret.IndexOf('[') + 1;
                    int last = ret.LastIndexOf(']');
                    ret = ret.Substring(first, last - first);
                }
            }
            catch
            {
            }
            return ret;
        }
        public override System.Drawing.Color SubTextColor
        {
            get
            {
                // Returns Color.Empty when no color has been set.
                return Color;
            }
        }
        public event EventHandler ColorChanged;

    }
}
