/*
 * Turns a ToolStrip into a resizable panel with a caption, which may only sit in a ToolStripPanel.
 * It draws a caption bar with a close mark along the grip, stretches to fill its panel along the
 * panel's axis, and lets the user drag its inner edge to resize it. ParentOrientation, read from
 * the panel's Dock, decides the caption layout, the stretch direction and which edge can be
 * dragged. OnParentChanged subscribes to the panel's ClientSizeChanged, whose handler swaps width
 * and height when the axis changes and then refits. The mouse handlers share _sizingEdge to run a
 * resize with mouse capture, and every size change passes through SetSize, which applies
 * MinimumSize.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace HondanaSan;

[Designer("System.Windows.Forms.Design.ScrollableControlDesigner, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
public class PanelToolStrip : ToolStrip
{
    /// <summary>
    /// Inset of the caption text across the caption bar; changing it through CaptionMargin
    /// repaints.
    /// </summary>
    private Padding _captionMargin = new Padding(5, 0, 5, 0);

    /// <summary>
    /// The parent whose ClientSizeChanged is currently subscribed, kept so the handler can be
    /// detached when the parent changes.
    /// </summary>
    private Control _parent;

    /// <summary>
    /// Edge being dragged for a resize; Non when no resize is under way, and the mouse handlers
    /// branch on it.
    /// </summary>
    private BoundsPosition _sizingEdge;

    /// <summary>
    /// True between OnBeginDrag and OnEndDrag; while set, the stretch-to-panel step and the
    /// close-box click are skipped.
    /// </summary>
    private bool _isToolStripMoving;

    /// <summary>
    /// Last orientation applied by Parent_ClientSizeChanged; a different ParentOrientation there
    /// triggers a width/height swap and OrientationChanged.
    /// </summary>
    private Orientation _orientation;

    /// <summary>
    /// Lower bound used by SetSize, default 20x20; it is held here and not passed on to the base
    /// MinimumSize.
    /// </summary>
    private Size _minimumSize = new Size(20, 20);

    /// <summary>
    /// True until OnCreateControl runs; while set, OnParentChanged records the parent's orientation
    /// so the first refit does not count as an orientation change.
    /// </summary>
    private bool _init = true;

    /// <summary>
    /// Re-exposed with Content serialization so the designer writes out the child controls hosted
    /// in the caption panel.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Browsable(false)]
    public new Control.ControlCollection Controls => base.Controls;

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public new bool Stretch
    {
        get
        {
            return base.Stretch;
        }
        // The setter discards the value, so Stretch stays false as set in the constructor.
        set
        {
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public new bool AutoSize
    {
        get
        {
            return base.AutoSize;
        }
        // The setter discards the value, so AutoSize stays false and GetPreferredSize keeps
        // returning the current size.
        set
        {
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public new DockStyle Dock
    {
        get
        {
            return base.Dock;
        }
        // The setter discards the value; placement is left to the ToolStripPanel, and size follows
        // the panel through Parent_ClientSizeChanged.
        set
        {
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public override ToolStripItemCollection Items => base.Items;

    /// <summary>
    /// Hides the base MinimumSize, which SetSize uses to pin the current size; this value is only
    /// the floor SetSize clamps to.
    /// </summary>
    public new Size MinimumSize
    {
        get
        {
            return _minimumSize;
        }
        set
        {
            _minimumSize = value;
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public new ToolStripGripStyle GripStyle
    {
        get
        {
            return base.GripStyle;
        }
        set
        {
        }
    }

    public new Size Size
    {
        get
        {
            return base.Size;
        }
        set
        {
            // The dimension along the panel's axis is overridden by the panel's client size. For
            // example, in a Top-docked panel 400 wide, assigning 100x50 gives 400x50 before
            // SetSize clamps it.
            if (Size != value)
            {
                Size sz = value;
                if (Parent != null)
                {
                    switch (ParentOrientation)
                    {
                        case Orientation.Horizontal:
                            sz.Width = Parent.ClientSize.Width;
                            break;
                        case Orientation.Vertical:
                            sz.Height = Parent.ClientSize.Height;
                            break;
                    }
                }

                SetSize(sz);
            }
        }
    }

    /// <summary>
    /// Declared with new, so it applies only where code refers to a PanelToolStrip, as the child
    /// layout in OnControlAdded and OnClientSizeChanged does.
    /// </summary>
    public new Rectangle DisplayRectangle
    {
        get
        {
            Rectangle rectangle = base.DisplayRectangle;
            // When the strip's own Orientation differs from the panel's axis, the area moves so
            // that children sit clear of the grip and caption. With visual styles and the default
            // GripMargin of 7, both shifts are 5 + 14 = 19: in a horizontal panel, X gains 19 and
            // Width loses 19 (left-to-right), while Y loses 19 and Height gains 19.
            if (Orientation != ParentOrientation)
            {
                int gripThickness = (ToolStripManager.VisualStylesEnabled ? 5 : 3);
                int horizontalShift = gripThickness + GripMargin.Horizontal;
                int verticalShift = gripThickness + GripMargin.Vertical;
                if (ParentOrientation == Orientation.Horizontal)
                {
                    rectangle.Y -= verticalShift;
                    rectangle.Height += verticalShift;
                    rectangle.Width -= horizontalShift;
                    rectangle.X += ((RightToLeft == RightToLeft.No) ? horizontalShift : 0);
                }
                else
                {
                    rectangle.Width += horizontalShift;
                    rectangle.X -= ((RightToLeft == RightToLeft.No) ? horizontalShift : 0);
                    rectangle.Y += verticalShift;
                    rectangle.Height -= verticalShift;
                }
            }

            return rectangle;
        }
    }

    [Browsable(false)]
    public Padding CaptionMargin
    {
        get
        {
            return _captionMargin;
        }
        set
        {
            if (_captionMargin != value)
            {
                _captionMargin = value;
                Invalidate();
            }
        }
    }

    protected override Padding DefaultPadding => new Padding(5, 2, 5, 2);

    protected override Padding DefaultGripMargin => new Padding(7);

    /// <summary>
    /// The close box is a square whose side equals the font's line height.
    /// </summary>
    protected int CloseBoxLength => Font.Height;

    /// <summary>
    /// The grip rectangle widened by GripMargin along the panel's axis, giving the full caption bar
    /// that OnPaint fills.
    /// </summary>
    protected Rectangle CaptionBounds
    {
        get
        {
            Rectangle bounds = GripRectangle;
            if (ParentOrientation == Orientation.Horizontal)
            {
                bounds.X -= GripMargin.Left;
                bounds.Width += GripMargin.Horizontal;
            }
            else
            {
                bounds.Y -= GripMargin.Top;
                bounds.Height += GripMargin.Vertical;
            }

            return bounds;
        }
    }

    protected Rectangle CaptionTextBounds
    {
        get
        {
            // Inset across the bar by CaptionMargin: with the default 5,0,5,0 in a horizontal
            // panel, Y moves by 5 and Height shrinks by 10.
            Rectangle bounds = CaptionBounds;
            if (ParentOrientation == Orientation.Horizontal)
            {
                bounds.Y += CaptionMargin.Left;
                bounds.Height -= CaptionMargin.Horizontal;
            }
            else
            {
                bounds.X += CaptionMargin.Left;
                bounds.Width -= CaptionMargin.Horizontal;
            }

            return bounds;
        }
    }

    protected Rectangle CloseBoxBounds
    {
        get
        {
            // Starts CloseBoxLength before the far end of the caption text area. For example, Y 5
            // and Height 40 with a 12-pixel font give a starting Y of 33.
            Rectangle bounds = CaptionTextBounds;
            if (ParentOrientation == Orientation.Horizontal)
            {
                bounds.Y += bounds.Height - CloseBoxLength;
                bounds.Height += CloseBoxLength;
            }
            else
            {
                bounds.X += bounds.Width - CloseBoxLength;
                bounds.Width += CloseBoxLength;
            }

            return bounds;
        }
    }

    public Orientation ParentOrientation
    {
        get
        {
            // Top and Bottom docks map to Horizontal and Left and Right to Vertical; with no
            // parent, or with Fill or None, the strip's own Orientation is used.
            if (Parent != null)
            {
                switch (Parent.Dock)
                {
                    case DockStyle.Top:
                    case DockStyle.Bottom:
                        return Orientation.Horizontal;
                    case DockStyle.Left:
                    case DockStyle.Right:
                        return Orientation.Vertical;
                }
            }

            return Orientation;
        }
    }

    /// <summary>
    /// Raised when the close mark is clicked; setting Cancel keeps the strip visible, otherwise it
    /// is hidden.
    /// </summary>
    public event CancelEventHandler CloseBoxClick;

    /// <summary>
    /// Raised by Parent_ClientSizeChanged after a width/height swap caused by a change of the
    /// panel's axis.
    /// </summary>
    public event EventHandler OrientationChanged;

    /// <summary>
    /// 自動サイズではないので、推奨サイズは今のサイズです。
    /// </summary>
    public override Size GetPreferredSize(Size proposedSize) => Size;

    public PanelToolStrip()
    {
        // Goes through base because the hiding setters on this class ignore assignments.
        base.AutoSize = false;
        base.Stretch = false;
    }

    protected override void OnCreateControl()
    {
        base.OnCreateControl();
        _init = false;
    }

    /// <summary>
    /// Replaces the base ToolStrip's control collection with a plain ControlCollection, so controls
    /// can be added through Controls and laid out over DisplayRectangle.
    /// </summary>
    protected override ControlCollection CreateControlsInstance()
    {
        return new ControlCollection(this);
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        // The caption bar uses the system active-caption colors while focused and the inactive
        // ones otherwise; the focus handlers below repaint so the switch shows.
        e.Graphics.FillRectangle(Focused ? SystemBrushes.ActiveCaption : SystemBrushes.InactiveCaption, CaptionBounds);
        Rectangle captionTextBounds = CaptionTextBounds;
        StringFormat stringFormat = new StringFormat();
        // In a horizontal panel the caption runs down the side, so text is drawn vertically. In
        // both cases the text area loses CloseBoxLength at its end so the title and the close mark
        // do not overlap.
        if (ParentOrientation == Orientation.Horizontal)
        {
            stringFormat.FormatFlags |= StringFormatFlags.DirectionVertical | StringFormatFlags.NoWrap;
            stringFormat.LineAlignment = StringAlignment.Center;
            captionTextBounds.Height -= CloseBoxLength;
        }
        else
        {
            stringFormat.FormatFlags |= StringFormatFlags.NoWrap;
            stringFormat.LineAlignment = StringAlignment.Center;
            captionTextBounds.Width -= CloseBoxLength;
        }

        stringFormat.Trimming = StringTrimming.EllipsisWord;
        e.Graphics.DrawString(Text, Font, Focused ? SystemBrushes.ActiveCaptionText : SystemBrushes.InactiveCaptionText, captionTextBounds, stringFormat);
        e.Graphics.DrawString("×", Font, Focused ? SystemBrushes.ActiveCaptionText : SystemBrushes.InactiveCaptionText, CloseBoxBounds, stringFormat);
        stringFormat.Dispose();
    }

    protected override void OnGotFocus(EventArgs e)
    {
        base.OnGotFocus(e);
        Invalidate();
    }

    protected override void OnLostFocus(EventArgs e)
    {
        base.OnLostFocus(e);
        Invalidate();
    }

    protected override void OnTextChanged(EventArgs e)
    {
        base.OnTextChanged(e);
        Invalidate();
    }

    protected override void OnParentChanged(EventArgs e)
    {
        // Records the orientation before the first refit below, so adding the strip during
        // construction does not swap its dimensions or raise OrientationChanged.
        if (_init)
        {
            _orientation = ParentOrientation;
        }

        base.OnParentChanged(e);
        if (_parent != Parent)
        {
            // The old parent's handler is removed first, so its later resizes no longer refit this
            // strip.
            if (_parent != null)
            {
                _parent.ClientSizeChanged -= Parent_ClientSizeChanged;
            }

            _parent = Parent;
            // The check runs after _parent is assigned but before subscribing, so a rejected
            // parent gets no handler.
            if (Parent != null && Parent as ToolStripPanel == null)
            {
                throw new Exception("ToolStripPanelにしか追加できません｡");
            }

            if (_parent != null)
            {
                _parent.ClientSizeChanged += Parent_ClientSizeChanged;
            }

            // Fits the strip to the new parent at once, without waiting for a resize.
            Parent_ClientSizeChanged(Parent, new EventArgs());
        }
    }

    private void Parent_ClientSizeChanged(object sender, EventArgs e)
    {
        if (Parent != null)
        {
            // On an axis change, the old cross-axis size is kept as the new thickness. For
            // example, a 150x300 strip moved into a Top-docked panel 800 wide becomes 800x150.
            if (ParentOrientation != _orientation)
            {
                switch (ParentOrientation)
                {
                    case Orientation.Horizontal:
                        SetSize(new Size(Parent.ClientSize.Width, Width));
                        break;
                    case Orientation.Vertical:
                        SetSize(new Size(Height, Parent.ClientSize.Height));
                        break;
                }

                _orientation = ParentOrientation;
                if (this.OrientationChanged != null)
                {
                    this.OrientationChanged(this, new EventArgs());
                }
            }

            // While being dragged, the strip keeps its size and is not stretched to the panel; the
            // orientation swap above still runs.
            if (_isToolStripMoving)
            {
                return;
            }

            Size size = Size;
            switch (ParentOrientation)
            {
                case Orientation.Horizontal:
                    size.Width = Parent.ClientSize.Width;
                    break;
                case Orientation.Vertical:
                    size.Height = Parent.ClientSize.Height;
                    break;
            }

            SetSize(size);
        }
    }

    protected override void OnControlAdded(ControlEventArgs e)
    {
        base.OnControlAdded(e);
        try
        {
            foreach (Control control in Controls)
            {
                // Each child gets the full display area, so children overlap one another; any
                // exception from setting bounds is discarded.
                control.Bounds = DisplayRectangle;
            }
        }
        catch
        {
        }
    }

    protected override void OnClientSizeChanged(EventArgs e)
    {
        base.OnClientSizeChanged(e);
        try
        {
            foreach (Control control in Controls)
            {
                control.Bounds = DisplayRectangle;
            }
        }
        catch
        {
        }
    }

    protected override void OnMouseMove(MouseEventArgs mea)
    {
        // Cursor feedback is given only while the strip is not being dragged; over the close box
        // the cursor is reset to the default.
        BoundsPosition boundsPosition = SizingBoundsCollision(mea.Location);
        if (!_isToolStripMoving)
        {
            switch (boundsPosition)
            {
                case BoundsPosition.Top:
                case BoundsPosition.Bottom:
                    Cursor.Current = Cursors.SizeNS;
                    break;
                case BoundsPosition.Left:
                case BoundsPosition.Right:
                    Cursor.Current = Cursors.SizeWE;
                    break;
                default:
                    {
                        if (CloseBoxBounds.Contains(mea.Location))
                        {
                            Cursor.Current = Cursors.Default;
                        }

                        break;
                    }
            }
        }

        // Resizes from the mouse position, which is relative to the strip, so the strip's own
        // position in its panel takes no part. The Left and Right cases are mirrored to match how
        // BoundCollision labels those edges.
        if (_sizingEdge != BoundsPosition.Non)
        {
            Size size = Size;
            switch (_sizingEdge)
            {
                case BoundsPosition.Top:
                    size = new Size(Bounds.Width, Bounds.Height - mea.Y);
                    break;
                case BoundsPosition.Bottom:
                    size = new Size(Bounds.Width, mea.Y);
                    break;
                case BoundsPosition.Left:
                    size = new Size(mea.X, Bounds.Height);
                    break;
                case BoundsPosition.Right:
                    size = new Size(Bounds.Width - mea.X, Bounds.Height);
                    break;
            }

            SetSize(size);
        }
        else
        {
            // The base handler runs only when no resize is in progress, so a resize never also
            // starts a ToolStrip drag.
            base.OnMouseMove(mea);
        }
    }

    protected override void OnMouseDown(MouseEventArgs mea)
    {
        // Focus comes first so the caption repaints in active colors even when the press starts a
        // resize.
        Focus();
        BoundsPosition boundsPosition = SizingBoundsCollision(mea.Location);
        if (boundsPosition != BoundsPosition.Non)
        {
            _sizingEdge = boundsPosition;
            // Capture keeps mouse moves arriving while the pointer leaves the strip during the
            // resize.
            base.Capture = true;
        }
        else
        {
            base.OnMouseDown(mea);
        }
    }

    protected override void OnMouseUp(MouseEventArgs mea)
    {
        if (_sizingEdge != BoundsPosition.Non)
        {
            base.Capture = false;
            _sizingEdge = BoundsPosition.Non;
        }
        else
        {
            base.OnMouseUp(mea);
        }
    }

    protected override void OnBeginDrag(EventArgs e)
    {
        base.OnBeginDrag(e);
        _isToolStripMoving = true;
        // Recording the orientation here means a drop into a panel with a different dock is
        // detected as an axis change by the refit.
        _orientation = ParentOrientation;
    }

    protected override void OnEndDrag(EventArgs e)
    {
        base.OnEndDrag(e);
        _isToolStripMoving = false;
    }

    protected override void OnMouseClick(MouseEventArgs e)
    {
        // The close box responds only when no resize or drag is under way; other clicks go to the
        // base handler.
        if (_sizingEdge == BoundsPosition.Non && !_isToolStripMoving)
        {
            if (CloseBoxBounds.Contains(e.Location))
            {
                bool cancel = false;
                if (this.CloseBoxClick != null)
                {
                    CancelEventArgs cancelEventArgs = new CancelEventArgs(cancel: false);
                    this.CloseBoxClick(this, cancelEventArgs);
                    cancel = cancelEventArgs.Cancel;
                }

                if (!cancel)
                {
                    // Hides the strip without disposing it, so it can be shown again.
                    Visible = false;
                }
            }
            else
            {
                base.OnMouseClick(e);
            }
        }
        else
        {
            base.OnMouseClick(e);
        }
    }

    /// <summary>
    /// Limits resizing to the edge facing into the panel: Top for a Bottom dock, Bottom for a Top
    /// dock, and the inward side strip for Left and Right docks. Any other dock leaves every edge
    /// active.
    /// </summary>
    protected BoundsPosition SizingBoundsCollision(Point location)
    {
        BoundsPosition result = BoundCollision(location);
        if (Parent is ToolStripPanel toolStripPanel)
        {
            switch (toolStripPanel.Dock)
            {
                case DockStyle.Bottom:
                    if (result != BoundsPosition.Top)
                    {
                        return BoundsPosition.Non;
                    }

                    break;
                case DockStyle.Left:
                    if (result != BoundsPosition.Left)
                    {
                        return BoundsPosition.Non;
                    }

                    break;
                case DockStyle.Right:
                    if (result != BoundsPosition.Right)
                    {
                        return BoundsPosition.Non;
                    }

                    break;
                case DockStyle.Top:
                    if (result != BoundsPosition.Bottom)
                    {
                        return BoundsPosition.Non;
                    }

                    break;
            }
        }

        return result;
    }

    protected BoundsPosition BoundCollision(Point location)
    {
        // Edges are bands as thick as Padding (default 5,2,5,2). They are tested in order Top,
        // right band, left band, Bottom, so a corner resolves to the first match; for example, the
        // top-right corner gives Top.
        Rectangle rectangle = new Rectangle(0, 0, Bounds.Width, Padding.Top);
        if (rectangle.Contains(location))
        {
            return BoundsPosition.Top;
        }

        rectangle = new Rectangle(Bounds.Width - Padding.Right, 0, Padding.Right, Bounds.Height);
        if (rectangle.Contains(location))
        {
            return BoundsPosition.Left;
        }

        rectangle = new Rectangle(0, 0, Padding.Left, Bounds.Height);
        if (rectangle.Contains(location))
        {
            return BoundsPosition.Right;
        }

        rectangle = new Rectangle(0, Bounds.Height - Padding.Bottom, Bounds.Width, Padding.Bottom);
        if (rectangle.Contains(location))
        {
            return BoundsPosition.Bottom;
        }

        return BoundsPosition.Non;
    }

    /// <summary>
    /// Each dimension is clamped to at least _minimumSize, so 10x300 becomes 20x300 by default.
    /// Setting the base MinimumSize to the same size stops the base layout from shrinking the strip
    /// below it.
    /// </summary>
    protected void SetSize(Size size)
    {
        if (size != Size)
        {
            size.Height = ((size.Height > _minimumSize.Height) ? size.Height : _minimumSize.Height);
            size.Width = ((size.Width > _minimumSize.Width) ? size.Width : _minimumSize.Width);
            base.MinimumSize = size;
            base.Size = size;
        }
    }
}
