/*
 * Extends the Eto tab control with a platform handler that can run actions once the control has
 * loaded, either queued or called directly. It also exposes page-size bookkeeping and a
 * measure-on-load flag that the handler and callers share; beyond storing these values, all the
 * work is done by the handler.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Controls.Tabs;

using Eto;
using Eto.Drawing;
using Eto.Forms;

/// <summary>
/// Defines a control that can be used to switch between different pages of content.
/// </summary>
[Handler(typeof(ITabControlHandler))]
public class TabControl : Eto.Forms.TabControl
{
    [AutoInitialize(false)]
    public interface ITabControlHandler : Eto.Forms.TabControl.IHandler
    {
        void BeginInvokeOnLoaded(Action action);

        void InvokeOnLoaded(Action action);
    }

    public Dictionary<int, Size> RequiredPageSizes { get; } = new Dictionary<int, Size>();

    private ITabControlHandler Handler => (ITabControlHandler) base.Handler;

    public int InitialMaxTabPageHeight { get; set; }

    public bool AdjustingTabPageSize { get; set; }

    public bool MeasureAllPagesOnLoad { get; }

    public TabControl(bool measureAllPagesOnLoad = true)
        : base()
    {
        this.MeasureAllPagesOnLoad = measureAllPagesOnLoad;
        // The handler interface is marked not to auto-initialize, so the constructor calls
        // Initialize itself, after the flag is stored.
        this.Initialize();
    }

    public void BeginInvokeOnLoaded(Action action)
    {
        this.Handler.BeginInvokeOnLoaded(action);
    }

    public void InvokeOnLoaded(Action action)
    {
        this.Handler.InvokeOnLoaded(action);
    }
}
