/*
 * Renders the toolstrip background as a flat fill in the system control colour, but only for exact
 * MenuStrip and ToolStrip instances; every other strip type is left to the base system renderer.
 */
namespace DorteRa.Controls
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// ツールストリップシステムレンダラのフィクサー
    /// </summary>
    public class ToolStripSystemRendererFixd : ToolStripSystemRenderer
    {
        
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            // The exact GetType() comparison excludes subclasses, so a StatusStrip, which derives
            // from ToolStrip, still takes the base path.
            if ((e.ToolStrip.GetType() == typeof(MenuStrip)) || (e.ToolStrip.GetType() == typeof(ToolStrip)))
            {
                e.Graphics.FillRectangle(SystemBrushes.Control, e.Graphics.VisibleClipBounds);
            }
            else
            {
                base.OnRenderToolStripBackground(e);
            }
        }
    }
}
