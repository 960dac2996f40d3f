/*
 * Builds a dialog for editing an entity message definition: its name, the exposed entity, that
 * entity's structure tree and documentation. The name is held in a local field and reaches the
 * definition only through Rename once OK passes its checks. The entity choice and the
 * documentation are written onto the definition as soon as their controls set them. Picking an
 * entity, or using the tree's refresh action, sets isTreeViewUpdateRequired, and the next
 * UpdateTreeView call then rebuilds the tree from GetExposedEntityNode; otherwise the tree is left
 * as it is.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Aga.Controls.Tree;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;
namespace Zenranix.Modeler.Integration.View
{
    public class EntityMessageDefinitionEditor : DefaultFormSpec
    {
        private readonly EntityMessageDefinition messageDefinition;
        /// <summary>
        /// Working copy of the name; the name box reads and writes this field, and the definition
        /// is renamed only in OnOKPressed.
        /// </summary>
        private string messageDefinitionName;
        /// <summary>
        /// Starts true so the first UpdateTreeView builds the tree; an entity change or Refresh
        /// sets it again, and each rebuild clears it.
        /// </summary>
        private bool isTreeViewUpdateRequired;
        private readonly ElementTreeControl elementTreeControl;
        /// <summary>
        /// Set in CollectControls; Refresh calls RebuildContents on it, so Refresh needs
        /// CollectControls to have run first.
        /// </summary>
        private IUIFrameworkForm dialogControl;
        /// <summary>
        /// Last root built by UpdateTreeView; null until an entity has been exposed. Refresh is
        /// called on it before each rebuild and before OK finishes.
        /// </summary>
        private ExposedEntityNode rootNode;

        public EntityMessageDefinitionEditor(EntityMessageDefinition messageDefinition)
        {
            this.messageDefinition = messageDefinition;
            this.messageDefinitionName = messageDefinition.Name;
            this.isTreeViewUpdateRequired = true;


            // The tree control's refresh action calls Refresh, a predicate that accepts any node
            // is passed, and the two static predicates below decide which cells can be edited. The
            // refresh button is enabled only when an entity is exposed and IsConsistent returns
            // false.
            this.elementTreeControl = new ElementTreeControl(MappingType.InternalMessageDefinition, true, () => this.Refresh(), _ => true, ExposedItemNameEditable, ExampleEditable)
            {
                RefreshEnabled = () => messageDefinition.ExposedEntity != null && !messageDefinition.ExposedEntity.IsConsistent(),
                RefreshToolTipText = () => (messageDefinition.ExposedEntity != null && !messageDefinition.ExposedEntity.IsConsistent()) ? "Resolve inconsistencies" : "This entity structure is aready consistent",
                ExposedNameProperty = "ExternalName",
                ExposedItemNameProperty = "ExternalItemName"
            };
        }

        public override string Title
        {
            get
            {
                // Example: name Order gives "Message Definition 'Order' in '…'", with the
                // container's formatted value after in; an empty or null name drops the quoted
                // part and leaves "Message Definition in '…'".
                var name = String.IsNullOrEmpty(messageDefinition.Name) ? "" : "'" + messageDefinition.Name + "' ";

                return String.Format("Message Definition {0}in '{1}'", name , messageDefinition.Container);
            }
        }

        public override string HelpPageName
        {
            get { return messageDefinition.GetHelpPageName(); }
        }

        public override int Width
        {
            // Base width of 1080, scaled by DpiAware for the display.
            get { return DpiUtil.DpiAware(1080); }
        }

        private static bool ExposedItemNameEditable(TreeNodeAdv node)
        {
            // Assumes the node's Tag is an ElementNodeView wrapping an ExposedMemberNode; any
            // other node makes the casts throw InvalidCastException.
            var element = ((ExposedMemberNode)((ElementNodeView)node.Tag).Node).Element;
            // Item name is editable only for repeating elements: MaxOccurs of -1 or 3 gives true,
            // while 0 or 1 gives false.
            return element.MaxOccurs < 0 || element.MaxOccurs > 1;
        }

        private static bool ExampleEditable(TreeNodeAdv node)
        {
            // Example values can be edited only on attribute nodes.
            return ((ElementNodeView)node.Tag).Node is ExposedAttributeNode;
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1506:Avoid excessive class coupling")]
        public override void CollectControls(IGroup grp, UIFramework.IUIFrameworkForm uiForm)
        {
            dialogControl = uiForm;

            var tabControl = grp.AddTabControl();
            var generalTabPage = tabControl.AddTabPage("General");
            var documentationTabPage = tabControl.AddTabPage("Documentation");

            var generalGroupBox = generalTabPage.AddGroupBox("General");

            generalGroupBox.AddTextBox("&Name")
                .Get(() => messageDefinitionName)
                .Set(v => messageDefinitionName = v)
                .Validate(() => this.ValidateName());

            // Shows the exposed entity's id, or null when no entity is exposed yet.
            generalGroupBox.AddIdentifierSelector<EntityIdentifier, IEntity>(messageDefinition, "&Entity", SelectEntity)
                .Get(() => messageDefinition.ExposedEntity != null ? messageDefinition.ExposedEntity.EntityId : null)
                .Set(v =>
                     {
                         // Passes the entity resolved from the chosen identifier to RefreshEntity.
                         messageDefinition.RefreshEntity(IdentifierUtil.Resolve(v, messageDefinition));
                         // An empty name is filled with the chosen entity's name, but a name
                         // already typed is kept; if both are missing the name stays null.
                         messageDefinitionName = !String.IsNullOrEmpty(messageDefinitionName) ? messageDefinitionName : v?.Name;
                         this.isTreeViewUpdateRequired = true;
                     });

            var structureGroupBox = generalTabPage.AddGroupBox("Structure");
            // The update callback calls UpdateTreeView, which does nothing unless a rebuild has
            // been flagged.
            structureGroupBox.AddUserControl(() => elementTreeControl, _ => this.UpdateTreeView(), null, 250).Resizable();
            
            var baseElement = documentationTabPage.AddMultilineTextBox("Documentation", 5);
            baseElement.Get(() => messageDefinition.Documentation).Set(v => messageDefinition.Documentation = v).Resizable().ShowLabel(false);
        }

        private void Refresh()
        {
            // The entity is refreshed and the flag set before RebuildContents, so a tree update
            // that runs during the rebuild sees the new structure.
            messageDefinition.RefreshEntity();
            this.isTreeViewUpdateRequired = true;
            this.dialogControl.RebuildContents();
        }

        private SelectorResult<IEntity> SelectEntity(IEntity currentEntity)
        {
            // Offers entities from the definition's module, starting from the current one.
            return CommonSelectors.SelectEntity(messageDefinition.GetModule(), currentEntity);
        }

        private void UpdateTreeView()
        {
            if(!this.isTreeViewUpdateRequired)
                return;

            // The previous root is refreshed before it is replaced.
            rootNode?.Refresh();

            var nodeList = new List<ExposedMemberNode>();
            // With no exposed entity the list stays empty, so the tree is built with no nodes and
            // rootNode keeps its previous value.
            if (messageDefinition.ExposedEntity != null)
            {
                rootNode = messageDefinition.GetExposedEntityNode();
                nodeList.Add(rootNode);
            }

            CheckedTree<ElementNode> wsdlElementsTree = new CheckedTree<ElementNode>(nodeList);
            this.elementTreeControl.CreateTreeView(wsdlElementsTree, MappingType.InternalMessageDefinition);
            // Cleared only after the tree is built, so an exception above leaves the flag set and
            // the next call tries again.
            this.isTreeViewUpdateRequired = false;
        }

        public Validation ValidateName()
        {
            if (String.IsNullOrEmpty(this.messageDefinitionName))
                return Validation.BlockingError("Please enter a value");

            // Names are compared with ordinal string equality against every other definition in
            // the same container, so Order and order can both exist.
            if (messageDefinition.Container.MessageDefinitions.Any(m => m != messageDefinition && m.Name == messageDefinitionName))
                return Validation.BlockingError("'" + messageDefinition.Container.Name + "' already contains a message definition named '" + messageDefinitionName + "'.");

            // null means the name passed.
            return null;
        }

        public override bool OnOKPressed()
        {
            // OK is refused without an entity, before any warnings are checked or the container is
            // touched.
            if (messageDefinition.ExposedEntity == null)
            {
                Dialogs.Error("Please select an entity.");
                return false;
            }

            var warnings = new List<ProblemDescription>();
            // CollectWarnings fills the list; when it returns false the messages are shown joined
            // by a comma and a line break, and nothing is saved.
            if (!messageDefinition.ExposedEntity.CollectWarnings(warnings))
            {
                Dialogs.Error(String.Join(",\r\n", warnings.Select(m => m.Message)));
                return false;
            }

            rootNode?.Refresh();

            var messageDefinitions = messageDefinition.Container.MessageDefinitions;
            // Adding only when absent lets the same code save both a new definition and one
            // already in the container, with no duplicate entry.
            if (!messageDefinitions.Contains(messageDefinition))
                messageDefinitions.Add(messageDefinition);
            
            // The name is applied last, once the definition is in its container.
            messageDefinition.Rename(messageDefinitionName, null);

            return base.OnOKPressed(); 
        }
    }
}
