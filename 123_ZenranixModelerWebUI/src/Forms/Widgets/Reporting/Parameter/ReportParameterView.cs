using System.Collections.Generic;
using Zenranix.Modeler.Utility.Trees;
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

        /// <summary>
        /// The tree the parameter picker of the widget's properties offers: the data sets of the form and their parameters.
        /// </summary>
        internal List<Node> BuildParametersTree()
        {
            return ReportParameterHelper.BuildParametersTree(Element);
        }
    }
}
