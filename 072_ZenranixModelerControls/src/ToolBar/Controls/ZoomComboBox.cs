/*
 * Zoom selector that keeps a canvas's zoom and the combo box's selected value in step. Choosing or
 * typing a percentage zooms the canvas. Zooming the canvas writes the new factor back as
 * percentage text. A flag stops that write-back from starting another zoom.
 */
using System;
using System.Threading;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Core.View.TabbedEditors;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.ToolBar.Controls;

internal class ZoomComboBox : ComboBox
{
    internal static readonly float[] DefaultZoomFactors = { 0.1f, 0.25f, 0.5f, 0.75f, 1f, 1.5f, 2f, 4f };
    /// <summary>
    /// P0 formats the factor as a whole percent, e.g. 1.5 becomes 150 with the culture's percent
    /// sign.
    /// </summary>
    internal const string TEXT_FORMAT = "P0";

    private ComboBoxViewModel viewModel;
    private ICanZoom canvas;
    private PropertyChangeMonitor propertyChangeMonitor;

    public ZoomComboBox(ComboBoxViewModel viewModel, ICanZoom canvas) : base(viewModel)
    {
        this.viewModel = viewModel;
        this.canvas = canvas;
        this.Init();
    }

    /// <summary>
    /// Detaches the property monitor and the canvas event before dropping the references.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            this.propertyChangeMonitor.ClearPropertyEvents();
            this.canvas.Zoom -= CanvasOnZoom;
            this.canvas = null;
            this.viewModel = null;
        }

        base.Dispose(disposing);
    }

    private void Init()
    {
        // Captured by the lambda. Interlocked.Exchange returns the old value, so if ZoomTo raises
        // Zoom synchronously and the value is written back, the nested callback sees 1 and
        // returns.
        var isZooming = 0;
        this.propertyChangeMonitor = new PropertyChangeMonitor();
        this.propertyChangeMonitor.AddPropertyEvent(viewModel, nameof(viewModel.SelectedValue), () =>
        {
            if (Interlocked.Exchange(ref isZooming, 1) == 1)
            {
                return;
            }

            // For "150 %", removing the sign and trimming gives 150, so the zoom is 1.5. Text like
            // "12.5%" fails int parsing and leaves the zoom unchanged.
            if (int.TryParse(viewModel.SelectedValue.OriginalValue.Replace("%", "").Trim(), out var factor))
            {
                canvas.ZoomTo(factor / 100f);
            }

            Interlocked.Exchange(ref isZooming, 0);
        });

        this.canvas.Zoom += CanvasOnZoom;
    }

    private void CanvasOnZoom(object sender, ZoomEventArgs e)
    {
        viewModel.SelectedValue = Localizations.NotI18n(e.ZoomFactor.ToString(TEXT_FORMAT));
    }
}
