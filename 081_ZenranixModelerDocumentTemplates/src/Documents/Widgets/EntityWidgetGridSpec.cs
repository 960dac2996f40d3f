/*
 * Shared grid spec for widgets bound to an entity. After the base Common group it adds a Data
 * source group holding an entity-path selector, which subclasses extend by overriding
 * AddDataSourceControls.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets
{
    internal class EntityWidgetGridSpec<T> : WidgetGridSpec<T> where T : EntityWidget
    {
        protected EntityWidgetGridSpec(T widget) : base(widget) {}

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            base.CollectControls(grp, uiForm);
            var dataSourceGrp = grp.AddGroupBox("Data source");
            AddDataSourceControls(dataSourceGrp);

        }

        protected virtual void AddDataSourceControls(GroupBoxSpec dataSourceGrp)
        {
            dataSourceGrp.AddSelector<EntityPath>("Entity (path)", path => SelectEntityPath(widget, path)).Get(() => widget.EntityPath).Set(v => widget.EntityPath = v);
        }

        /// <summary>
        /// Asks the container for its connector tree. A null list means nothing can be chosen, so
        /// the reason is shown as an error and the selection is cancelled. Otherwise the dialog
        /// opens at the current path, or at the module of the container's element when no path is
        /// set yet.
        /// </summary>
        private static SelectorResult<EntityPath> SelectEntityPath(IEntityPathContainerView entityPathContainer, EntityPath entityPath)
        {
            var disableReason = "";
            var nodes = entityPathContainer.GetConnectorNodes(ref disableReason);
            if (nodes == null)
            {
                Dialogs.Error(disableReason);
                return SelectorResult.Cancel<EntityPath>();
            }

            return CommonSelectors.Select<EntityPath>("Select Entity", nodes, entityPath ?? (object)entityPathContainer.Element.GetModule());
        }
    }
}
