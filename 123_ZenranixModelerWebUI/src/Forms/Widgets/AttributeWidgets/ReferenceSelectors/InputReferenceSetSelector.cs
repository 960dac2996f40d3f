/*
 * Defines a page widget that picks several objects for a reference set. Selection always happens
 * through a page, and the grids generated for it allow multiple selection. The attribute path is
 * checked by a nested config: it runs the shared base checks, then requires a reference-set
 * association whose entity on the far side is persistable. The class also supplies the name
 * prefix, the client widget type string and the help page name that the shared selector base uses.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common;
using Zenranix.Modeler.XPathConstraints;
using Newtonsoft.Json;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors
{
    [ModelClass("Forms", "InputReferenceSetSelector")]
    [UINameAttribute("Input reference set selector")]
    public class InputReferenceSetSelector : SelectorBase
    {
        public InputReferenceSetSelector(IWidgetContainer container)
            : base(container)
        { }

        /// <summary>
        /// Always true, because this widget has no render mode to switch it to a drop-down.
        /// SelectorBaseView reads this flag to pick the select button image.
        /// </summary>
        public override bool UseFormToSelect
        {
            get { return true; }
        }

        /// <summary>
        /// Multi because a reference set holds many objects. ReferenceSelector returns Single here.
        /// </summary>
        protected override GridSelectionMode SelectionModeForGeneratedGrids
        {
            get { return GridSelectionMode.Multi; }
        }

        /// <summary>
        /// A new config wrapping this widget is built on each call.
        /// </summary>
        public override IAttributePathConfig GetAttributePathConfig()
        {
            return new DataSourceConfig(this);
        }

        private class DataSourceConfig : DataSourceConfig<InputReferenceSetSelector>
        {
            public DataSourceConfig(InputReferenceSetSelector container)
                : base(container) { }

            /// <summary>
            /// Base validity comes first, then the association must be a ReferenceSet. Unlike
            /// ReferenceSelector, a non-persistable far-side entity is rejected whatever the
            /// selector source is.
            /// </summary>
            public override Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)
            {
                return base.IsValidAssociation(context, path, association)
                    .And(() => Result.Conditional(
                        association.Type == AssociationType.ReferenceSet,
                        string.Format("{0} must be a reference set (not a reference).", Description.TypeAndName(association, false, true))))
                    .And(() =>
                    {
                        // The path's end point is resolved in the given context, and OtherSide
                        // gives the entity across the association from it. That entity is the one
                        // whose persistability is tested.
                        var entity = association.OtherSide(path.EndPointId.ApplyResolve(context));
                        return Result.Conditional(entity.Persistable, string.Format("Cannot use {0} here because it is not persistable.", Description.TypeAndName(entity, true, true)));
                    });
            }
        }

        public override string GetNamePrefix()
        {
            return "referenceSetSelector";
        }

        protected override string GetClientWidgetType()
        {
            return "mxui.widget.InputReferenceSetSelector";
        }

        public override string GetHelpPageName()
        {
            return "Input+Reference+Set+Selector";
        }
    }
}
