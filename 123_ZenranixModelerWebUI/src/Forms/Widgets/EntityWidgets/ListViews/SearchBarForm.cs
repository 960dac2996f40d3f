/*
 * A property form for editing the search attributes of a database list view source. A resizable
 * grid shows the attributes, with add and remove tool buttons, a path column and a type column.
 * Adding asks the view for candidate attribute nodes and opens a selector. Every edit goes
 * straight into the source's SearchPaths list.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Controls.Tree.Node;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews
{
    class SearchBarForm : CommonForm<ListViewDatabaseSource>
    {
        public SearchBarForm(ListViewDatabaseSource source, SearchBarView view)
            : base(source)
        {
            this.view = view;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            IEntity entity = Element.EntityPath.Apply(path => path.EndPointId.ApplyResolve(Element));
            // If the entity at the end of the source's path cannot be resolved, the form shows no
            // controls at all.
            if (entity == null) return;

            // The summary reads "(none)" for an empty list, otherwise the path descriptions joined
            // by commas, as in "Name, Age" for two paths.
            grp.AddGroupBox(GENERAL_LABEL).AddGrid<AttributePath>("Search attributes", () => Element.SearchPaths, InitGrid, 200).Get(() => Element.SearchPaths.Count == 0 ? "(none)" : string.Join(", ", Element.SearchPaths.Select(a => a.GetDescription()))).Resizable();
        }

        private string GetPathType(AttributePath path)
        {
            // Gives null when the path no longer resolves, which drives both the "(unknown)" text
            // and the red background below.
            return path.Resolve(Element).Apply(a => a.Type.ToString());
        }

        void InitGrid(Controls.Grids.IEtoGridConfig<AttributePath> config)
        {
            config.AddToolAddButton(AddAttributePath);
            config.AddToolRemoveButton(RemoveAttributePath);

            config.AddTextColumn("Attribute path", 75, p => p.GetDescription());
            config.AddTextColumn("Type", 25, p => GetPathType(p) ?? "(unknown)").BackColor(p => GetPathType(p) == null ? Eto.Drawing.Colors.Red : Eto.Drawing.Colors.White);
        }

        AttributePath AddAttributePath()
        {
            string caption = "";
            // A null list means there is nothing to offer, and the caption filled in by the view
            // is shown as an information message.
            List<Node> columns = view.GetConnectorNodes(ref caption);

            if (columns == null)
            {
                Dialogs.Info(caption);
                return null;
            }

            AttributePath result = null;

            var selectionResult = CommonSelectors.Select<AttributePath>("Select Attribute", columns, Element.GetFolderBase(), false);
            // A cancelled selection adds nothing and returns null; duplicates are not checked
            // here, unlike in SetSearchAttributes.
            if (selectionResult.IsSome())
            {
                result = selectionResult.Value;
                Element.SearchPaths.Add(result);
            }

            return result;
        }

        void RemoveAttributePath(AttributePath path)
        {
            Element.SearchPaths.Remove(path);
        }

        readonly SearchBarView view;
    }
}
