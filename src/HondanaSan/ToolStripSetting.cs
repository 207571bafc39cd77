/*
 * Records one tool strip's name, placement, visibility and bounds for MySettings; the public
 * fields and parameterless constructor suit XmlSerializer, and the other constructor snapshots a
 * live ToolStrip.
 */
using System.Drawing;
using System.Windows.Forms;

namespace HondanaSan
{
    /// <summary>
    /// ツールストリップの表示状態を保持します。
    /// </summary>
    public class ToolStripSetting
    {
        public string Name;
        public BoundsPosition Position;
        public bool Visible = true;
        public Rectangle Bounds = Rectangle.Empty;

        public ToolStripSetting() { }

        public ToolStripSetting(ToolStrip strip, BoundsPosition pos, bool visible)
        {
            Name = strip.Name;
            Visible = visible;
            Bounds = strip.Bounds;
            Position = pos;
        }
    }
}
