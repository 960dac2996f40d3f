/*
 * Builds a dialog spec for creating a document, with two side-by-side trees: document types
 * grouped by category, and a location from the project tree. Each tree's selection is bound
 * through Get/Set lambdas to SelectedAddDocumentItem or SelectedContainer, which callers read
 * after the dialog closes. The Create button is given EnableCreation, which holds only when both a
 * document type and a container are selected.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Main
{
    public class NewDocumentForm : DefaultFormSpec
    {
        private readonly IExplorerOperations explorerOperations;
        private readonly IReadOnlyList<INode> projectNodes;

        public NewDocumentForm(IExplorerOperations explorerOperations, IFolder selectedLocation)
        {
            this.explorerOperations = explorerOperations;
            // The project tree is built once here, so every refresh of the location tree returns
            // this same node list.
            projectNodes = explorerOperations.CreateProjectTree();
            // The preselected location may be null, which leaves EnableCreation false until the
            // user picks a folder.
            SelectedContainer = selectedLocation;
        }

        public override LocalizableString Title => "New Document";

        public AddDocumentItem SelectedAddDocumentItem { get; private set; }

        public IFolder SelectedContainer { get; private set; }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var table = grp.AddTable(0);

            var c0 = table.AddColumn(ColumnWidth.AutoExpand);
            c0.AddLabel("Document type");
            c0.AddTree<object, IconsAndLabelTreeItemViewModel>(
                    "",
                    () => new[] { new IconsAndLabelTreeColumn() },
                    GetDocumentTypes)
                .Get(() => SelectedAddDocumentItem)
                .Set(value => SelectedAddDocumentItem = value as AddDocumentItem)
                .ReduceFirstLevelIndentation()
                .AlternateRootNodeBackgroundColor()
                .UpdateNodes(false)
                .Height(500)
                .Resizable();

            table.AddSpacing();

            var c1 = table.AddColumn(ColumnWidth.AutoExpand);
            c1.AddLabel("Location");
            c1.AddTree<object, IconsAndLabelTreeItemViewModel>(
                    "",
                    () => new[] { new IconsAndLabelTreeColumn() },
                    () => projectNodes)
                .Get(() => SelectedContainer)
                .Set(value => SelectedContainer = value as FolderBase)
                .AlternateRootNodeBackgroundColor()
                .UpdateNodes(false)
                .Resizable();
        }

        /// <summary>
        /// Yields one initially expanded parent per group from GetAddDocumentItems, with that
        /// group's items as children; the group key serves as both the parent's value and its
        /// label.
        /// </summary>
        private IEnumerable<INode<object>> GetDocumentTypes()
        {
            foreach (var (type, items) in explorerOperations.GetAddDocumentItems())
            {
                var typeNode = new Node(type, type, null) { InitiallyExpanded = true };
                foreach (var item in items)
                {
                    // An item without an icon gets the blank icon, so every child row still has
                    // one.
                    var itemNode = new Node(item, item.Name, item.Icon ?? EtoIcons.Blank);
                    typeNode.Add(itemNode);
                }

                yield return typeNode;
            }
        }

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            yield return new OkButton("Create", EnableCreation);
            yield return new CancelButton();
        }

        private bool EnableCreation => SelectedContainer is not null && SelectedAddDocumentItem is not null;
    }
}
