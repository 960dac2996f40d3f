/*
 * Custom-drawn on/off switch built on an Eto Drawable. A mouse click, a released space key or the
 * platform callback flips On, which raises OnChanged through the Properties event store and
 * repaints. Each paint recomputes the geometry from the constants, then draws border, fill and
 * thumb in that order, so each layer covers the previous one. Colors come from the color scheme,
 * chosen by enabled, on and hover state.
 */
using System;
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.ToggleControl;

[Handler(typeof(IToggleHandler))]
public sealed partial class Toggle : Drawable
{
    #region Data members and area specific constants

    /// <summary>
    /// STROKE is the gap between the outer border shape and the inner fill shape on each side.
    /// </summary>
    private const float STROKE = 1;
    private const float THUMB_DIAMETER = 12f;

    /// <summary>
    /// The drawing code uses these constants, not the control's current Size, so a resized control
    /// still draws a 24 by 24 switch.
    /// </summary>
    private const int WIDTH = 24;
    private const int HEIGHT = 24;

    /// <summary>
    /// Geometry fields, refilled by CalculateDimensions before every paint.
    /// </summary>
    private float fillDiameter;
    private float fillRadius;
    private float fillTop;

    private float borderDiameter;
    private float borderRadius;
    private float borderTop;

    private bool mouseOver;
    private bool on;

    #endregion

    #region CTors

    public Toggle()
    {
        this.Size = new Size(WIDTH, HEIGHT);
        // Setting Enabled goes through the override below, which also invalidates.
        this.Enabled = true;
        this.CanFocus = true;
    }

    private bool Disabled => !Enabled;

    #endregion

    #region Public properties

    /// <summary>
    /// The setter raises OnChanged and repaints even when the value is unchanged.
    /// </summary>
    public bool On
    {
        get { return on; }
        set
        {
            this.on = value;
            this.Properties.TriggerEvent(onChangedKey, this, EventArgs.Empty);
            this.Invalidate();
        }
    }

    /// <summary>
    /// Each access builds a new binding that reads and writes On and subscribes through OnChanged,
    /// so bound values see every toggle.
    /// </summary>
    public BindableBinding<Toggle, bool> OnBinding =>
        new BindableBinding<Toggle, bool>(
            this,
            c => c.On,
            (c, v) => c.On = v,
            (c, h) => c.OnChanged += h,
            (c, h) => c.OnChanged -= h);

    public override bool Enabled
    {
        get { return base.Enabled; }
        set
        {
            base.Enabled = value;
            Invalidate();
        }
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Handlers live in the Properties store under onChangedKey, the same key the On setter
    /// triggers.
    /// </summary>
    public event EventHandler<EventArgs> OnChanged
    {
        add { this.Properties.AddEvent(onChangedKey, value); }
        remove { this.Properties.RemoveEvent(onChangedKey, value); }
    }

    #endregion

    #region EtoForms event handlers

    /// <summary>
    /// Hands the shared static Callback to the platform handler, which can then toggle and read the
    /// state through ICallback.
    /// </summary>
    protected override object GetCallback() => callback;

    /// <summary>
    /// While disabled, mouseOver keeps its last value. Every color choice checks Disabled first, so
    /// a stale hover flag does not change the drawing.
    /// </summary>
    protected override void OnMouseEnter(MouseEventArgs e)
    {
        if (this.IsDisposed || this.Disabled)
        {
            return;
        }

        this.mouseOver = true;
        base.OnMouseEnter(e);
        this.Invalidate();
    }

    protected override void OnMouseLeave(MouseEventArgs e)
    {
        if (this.IsDisposed || this.Disabled)
        {
            return;
        }

        this.mouseOver = false;
        base.OnMouseLeave(e);
        this.Invalidate();
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        if (this.IsDisposed || this.Disabled)
        {
            return;
        }

        On = !this.On;

        base.OnMouseDown(e);
    }

    protected override void OnGotFocus(EventArgs e)
    {
        if (this.IsDisposed || this.Disabled)
        {
            return;
        }

        base.OnGotFocus(e);
        this.Invalidate();
    }

    protected override void OnLostFocus(EventArgs e)
    {
        if (this.IsDisposed || this.Disabled)
        {
            return;
        }

        base.OnLostFocus(e);
        this.Invalidate();
    }

    protected override void OnKeyUp(KeyEventArgs e)
    {
        if (this.IsDisposed)
        {
            return;
        }

        if (e.Key == Keys.Space)
        {
            this.On = !this.On;
        }

        base.OnKeyUp(e);
    }

    /// <summary>
    /// Dimensions are calculated before any drawing, because the draw methods read the cached
    /// fields.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
        if (this.IsDisposed)
        {
            return;
        }

        var graphics = e.Graphics;

        this.CalculateDimensions();

        this.DrawBorder(graphics);
        this.DrawFillColor(graphics);
        this.DrawThumb(graphics);

        base.OnPaint(e);
    }

    /// <summary>
    /// With the constants, the fill diameter is 12, the radius 6 and the top (24-12)/2 = 6. The
    /// border diameter is 14, the radius 7 and the top (24-14)/2 = 5.
    /// </summary>
    private void CalculateDimensions()
    {
        fillDiameter = THUMB_DIAMETER;
        fillRadius = THUMB_DIAMETER / 2;
        fillTop = (HEIGHT - THUMB_DIAMETER) / 2;

        borderDiameter = THUMB_DIAMETER + STROKE * 2;
        borderRadius = (THUMB_DIAMETER + STROKE * 2) / 2;
        borderTop = (HEIGHT - (THUMB_DIAMETER + STROKE * 2)) / 2;
    }

    private void DrawThumb(Graphics g)
    {
        var color =
            this.Disabled
                ? ColorScheme.Controls.Toggle.Thumb.Disabled
                : this.mouseOver
                    ? ColorScheme.Controls.Toggle.Thumb.MouseOver
                    : ColorScheme.Controls.Toggle.Thumb.Default;

        // Off puts the thumb at x 1; on puts it at 24 - 13 = 11. The 12-wide thumb therefore spans
        // 1..13 or 11..23.
        var left = this.On ? WIDTH - (THUMB_DIAMETER + STROKE) : STROKE;

        g.FillEllipse(color, left, fillTop, THUMB_DIAMETER, THUMB_DIAMETER);
    }

    private void DrawBorder(Graphics g)
    {
        // The size is 14 - 1 = 13. End circles at x 0.5 and 10.5, y 5.5, joined by a rectangle
        // from x 7 of width 10, form a pill shape.
        var size = borderDiameter - 0.5f * STROKE * 2;
        var brushColor = this.Disabled
            ? this.On ? ColorScheme.Controls.Toggle.Border.OnDisabled : ColorScheme.Controls.Toggle.Border.OffDisabled
            : this.On
                ? this.mouseOver ? ColorScheme.Controls.Toggle.Border.OnMouseOver : ColorScheme.Controls.Toggle.Border.OnDefault
                : this.mouseOver ? ColorScheme.Controls.Toggle.Border.OffMouseOver : ColorScheme.Controls.Toggle.Border.OffDefault;

        g.FillEllipse(brushColor, 0.5f * STROKE, borderTop + 0.5f * STROKE, size, size);
        g.FillRectangle(brushColor, borderRadius, borderTop + 0.5f * STROKE, WIDTH - borderDiameter, size);
        g.FillEllipse(brushColor, WIDTH - borderDiameter + 0.5f * STROKE, borderTop + 0.5f * STROKE, size, size);
    }

    /// <summary>
    /// End circles at x 1 and 11, y 6, diameter 12, joined by a rectangle from x 7 of width 24 - 2
    /// - 12 = 10, form a pill inset by one stroke inside the border.
    /// </summary>
    private void DrawFillColor(Graphics g)
    {
        var fillColor = this.Disabled
            ? this.On ? ColorScheme.Controls.Toggle.Background.OnDisabled : ColorScheme.Controls.Toggle.Background.OffDisabled
            : this.On
                ? this.mouseOver ? ColorScheme.Controls.Toggle.Background.OnMouseOver : ColorScheme.Controls.Toggle.Background.OnDefault
                : this.mouseOver ? ColorScheme.Controls.Toggle.Background.OffMouseOver : ColorScheme.Controls.Toggle.Background.OffDefault;

        g.FillEllipse(fillColor, STROKE, fillTop, fillDiameter, fillDiameter);
        g.FillRectangle(fillColor, fillRadius + STROKE, fillTop, WIDTH - STROKE * 2 - fillDiameter, fillDiameter);
        g.FillEllipse(fillColor, WIDTH - (fillDiameter + STROKE), fillTop, fillDiameter, fillDiameter);
    }

    #endregion

    private static readonly object callback = new Callback();
    /// <summary>
    /// Identity key for the OnChanged event in the Properties store; only reference equality
    /// matters.
    /// </summary>
    private static readonly object onChangedKey = new object();

    #region Callback

    /// <summary>
    /// Contract a platform handler uses to flip or query a Toggle without touching its members
    /// directly.
    /// </summary>
    public interface ICallback : Drawable.ICallback
    {
        void OnToggle(Toggle toggleButton);
        bool GetToggleState(Toggle toggleButton);
    }

    private sealed class Callback : Drawable.Callback, ICallback
    {
        public void OnToggle(Toggle toggleButton) => toggleButton.On = !toggleButton.On;
        public bool GetToggleState(Toggle toggleButton) => toggleButton.On;
    }

    #endregion
}
