/*
 * Builds the properties dialog for an entity. The top row has three columns: general settings,
 * system-member checkboxes and documentation. Below it, a tab control holds pages for attributes,
 * associations, validation rules, event handlers and indexes, plus access rules when project
 * security is at CheckEverything. Each page is declared as a grid or user control with a getter
 * over the entity's live collections, and its toolbar callbacks mostly wrap changes in
 * UndoManager.Do or a dialog transaction. The name is kept in a field and applied only in
 * OnOKPressed through Rename, which can keep the dialog open. When the entity is not editable, the
 * controls are read-only, toolbars offer View instead of editing, and the dialog has a single
 * Close button.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels
{
    internal partial class EntityForm : DocumentObjectForm<IEntity>
    {
        /// <summary>
        /// Maximum height passed to every grid and user control on the tab pages, so all pages
        /// share one height cap.
        /// </summary>
        private const int TAB_CONTROL_PAGES_HEIGHT = 400;

        /// <summary>
        /// The object the dialog was opened for: an AccessRule, EventHandler, ValidationRule or
        /// Index, or the string "AccessRules". It decides which tab page starts selected and which
        /// grid row is tracked. It may be null, and then no page asks to be selected.
        /// </summary>
        private readonly object focusObject;
        /// <summary>
        /// Working copy of the entity name, edited by the Name text box. The entity is renamed only
        /// in OnOKPressed, so cancelling leaves the name as it was.
        /// </summary>
        private string name;

        public EntityForm(IEntity obj, object focusObject = null)
            : base(obj)
        {
            this.focusObject = focusObject;
            name = obj.Name;
        }

        public override string HelpPageName
        {
            get
            {
                return "Entities";
            }
        }

        public override int Width
        {
            get
            {
                return 800;
            }
        }

        public override string Title
        {
            get
            {
                return string.Format("Properties of Entity '{0}'", Element.Identifier);
            }
        }

        public override IEnumerable<FormButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            // A read-only entity gets only a Close button, so the dialog offers no way to commit;
            // an editable one gets the base buttons.
            if (Element.Editable)
                return base.GetButtons(form);
            else
                return new CancelButton("Close", true, false).Singleton();
        }

        public override void CollectControls(IGroup form, IUIFrameworkForm uiForm)
        {
            // Column widths are 350, 6, 200, 6 and 300; the two 6-wide columns only space the
            // three groups apart.
            var t = form.AddTable();
            CollectGeneralGroup(t.AddColumn(350, true));
            t.AddColumn(6, true);
            CollectSystemMembersGroup(t.AddColumn(200, true));
            t.AddColumn(6, true);
            CollectDocumentationGroup(t.AddColumn(300));

            var tc = form.AddTabControl();

            CollectAttributesTabPage(tc, uiForm);

            CollectAssociationsTabPage(tc, uiForm);

            CollectValidationRulesTabPage(tc);

            CollectEventHandlersTabPage(tc);

            CollectIndexesTabPage(tc);

            // The access rules page is added only at the CheckEverything security level; at any
            // other level the rules are not shown in this dialog.
            if (Element.GetProject().Security.SecurityLevel == Projects.Security.SecurityLevel.CheckEverything)
                CollectAccessRulesTabPage(tc);
        }

        private void CollectAccessRulesTabPage(TabControlSpec tabControl)
        {
            // The page starts selected when the focus object is an AccessRule or equals
            // "AccessRules"; TrackSelection receives null when the focus object is not an access
            // rule.
            tabControl
                .AddTabPage("Access rules", focusObject is AccessRule || ObjectUtil.Equals(focusObject, "AccessRules"))
                .AddGrid("Access rules", () => Element.AccessRules, OnInitAccessRulesGrid, TAB_CONTROL_PAGES_HEIGHT)
                .TrackSelection(focusObject as AccessRule)
                .Resizable();
        }

        private void OnInitAccessRulesGrid(GridConfig<AccessRule> config)
        {
            InitAccessRulesGrid(config, false, AddAccessRule, EditAccessRule, DeleteAccessRules, DuplicateAccessRule, Element.Editable);
        }

        /// <summary>
        /// Static and callback-driven, so it needs no EntityForm instance. Passing true for
        /// addDocumentObjectColumn adds a sorted Entity column naming each rule's entity. When
        /// editable is false, only a View button is added.
        /// </summary>
        internal static void InitAccessRulesGrid(GridConfig<AccessRule> config, bool addDocumentObjectColumn, Func<AccessRule> addAccessRule, Action<AccessRule> editAccessRule, Action<List<AccessRule>> deleteAccessRules, Action<AccessRule> duplicateAccessRule, bool editable)
        {
            config.MultiSelect = true;

            if (addDocumentObjectColumn)
                config
                    .AddTextColumn("Entity", 20, oa => oa.Container.GetEntity().Name)
                    .Sort();
            config.AddTextColumn("Module roles", 30, oa => oa.ModuleRoleIds.Select(uid => uid.Name).CommaSeparated());
            config.AddTextColumn("Create", 8, oa => oa.AllowCreate ? "Yes" : "No");
            config.AddTextColumn("Delete", 8, oa => oa.AllowDelete ? "Yes" : "No");
            config.AddTextColumn("Member access", 20, MemberAccessDescription);
            // Appending "" turns a null constraint into an empty string before the line breaks are
            // stripped, so a multi-line XPath shows on one grid row.
            config.AddTextColumn("XPath constraint", 30, oa => (oa.XPathConstraint + "").Replace("\r", "").Replace("\n", ""));

            if (editable)
            {
                config.AddToolNewButton(addAccessRule);
                config.AddToolEditButton(editAccessRule);
                config.AddToolDeleteManyButton(deleteAccessRules);
                config.AddToolSeparator();
                // Duplicate acts on rules[0]; the Enabled condition keeps it disabled unless
                // exactly one rule is selected and gives the reason otherwise.
                config.AddToolCustomButton("Duplicate", rules => duplicateAccessRule(rules[0]))
                    .Image(Resources.Copy)
                    .Enabled(list => Result.Conditional(list.Count == 1, "please select a single access rule"));
            }
            else
                config.AddToolEditButton(editAccessRule, "View");
        }

        /// <summary>
        /// Builds text such as "Limited Read, Full Write". Example: 4 members, 3 with rights above
        /// None, 2 ReadWrite and 2 writable gives GetQuantifier(4, 3) = "Limited" for read and
        /// GetQuantifier(2, 2) = "Full" for write. A rule with no members gives "No Read, No
        /// Write".
        /// </summary>
        private static string MemberAccessDescription(AccessRule objectAccess)
        {
            var countReadAccesses = objectAccess.MemberAccesses.Count(m => m.AccessRights > MemberAccessRights.None);
            var totalCount = objectAccess.MemberAccesses.Count;
            var countFullAccesses = objectAccess.MemberAccesses.Count(m => m.AccessRights == MemberAccessRights.ReadWrite);
            var countWriteAccesses = objectAccess.MemberAccesses.Count(m => m.CanWrite());
            return GetQuantifier(totalCount, countReadAccesses) + " Read, " + GetQuantifier(countWriteAccesses, countFullAccesses) + " Write";
        }

        /// <summary>
        /// The zero test comes first, so numAccess 0 yields "No" even when numMembers is also 0.
        /// Any count at or above numMembers is "Full", and anything between is "Limited".
        /// </summary>
        private static string GetQuantifier(int numMembers, int numAccess)
        {
            if (numAccess == 0)
                return "No";
            if (numAccess >= numMembers)
                return "Full";
            return "Limited";
        }

        /// <summary>
        /// Creates the rule and opens its editor inside one undo step. The rule is added only when
        /// Edit returns true; otherwise the method returns null.
        /// </summary>
        private AccessRule AddAccessRule()
        {
            AccessRule newRule = null;
            UndoManager.Do(Element, "new access rule", delegate {
                var aa = new AccessRule(Element);
                if (aa.Edit(true))
                {
                    Element.AddAccessRule(aa);
                    newRule = aa;
                }
            });
            return newRule;
        }

        /// <summary>
        /// Opens the rule's own editor; no undo step is opened here, unlike add, delete and
        /// duplicate.
        /// </summary>
        private static void EditAccessRule(AccessRule accessRule)
        {
            accessRule.Edit();
        }

        private void DeleteAccessRules(List<AccessRule> accessRules)
        {
            UndoManager.Do(Element, "delete access rule", delegate {
                // All selected rules are removed in one undo step, so a single undo restores them
                // all.
                accessRules.ForEach(oa => Element.RemoveAccessRule(oa));
            });
        }

        private void DuplicateAccessRule(AccessRule accessRule)
        {
            UndoManager.Do(Element, "duplicate access rule", delegate {
                // The copy is made for this same entity and added within the same undo step.
                var copy = Replicator.MakeCopy(accessRule, Element);
                Element.AddAccessRule(copy);
            });
        }

        private void CollectEventHandlersTabPage(TabControlSpec tabControl)
        {
            // Starts selected when the focus object is an EventHandler. Validation rules and
            // indexes follow the same pattern.
            tabControl.AddTabPage("Event handlers", focusObject is EventHandler)
                      .AddGrid("Event handlers", () => Element.EventHandlers, InitEventHandlersGrid, TAB_CONTROL_PAGES_HEIGHT)
                      .TrackSelection(focusObject as EventHandler)
                      .Resizable()
                      .Target(Target.Microflows);
        }

        private void CollectValidationRulesTabPage(TabControlSpec tabControl)
        {
            tabControl.AddTabPage("Validation rules", focusObject is ValidationRule)
                        .AddGrid("Validation rules", () => Element.ValidationRules, InitValidationRulesGrid, TAB_CONTROL_PAGES_HEIGHT)
                        .TrackSelection(focusObject as ValidationRule)
                        .Resizable()
                        .Target(Target.Microflows);
        }

        /// <summary>
        /// Same shape as AddAccessRule but uses ValidationRuleEditor. The rule is added only on
        /// DialogResult.OK, else null is returned. The using disposes the editor form once the
        /// dialog closes.
        /// </summary>
        private ValidationRule AddValidationRule()
        {
            ValidationRule validationRule = null;
            UndoManager.Do(Element, "add validation rule", delegate
            {
                var vr = new ValidationRule(Element);
                using (var form = new ValidationRuleEditor(vr))
                {
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        Element.AddValidationRule(vr);
                        validationRule = vr;
                    }
                }
            });
            return validationRule;
        }

        private void EditValidationRule(ValidationRule rule)
        {
            // Wrapping the dialog in UndoManager.Do groups whatever the editor changes into one
            // undo step.
            UndoManager.Do(Element, "edit validation rule", delegate
            {
                using (var form = new ValidationRuleEditor(rule))
                    form.ShowDialog();
            });
        }

        private void CollectAssociationsTabPage(TabControlSpec tabControl, IUIFrameworkForm uiForm)
        {
            // The control is built by a factory lambda that hands it the entity and the hosting
            // form. commitFunction calls CommitEditOperation so the control's pending edits can be
            // committed by the framework.
            tabControl.AddTabPage("Associations")
                .AddUserControl(() => { var c = new AssociationsControl(); c.Init(Element, uiForm); return c; },
                                commitFunction: c => c.CommitEditOperation(),
                                maxHeight: TAB_CONTROL_PAGES_HEIGHT)
                .Resizable();
        }

        private void CollectAttributesTabPage(TabControlSpec tabControl, IUIFrameworkForm uiForm)
        {
            // Same setup as the associations page, with AttributesControl.
            tabControl.AddTabPage("Attributes")
                .AddUserControl(() => { var c = new AttributesControl(); c.Init(Element, uiForm); return c; },
                                commitFunction: c => c.CommitEditOperation(),
                                maxHeight: TAB_CONTROL_PAGES_HEIGHT)
                .Resizable();
        }

        private void CollectIndexesTabPage(TabControlSpec tabControl)
        {
            tabControl.AddTabPage("Indexes", focusObject is Index) 
                      .AddGrid("Indexes", () => Element.Indexes, InitIndexesGrid, TAB_CONTROL_PAGES_HEIGHT)
                      .TrackSelection(focusObject as Index)
                      .Resizable()
                      .Target(Target.Microflows);
        }

        /// <summary>
        /// The new index is added only when EditIndexForm returns OK; on cancel the method returns
        /// null.
        /// </summary>
        private Index AddIndex()
        {
            Index index = null;
            UndoManager.Do(Element, "add index", delegate
            {
                var newIndex = new Index(Element);
                using (var form = new EditIndexForm(newIndex, true))
                {
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        Element.AddIndex(newIndex);
                        index = newIndex;
                    }
                }
            });
            return index;
        }

        private void EditIndex(Index index)
        {
            // Dialog changes to an existing index are grouped into one undo step.
            UndoManager.Do(Element, "edit index", delegate
            {
                using (var form = new EditIndexForm(index))
                    form.ShowDialog();
            });
        }

        private void CollectDocumentationGroup(ColumnSpec docColumn)
        {
            // Five-line box; the label is hidden because the group box title already names the
            // field.
            docColumn.AddGroupBox("Documentation")
                     .AddMultilineTextBox("Documentation", 5, null, false)
                     .Get(() => Element.Documentation).Set(v => Element.Documentation = v)
                     .Editable(Element.Editable)
                     .ShowLabel(false);
        }

        private void InitEventHandlersGrid(GridConfig<EventHandler> config)
        {
            if (Element.Editable)
            {
                config.AddToolNewButton(NewEventHandler);
                config.AddToolEditButton(EditEventHandler);
                config.AddToolDeleteButton(DeleteEventHandler);
                // Registered as an edit-style button, so it acts on the selected handler rather
                // than creating one.
                config.AddToolEditButton(GoToMicroflow)
                    .Caption("Go to microflow")
                    .Image(Resources.microflow);
            }
            else
            {
                config.AddToolEditButton(EditEventHandler, "View");
            }

            config.AddTextColumn("Moment", 12, e => e.Moment.ToString());
            config.AddTextColumn("Event", 12, e => e.Event.ToString());
            config.AddTextColumn("Microflow", 76, e => e.MicroflowId + "");
            // The check icon shows only for Before handlers with RaiseErrorOnFalse set. For any
            // other moment the cell is empty whatever the flag says.
            config.AddImageColumn("Raises error", 88, e =>  e.Moment != ActionMoment.Before || !e.RaiseErrorOnFalse ? null : checkIcon)
                .FixedWidth();
        }

        private EventHandler NewEventHandler()
        {
            // New handlers default to Before and Write with no microflow. The handler is added to
            // the entity only when the dialog transaction returns true; otherwise null is
            // returned.
            var newHandler = new EventHandler(Element, ActionMoment.Before, EventType.Write, null);
            if (new EventHandlerForm(newHandler)
                    .ShowDialogInTransaction(newHandler, "new event handler", "New Event Handler", "", 640, null))
            {
                Element.AddEventHandler(newHandler);
                return newHandler;
            }
            return null;
        }

        private void EditEventHandler(EventHandler eventHandler)
        {
            new EventHandlerForm(eventHandler).ShowDialogInTransaction(eventHandler, "edit event handler", "Edit Event Handler", "", 640, null);
        }

        private void DeleteEventHandler(EventHandler eventHandler)
        {
            UndoManager.Do(Element, "delete event handler", () => Element.RemoveEventHandler(eventHandler));
        }

        /// <summary>
        /// Gives two warnings: one when no microflow was chosen (null id) and one when the id no
        /// longer resolves (null Microflow). Only a resolved microflow is opened in its editor.
        /// </summary>
        private static void GoToMicroflow(EventHandler eventHandler)
        {
            if (eventHandler.MicroflowId == null)
            {
                Dialogs.Warning("Please select a microflow first.");
                return;
            }

            var microflow = eventHandler.Microflow;
            if (microflow == null)
            {
                Dialogs.Warning("Selected microflow does not exist anymore.");
                return;
            }

            DocumentUtil.Edit(microflow);
        }

        private void CollectSystemMembersGroup(IGroup form)
        {
            GroupBoxSpec systemMembers = form.AddGroupBox("System members");
            // Each checkbox reads its flag through GeneralizationBase and defaults to unchecked.
            TypedControlSpec<bool> showCreatedDate = systemMembers.AddCheckBox("Store 'createdDate'").Get(() => Element.GeneralizationBase.HasCreatedDate).DefaultValue(false);
            TypedControlSpec<bool> showChangedDate = systemMembers.AddCheckBox("Store 'changedDate'").Get(() => Element.GeneralizationBase.HasChangedDate).DefaultValue(false);
            TypedControlSpec<bool> showOwner = systemMembers.AddCheckBox("Store 'owner'").Get(() => Element.GeneralizationBase.HasOwner).DefaultValue(false);
            TypedControlSpec<bool> showChangedBy = systemMembers.AddCheckBox("Store 'changedBy'").Get(() => Element.GeneralizationBase.HasChangedBy).DefaultValue(false);
            // The checkboxes can be changed only when the entity is editable and has no
            // generalization.
            systemMembers.SetChildrenEditable(Element.Editable && !Element.HasGeneralization);
            var noInheritance = Element.GeneralizationBase as NoGeneralization;
            // Setters are attached only when GeneralizationBase is a NoGeneralization; otherwise
            // the checkboxes have getters only. The date flags go through helpers that also clean
            // up indexes.
            if (noInheritance != null)
            {
                showCreatedDate.Set(v => SetCreatedDate(v));
                showChangedDate.Set(v => SetChangedDate(v));
                showOwner.Set(v => noInheritance.HasOwnerStorage = v);
                showChangedBy.Set(v => noInheritance.HasChangedByStorage = v);
            }
        }
        /// <summary>
        /// When unticked, the createdDate attribute is first removed from the entity's indexes and
        /// then its storage is turned off, so no index keeps a dropped attribute. Returns the value
        /// it was given.
        /// </summary>
        private bool SetCreatedDate(bool isSelected)
        {
            var noInheritance = (NoGeneralization) Element.GeneralizationBase;
            if (!isSelected)
                Element.RemoveAttributeFromIndexes(noInheritance.GetCreatedDateAttr());
            noInheritance.HasCreatedDateStorage = isSelected;
            return isSelected;
        }


        /// <summary>
        /// Same as SetCreatedDate, for the changedDate attribute.
        /// </summary>
        private bool SetChangedDate(bool isSelected)
        {
            var noInheritance = (NoGeneralization) Element.GeneralizationBase;
            if (!isSelected)
                Element.RemoveAttributeFromIndexes(noInheritance.GetChangedDateAttr());
            noInheritance.HasChangedDateStorage = isSelected;
            return isSelected;
        }

        private void CollectGeneralGroup(IGroup grp)
        {
            // Null when the entity has a generalization; then Persistable gets no setter below.
            var noGeneralization = Element.GeneralizationBase as NoGeneralization;
            GroupBoxSpec generalGroup = grp.AddGroupBox("General");
            generalGroup
                .AddTextBox("Name")
                .Get(() => name).Set(v => name = v)
                .Editable(Element.Editable)
                .MakeDefaultProperty();

            generalGroup
                .AddIdentifierSelector<EntityIdentifier, IEntity>(Element, "Generalization", OnSelectEntity)
                .Get(() => Element.GeneralizationBase.GeneralizationId)
                .Set(v => Element.SetGeneralization(v.Resolve(Element)))
                .Editable(Element.Editable);

            generalGroup
                .AddIdentifierSelector<ImageIdentifier, MxImage>(Element, "Image", OnSelectImage)
                .Get(() => Element.ImageId)
                .Set(v => Element.ImageId = v)
                .Editable(Element.Editable);

            var persistableControl = generalGroup
                .AddRadioButtonsBool("Persistable", "Yes", "No")
                .Editable(Element.Editable);

            generalGroup.AddLabel("Objects of this entity can only be stored in the database if it is persistable.")
                .IndentControlMargin();

            // Persistable defaults to true. Without a NoGeneralization base, the radio buttons
            // show the value but have no setter to write it back.
            persistableControl.Get(() => Element.Persistable).DefaultValue(true);
            if (noGeneralization != null)
                persistableControl.Set(v => noGeneralization.PersistableStorage = v);
        }

        private Option<IEntity> OnSelectEntity(IEntity generalizationEntity)
        {
            // Offers generalization candidates from the entity's module, starting from the current
            // one.
            return CommonSelectors.SelectGeneralization(Element.GetModule(), generalizationEntity);
        }

        private Option<MxImage> OnSelectImage(MxImage image)
        {
            return CommonSelectors.SelectImage(Element, image);
        }

        public override bool OnOKPressed()
        {
            // A read-only entity closes without any writes. A failed Rename returns false, which
            // keeps the dialog open.
            if (!Element.Editable)
                return true;
            if (!Element.Rename(ActionMode.Standard, name))
                return false;
            if (!Element.Persistable)
            {
                // There is no point in index on non persistable entity
                Element.Indexes.Clear();
                // Validation rules are cleared along with the indexes whenever the entity is not
                // persistable.
                Element.ValidationRules.Clear();
            }
            return true;
        }

        /// <summary>
        /// Shared image used for every checked cell in the "Raises error" column.
        /// </summary>
        private readonly static Image checkIcon = Resources.check;
    }
}
