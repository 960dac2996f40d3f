/*
 * Shared base for the report parameter widget forms. It adds a Parameter selector ahead of the
 * general widget controls. The selector opens a document-object picker over the tree of data-set
 * parameters from ReportParameterHelper, starting at the current choice. The subclasses add their
 * own controls around this call.
 */
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.Core.View.FormRegistry;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.Parameter
{
    internal abstract class ReportParameterForm<TWidget> : WidgetForm<TWidget>
        where TWidget : ReportParameter
    {
        protected ReportParameterForm(TWidget element)
            : base(element)
        {
        }

        protected override void CollectGeneralControls(IGroup group)
        {
            // The tree is built inside the lambda, so it is rebuilt from the form's current data
            // sets each time the picker opens. The lambda gets the current identifier, which lets
            // the picker start at the existing selection.
            group.AddIdentifierSelector<DataSetParameterIdentifier, DataSetParameter>(
                Element,
                "Parameter",
                current =>
                    CommonSelectors.SelectDocumentObject(
                        "report parameter",
                        ReportParameterHelper.BuildParametersTree(Element),
                        current,
                        Element.GetFolderBase(),
                        false))
                .Get(() => Element.ParameterId)
                .Set(v => Element.ParameterId = v);
            // The base call comes after the selector, so Parameter is added before the inherited
            // widget controls.
            base.CollectGeneralControls(group);
        }
    }
}
