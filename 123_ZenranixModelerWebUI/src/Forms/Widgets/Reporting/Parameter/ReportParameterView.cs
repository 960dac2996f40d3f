using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.Parameter
{
    /// <summary>
    /// Base of the canvas views of the report parameter widgets.
    /// </summary>
    public abstract class ReportParameterView<TWidget> : WidgetView<TWidget>
        where TWidget : ReportParameter
    {
        protected ReportParameterView(IFormsContainerView container, TWidget widget)
            : base(container, widget)
        {
        }
    }
}
