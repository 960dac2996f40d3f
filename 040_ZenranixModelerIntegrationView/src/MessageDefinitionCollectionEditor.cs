/*
 * Provides the tabbed editor for a message definition collection, the grid spec that editor
 * builds, and a picker for choosing or creating a message definition. The editor hands its
 * collection and services to MessageDefinitionCollectionSpec, which lays out one resizable grid
 * bound to the collection's MessageDefinitions, with toolbar buttons for add, edit, delete, find
 * usages and mapping generation. Dropping an entity onto the grid generates a new entity message
 * definition inside an undo step. MessageDefinitionSelector builds a tree of collections and their
 * definitions and, when asked to create, picks the target collection from the last selected node,
 * first creating and saving a collection document if a folder was chosen.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.TabbedEditors;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using System.Linq;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
    public class MessageDefinitionCollectionEditor : UIFrameworkTabbedEditor
    {
        /// <summary>
        /// Kept so GetConnectorData can look up the tree entities of this collection.
        /// </summary>
        private readonly MessageDefinitionCollection messageDefinitionCollection;

        public MessageDefinitionCollectionEditor(
            MessageDefinitionCollection messageDefinitionCollection,
            IProjectManager projectManager, 
            IStorageUI storageUI, 
            IToolWindowManager toolWindowManager, 
            IClipboard clipboard, 
            IModelerSettingsManager modelerSettingsManager, 
            IUIFrameworkControlFactory uiFrameworkControlFactory, 
            IDialogManager dialogManager, 
            IDocumentTypeRegistry documentTypeRegistry, 
            IUsageFinder usageFinder,
            IConflictStatusBarFactory conflictStatusBarFactory)
                : base(messageDefinitionCollection, projectManager, storageUI, toolWindowManager, clipboard, modelerSettingsManager, uiFrameworkControlFactory, conflictStatusBarFactory)
        {
            this.messageDefinitionCollection = messageDefinitionCollection;

            // The spec is built from the collection and the extra services the base editor does
            // not take, then passed to Init to build the editor's controls.
            var controlSpec = new MessageDefinitionCollectionSpec(messageDefinitionCollection, dialogManager, documentTypeRegistry, usageFinder);
            Init(controlSpec);
        }

        public override void FocusElement(FocusInfo focusInfo)
        {
            // Opens the definition's edit popup only when the focus request asks for popups; base
            // focusing runs in either case.
            if (focusInfo.Element is MessageDefinition messageDefinition && focusInfo.OpenPopups)
                messageDefinition.Edit();
            base.FocusElement(focusInfo);
        }

        public override IConnectorData GetConnectorData()
        {
            var nodes = Projects.Trees.Entities(messageDefinitionCollection, true, false);
            // A null node list from the tree lookup yields no connector data instead of an empty
            // wrapper.
            return nodes == null
                ? null
                : new TreeConnectorData(nodes);
        }
    }

    public class MessageDefinitionCollectionSpec : DefaultControlSpec
    {
        private readonly MessageDefinitionCollection messageDefinitionCollection;
        private readonly IDialogManager dialogManager;
        private readonly IDocumentTypeRegistry documentTypeRegistry;
        private readonly IUsageFinder usageFinder;

        public MessageDefinitionCollectionSpec(
            MessageDefinitionCollection messageDefinitionCollection,
            IDialogManager dialogManager,
            IDocumentTypeRegistry documentTypeRegistry,
            IUsageFinder usageFinder)
        {
            this.messageDefinitionCollection = messageDefinitionCollection;
            this.dialogManager = dialogManager;
            this.documentTypeRegistry = documentTypeRegistry;
            this.usageFinder = usageFinder;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkControl control)
        {
            // The items are supplied through a lambda, so the grid reads the collection's current
            // MessageDefinitions list rather than a snapshot.
            grp.AddGrid("Grid", () => messageDefinitionCollection.MessageDefinitions, InitGrid, 600)
                .Resizable();
        }

        void InitGrid(Controls.Grids.IEtoGridConfig<MessageDefinition> config)
        {
            config.FullRowSelect = true;
            // Single selection matches the toolbar rules below, which enable edit, delete and the
            // custom actions only for exactly one selected row.
            config.MultiSelect = false;
            config.RowHeadersVisible = false;
            config.ShowToolbar = true;
            config.EditOnEnter = true;
            // Drag handlers let an entity be dropped on a row to generate a new message
            // definition.
            config.DragOverItem += OnEntityOver;
            config.DragDropOnItem += OnEntityDrop;
            config.BackgroundImage = Theming.ImageConverter.ToEtoImage(Properties.Resources.DropEntityTarget);

            config.AddToolAddButton(Add);
            // IsOneItemSelected guards these buttons; FindUsages and GenerateExportMapping call
            // Single, which depends on this guard holding.
            config.AddToolEditButton(i => i.Edit()).Enabled(IsOneItemSelected);
            config.AddToolDeleteButton(Delete).Enabled(IsOneItemSelected);
            config.AddToolCustomManyButton("Find usages", FindUsages, Theming.EtoIcons.Find).Enabled(IsOneItemSelected);
            config.AddToolCustomManyButton("Generate mapping(s)...", GenerateExportMapping, Theming.EtoIcons.ExportMapping).Enabled(IsOneItemSelected);

            config.AddIconColumn(d => d.Image);
            config.AddTextColumn("Message definition", 200, d => d.Name).Sortable();
        }

        static void OnEntityOver(MessageDefinition messageDefiniton, Eto.Forms.DragEventArgs r)
        {
            // Shows the copy cursor only when the dragged modeler data is an Entity; anything else
            // gets no effect.
            r.Effects = DragDropUtil.GetModelerData(r.Data) is Entity ? Eto.Forms.DragEffects.Copy : Eto.Forms.DragEffects.None;
        }

        void OnEntityDrop(MessageDefinition messageDefiniton, Eto.Forms.DragEventArgs r)
        {
            // The cast relies on the drop carrying the entity accepted in OnEntityOver; the row
            // under the drop is not used.
            IEntity entity = (IEntity)DragDropUtil.GetModelerData(r.Data);

            // Generation and insertion run in one undo step, so a single undo removes the
            // generated definition.
            UndoManager.Do(messageDefinitionCollection, "generation message definition", () =>
            {
                EntityMessageDefinition messageDefinition = EntityMessageDefinitionGenerator.Generate(entity, messageDefinitionCollection);
                messageDefinitionCollection.MessageDefinitions.Add(messageDefinition);
            });
        }

        /// <summary>
        /// For example, a selection of two rows gives a failed result with the message "No message
        /// definition selected", disabling the button.
        /// </summary>
        static Utility.Result IsOneItemSelected(IList<MessageDefinition> selection) => Utility.Result.Conditional(selection.Count == 1, "No message definition selected");

        void FindUsages(IList<MessageDefinition> messageDefinitions) => usageFinder.FindUsages(messageDefinitions.Single());

        void GenerateExportMapping(IList<MessageDefinition> messageDefinitions)
        {
            GenerateMappingWizard.Generate(messageDefinitions.Single(),
                dialogManager,
                documentTypeRegistry);
        }

        MessageDefinition Add()
        {
            var item = new EntityMessageDefinition(messageDefinitionCollection);
            // The new definition is returned only when Edit returns true; otherwise the result is
            // null.
            return item.Edit() ? item : null;
        }

        void Delete(MessageDefinition messageDefinition)
        {
            // Asks for confirmation first; only a confirmed delete removes the item, and it does
            // so inside an undoable action.
            var del = new Deleter(messageDefinitionCollection, null, null);
            if (del.ConfirmDelete(messageDefinition))
            {
                UndoManager.Do(messageDefinitionCollection, "Delete message definition", () =>
                {
                    messageDefinitionCollection.MessageDefinitions.Remove(messageDefinition);
                });
            }
        }
    }
    
    public static class MessageDefinitionSelector
    {
        public static Utility.SelectorResult<MessageDefinition> Select(IHasContext context, MessageDefinition current)
        {
            // Folder is null when the context is not an IDocumentObject, and is then passed on as
            // such to the initial selection.
            var folder = (context as IDocumentObject)?.GetFolderBase();
            var initialSelection = Common.CommonSelectors.GetInitialSelection(current, folder);

            const string text = "Select Message Definition";
            var nodes = Projects.Trees.GetDocumentNodes<MessageDefinitionCollection>(context, false);

            // Each collection node gets child nodes for its definitions so individual definitions
            // can be picked in the tree.
            foreach (var collectionNode in nodes.Collect<MessageDefinitionCollection>())
                collectionNode.AddRange(OpenCollectionNode(collectionNode));
            // Create is passed as the callback the selector uses when the user asks for a new
            // definition.
            return Common.CommonSelectors.Select(text, nodes, initialSelection, false, null, Create);
        }
        
        static List<Controls.Tree.Node> OpenCollectionNode(Controls.Tree.INode collectionNode) => ((MessageDefinitionCollection)collectionNode.Object)
            .MessageDefinitions
            .Select(d => new Controls.Tree.Node(d, d.Name, d.Image))
            .ToList();

        static MessageDefinition Create(IReadOnlyList<Controls.Tree.INode<object>> nodes)
        {
            // Only the last node of the selected path decides where the new definition goes.
            var last = nodes.Last();
            switch (last.Object)
            {
                case MessageDefinition messageDefinition:
                    // Choosing an existing definition creates a sibling in that definition's
                    // container.
                    return Create(messageDefinition.Container);
                case MessageDefinitionCollection collection:
                    return Create(collection);
                case IFolder folder:
                    var external = FolderUtil.CreateAndSaveDocument<MessageDefinitionCollection>(folder).ValueOrDefault();
                    // If creating or saving the new collection document yields no value, nothing
                    // is created.
                    if (external == null)
                        return null;
                    
                    var node = new Controls.Tree.Node(external, external.Name, external.Image);
                    node.AddRange(OpenCollectionNode(node));
                    // The new collection node is added under the folder node so the tree shows the
                    // created document.
                    last.AddRange(new[] { node });
                    return Create(external);
                default:
                    Dialogs.Error("First select message definitions, a folder or a module.");
                    return null;
            }
        }

        static MessageDefinition Create(MessageDefinitionCollection container)
        {
            var message = new EntityMessageDefinition(container);
            // Returns the new definition only when its edit dialog returns true; otherwise null.
            return message.Edit() ? message : null;
        }
    }
}
