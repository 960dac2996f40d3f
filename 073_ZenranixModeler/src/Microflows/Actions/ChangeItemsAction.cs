/*
 * Base class for actions that set a list of members (attributes or associations) on an object and
 * then may commit it and refresh it in the client. Commit, RefreshInClient and the item list are
 * stored undo-aware. Subclasses supply the target through the abstract Entity, which drives the
 * caption, the event-handler lookup, the context menu and the item dialogs. The commit setting
 * decides which event handlers apply, and these feed the drawn indicators; in nanoflows,
 * OnPostInsert and the form limit commit to Yes or No. ChangeItemsActionForm builds the shared
 * editor: commit options chosen by flow type, plus a grid that adds, edits, deletes and reorders
 * items in undo units.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "ChangeItemsAction")]
    public abstract class ChangeItemsAction : MicroflowAction, IContextMenu, IUseVariable
    {
        public const bool DEFAULT_REFRESH_IN_CLIENT = false;
        /// <summary>
        /// Defaults to not committing, so a new action has no commit event handlers until the user
        /// changes this.
        /// </summary>
        private readonly UndoAware<CommitEnum> _commit;
        private readonly UndoAware<bool> _refreshInClient;
        private readonly UndoAwareList<ChangeActionItem> changeItems;

        public abstract IEntity Entity { get; }

        protected ChangeItemsAction(ActionActivity container)
            : base(container)
        {
            changeItems = new UndoAwareList<ChangeActionItem>(this);
            _commit = new UndoAware<CommitEnum>(this, CommitEnum.No);
            _refreshInClient = new UndoAware<bool>(this, DEFAULT_REFRESH_IN_CLIENT);
        }

        [ModelProperty("RefreshInClient", RetentionType.NotTransient)]
        public bool RefreshInClient
        {
            get { return _refreshInClient.Value; }
            set
            {
                UndoManager.PropDo(this, "refresh in client", () => _refreshInClient.Value = value);
            }
        }

        [ModelProperty("Commit", RetentionType.NotTransient)]
        public CommitEnum Commit
        {
            get { return _commit.Value; }
            set
            {
                UndoManager.PropDo(this, "commit", () => _commit.Value = value);
            }
        }

        /// <summary>
        /// DbItems is the list persisted as the Items model property, while Items returns
        /// changeItems.WrapWithDo(); CopySettings works on the raw changeItems list.
        /// </summary>
        [ModelProperty("Items", RetentionType.NotTransient)]
        protected UndoAwareList<ChangeActionItem> DbItems
        {
            get { return changeItems; }
        }

        public IList<ChangeActionItem> Items
        {
            get { return changeItems.WrapWithDo(); }
        }

        #region Context menu items

        public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
        {
            // The go-to-entity entry is built from Entity and is followed by entries for the
            // applicable event handlers.
            var result = new List<MenuItemModel> { GetGoToEntityItem(Entity) };
            MicroflowActionUtil.AddGoToEventMenu(result, ApplicableEventHandlers);
            return result;
        }

        #endregion

        #region target method overrides

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            // After the checks inherited from MicroflowAction, each item reports its own problems.
            foreach (ChangeActionItem item in Items)
            {
                item.Check(problems);
            }
        }

        public override string GetCaption()
        {
            // For example, entity Customer with items Name and Email gives "Create Customer(Name,
            // Email)"; without an entity the caption is just "Create".
            string caption = "Create";
            if (Entity == null)
            {
                return caption;
            }
            caption += " " + Entity.Name;
            if (Items.Any())
            {
                caption += '(' + string.Join(", ", Items.Select(GetMemberName)) + ')';
            }
            return caption;
        }

        public override void OnPostInsert()
        {
            base.OnPostInsert();
            // After insertion into a nanoflow, a commit without events becomes a normal commit and
            // refresh in client is switched on; in microflows the settings stay as they are.
            if (GetDocument() is Nanoflow)
            {
                if (Commit == CommitEnum.YesWithoutEvents)
                {
                    Commit = CommitEnum.Yes;
                }
                RefreshInClient = true;
            }
        }

        protected override IEnumerable<DomainModels.EventHandler> ComputeApplicableEventHandlers()
        {
            // Only commit events are considered, and only for the entity the subclass reports.
            return MicroflowActionUtil.ComputeApplicableEventHandlers(GetEventTypes().ToList(), Entity);
        }
        #endregion

        #region additionial target methods

        private static string GetMemberName(ChangeActionItem item)
        {
            // Uses the attribute name when one is set and otherwise the association name, the same
            // rule as ChangeAction's helper.
            if (item.AttributeId != null)
                return item.AttributeId.Name;

            return item.AssociationId.Name;
        }

        #endregion

        #region IUseVariable Members

        public virtual void RenameVariable(string oldName, string newName)
        {
            // Virtual, so subclasses can also rename their own variable alongside the items.
            foreach (ChangeActionItem item in Items)
            {
                item.RenameVariable(oldName, newName);
            }
        }

        public IList<string> GetUsedVariables()
        {
            return Items.SelectMany(item => item.GetUsedVariables()).ToList();
        }

        #endregion

        #region commit

        public override bool HasClientSideEffect
        {
            get
            {
                // In a nanoflow, only a committing action counts as a client side effect and
                // RefreshInClient is ignored; elsewhere the refresh setting alone decides.
                if (GetDocument() is Nanoflow)
                    return Commit == CommitEnum.Yes;
                return RefreshInClient;
            }
        }

        protected virtual IEnumerable<EventType> GetEventTypes()
        {
            // No and YesWithoutEvents yield no event types, so no handlers apply and none are
            // drawn.
            if (Commit == CommitEnum.Yes)
            {
                return EventType.Commit.Singleton();
            }
            return Enumerable.Empty<EventType>();
        }

        #endregion

        internal override void Draw(Graphics graphics, Rectangle rect)
        {
            base.Draw(graphics, rect);
            // The commit icon shows for both commit variants, and the second flag marks the
            // variant without events.
            MicroflowActionUtil.DrawImages(graphics, rect, Commit != CommitEnum.No, Commit == CommitEnum.YesWithoutEvents, ApplicableEventHandlers, HasClientSideEffect);
        }

        public override void CopySettings(ICopier copier, MicroflowAction newAction)
        {
            base.CopySettings(copier, newAction);
            // Settings are copied only when the target is also a ChangeItemsAction; any other type
            // gets just the base settings.
            var action = newAction as ChangeItemsAction;
            if (action != null)
            {
                action.Commit = Commit;
                action.RefreshInClient = RefreshInClient;
                // The target's items are cleared first, so the copy holds exactly the source's
                // items, each copied by the copier and owned by the new action.
                action.changeItems.Clear();
                foreach (ChangeActionItem item in changeItems)
                {
                    action.changeItems.Add(copier.MakeCopy(item, action));
                }
            }
        }
    }

    public abstract class ChangeItemsActionForm<TAction> : MicroflowActionForm<TAction> 
        where TAction : ChangeItemsAction
    {
        private readonly bool insideNanoflow;

        protected ChangeItemsActionForm(TAction action) 
            : base(action)
        {
            // Read once at construction; the flow type decides which commit controls the form
            // shows.
            insideNanoflow = Element.GetDocument() is Nanoflow;
        }

        public override int Width
        {
            get { return 750; }
        }

        protected override void CollectActionControls(IGroup form)
        {
            CollectActionContentControls(form.AddGroupBox("Action"));
        }

        protected virtual void CollectActionContentControls(IGroup actionGroup)
        {
            if (insideNanoflow)
            {
                // In a nanoflow, commit is a checkbox mapping to Yes or No, so YesWithoutEvents
                // cannot be chosen and refresh in client is not offered.
                actionGroup.AddCheckBox("Commit").Get(() => Element.Commit == CommitEnum.Yes).Set(v => Element.Commit = v ? CommitEnum.Yes : CommitEnum.No).DefaultValue(false);
            }
            else
            {
                actionGroup.AddRadioButtonsEnum<CommitEnum>("Commit").Get(() => Element.Commit).Set(v => Element.Commit = v);
                actionGroup.AddRadioButtonsBool("Refresh in client", "Yes", "No").Get(() => Element.RefreshInClient).Set(v => Element.RefreshInClient = v).DefaultValue(ChangeItemsAction.DEFAULT_REFRESH_IN_CLIENT);
            }

            actionGroup.AddGrid("Items", () => Element.Items, InitGrid, 250).Resizable();
        }

        private void InitGrid(IEtoGridConfig<ChangeActionItem> config)
        {
            // Sorting is off so rows stay in list order, which the move up and move down buttons
            // change.
            config.EnableSort = false;
            config.MultiSelect = true;
            config.AddIconColumn(item => item.MemberTypeImage);
            config.AddTextColumn("Member", 18, item => item.MemberAsString);
            config.AddTextColumn("Member type", 20, item => item.MemberType);
            config.AddTextColumn("Type", 8, item => item.Operator);
            // A null value shows as an empty cell; other values are shown trimmed.
            config.AddTextColumn("Value", 40, item => item.Value == null ? "" : item.Value.ToString().Trim()).WrapContents(true);
            config.AddToolNewButton(AddChangeActionItem);
            config.AddToolEditButton(EditChangeActionItem);
            config.AddToolDeleteManyButton(items => Element.Items.RemoveMany(items));
            config.AddToolSeparator();
            config.AddToolMoveUpButton(item => Element.Items.MoveUp(item));
            config.AddToolMoveDownButton(item => Element.Items.MoveDown(item));
        }

        protected virtual ChangeActionItem AddChangeActionItem()
        {
            ChangeActionItem result = null;
            // Creation happens in one undo unit; the item joins Items only when its dialog ends
            // with OK, and null is returned on cancel.
            UndoManager.Do(Element, "add change member action", () =>
            {
                var item = new ChangeActionItem(Element);
                using (var dialog = new ChangeActionItemForm(Element.Entity, item))
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        Element.Items.Add(item);
                        result = item;
                    }
                }
            });
            return result;
        }

        private void EditChangeActionItem(ChangeActionItem item)
        {
            // Edits made in the item dialog are grouped in one undo unit, whatever the dialog
            // result.
            UndoManager.Do(Element, "edit item", () =>
            {
                using (var dialog = new ChangeActionItemForm(Element.Entity, item))
                {
                    dialog.ShowDialog();
                }
            });
        }
    }
}
