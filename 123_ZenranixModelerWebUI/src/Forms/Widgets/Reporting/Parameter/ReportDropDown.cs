using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.ReportPanes;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.Parameter
{
    /// <summary>
    /// The report parameter widget: a drop-down that supplies the value of a data set parameter of
    /// any type; for an object parameter it shows the chosen attribute of the objects.
    /// </summary>
    [ModelClass("Reports", "ReportDropDown", SdkName = "Reports$ReportDropDown")]
    public sealed class ReportDropDown : ReportParameter
    {
        private readonly UndoAware<AttributeIdentifier> _attributeId;

        public ReportDropDown(IWidgetContainer container) : base(container)
        {
            _attributeId = new UndoAware<AttributeIdentifier>(this, null);
        }

        [ModelProperty("Attribute", RetentionType.Keep, SdkName = "attribute", Optional = true)]
        public AttributeIdentifier AttributeId
        {
            get { return _attributeId.Value; }
            set { _attributeId.Value = value; }
        }

        /// <summary>
        /// The type the reports of the containing report pane give the parameter; Unknown outside a
        /// report pane or when the reports disagree.
        /// </summary>
        public DataType GetParameterType()
        {
            return DocumentObjectUtil.FindContaining<ReportPane>(this)?.GetParameterType(ParameterName) ?? DataType.Unknown;
        }

        public override bool AcceptsParameter(IDataSetParameter param)
        {
            return true;
        }
    }
}
