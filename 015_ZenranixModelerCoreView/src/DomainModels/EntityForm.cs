/*
 * Builds the properties dialog for a domain model entity. The top row holds a General column,
 * followed either by a read-only summary for remote entities or by System members and
 * Documentation columns for local ones. Below it, tab pages show attributes, associations,
 * validation rules, event handlers, indexes, access rules and remote documentation, depending on
 * whether the entity is remote and on the project security level. Each grid action on a rule,
 * index or handler runs inside an undo step or a transaction dialog. Name edits are held in the
 * name field and forwarded live to the associations part, but are applied to the entity only when
 * OK is pressed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility.Grids;
using EventHandler = Zenranix.Modeler.DomainModels.EventHandler;
using Index = Zenranix.Modeler.DomainModels.Index;

namespace Zenranix.Modeler.Core.View.DomainModels
{
	internal partial class EntityForm : DocumentObjectForm<IEntity>
	{
		/// <summary>
		/// Passed to both form parts and used as the grid height on every tab page built here.
		/// </summary>
		private const int               TAB_CONTROL_PAGES_HEIGHT   = 400;
		private const string            DOCUMENTATION_LABEL        = "Documentation";
		/// <summary>
		/// An object the caller wants brought into view. An AccessRule, EventHandler,
		/// ValidationRule or Index instance preselects the matching tab and row, and the string
		/// "AccessRules" also opens the access rules tab.
		/// </summary>
		private readonly object         focusObject;
		private readonly IAssociationRenameManager associationRenameManager;
		private readonly AssociationsFormPart associationsFormPart;
		private readonly AttributesFormPart attributesFormPart;
		
		/// <summary>
		/// Pending entity name typed in the Name box; the entity itself is renamed only in
		/// OnOKPressed, which compares this value against Element.Name.
		/// </summary>
		private          string         name;

		/// <summary>
		/// Seeds name from the entity so an untouched dialog does not trigger a rename on OK, and
		/// builds both form parts for the same entity.
		/// </summary>
		public EntityForm(IEntity obj, IModelerVersionProvider modelerVersionProvider, IRemoteAssociationsCreator remoteAssociationsCreator, IAssociationRenameManager associationRenameManager, object focusObject = null) : base(obj)
		{
			this.associationRenameManager = associationRenameManager;
			this.focusObject = focusObject;
			name = obj.Name;
			associationsFormPart = new AssociationsFormPart(base.Element, TAB_CONTROL_PAGES_HEIGHT, remoteAssociationsCreator);
			attributesFormPart = new AttributesFormPart(base.Element, TAB_CONTROL_PAGES_HEIGHT, modelerVersionProvider);
		}

		/// <summary>
		/// Remote entities always use the fixed "external-entities" help page; local ones ask the
		/// entity for theirs.
		/// </summary>
		public override string HelpPageName => (!base.Element.IsRemote) ? base.Element.GetHelpPageName() : "external-entities";

		public override int Width => 800;

		public override string Title => $"Properties of Entity '{Element.Identifier}'";
		
		/// <summary>
		/// When the entity cannot be edited, the usual button set is replaced by a single Close
		/// button.
		/// </summary>
		public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
		{
			return Element.Capabilities.CanEdit ? 
				base.GetButtons(form) : 
				ObjectUtil.Singleton(new CloseButton("Close", true, false, false));
		}

		/// <summary>
		/// Column widths are 350 for General, then either 400 for the remote summary or 200 plus
		/// 300 for system members and documentation. Tab order is Attributes, Associations, then
		/// the local-only tabs, Access rules only under CheckEverything security, and Documentation
		/// last for remote entities.
		/// </summary>
		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			var table = grp.AddTable();
			
			CollectGeneralGroup(table.AddColumn(350));
			table.AddSpacing();
			if (Element.IsRemote)
			{
				CollectRemoteSummaryGroup(table.AddColumn(400, false));
			}
			else
			{
				CollectSystemMembersGroup(table.AddColumn(200));
				table.AddSpacing();
				CollectDocumentationGroup(table.AddColumn(300, false));
			}
			
			TabControlSpec tabControl = grp.AddTabControl();
			
			CollectAttributesTabPage(tabControl);
			CollectAssociationsTabPage(tabControl);
			if (!Element.IsRemote)
			{
				CollectValidationRulesTabPage(tabControl);
				CollectEventHandlersTabPage(tabControl);
				CollectIndexesTabPage(tabControl);
			}
			if (Element.GetProject().Security.SecurityLevel == SecurityLevel.CheckEverything)
			{
				CollectAccessRulesTabPage(tabControl);
			}
			if (Element.IsRemote)
			{
				CollectRemoteDocumentationTabPage(tabControl);
			}
		}

		private void CollectRemoteSummaryGroup(ColumnSpec summaryColumn)
		{
			// Read-only; if Source is not a RemoteEntitySource the lambda yields null and the box
			// stays empty.
			summaryColumn.AddGroupBox("Summary")
			             .AddMultilineTextBox("Summary", 4)
			             .Get(() => (Element.Source as RemoteEntitySource)?.GetDocumentation().ToSummary())
			             .Editable(false)
			             .ShowLabel(false);
		}

		/// <summary>
		/// Remote entities show their editable documentation in a tab, because their top row uses
		/// the documentation slot for the summary.
		/// </summary>
		private void CollectRemoteDocumentationTabPage(TabControlSpec tabControl)
		{
			TabPageSpec        tabPage = tabControl.AddTabPage(DOCUMENTATION_LABEL);
			TextControlSpec<string> docBox = tabPage.AddMultilineTextBox(DOCUMENTATION_LABEL, 5);
			docBox.Get(() => Element.Documentation)
			      .Set(v => Element.Documentation = v)
			      .Editable(Element.Capabilities.CanEdit)
			      .ShowLabel(false);
		}

		private void CollectAccessRulesTabPage(TabControlSpec tabControl)
		{
			// The tab is preselected when focusObject is an access rule or the string
			// "AccessRules".
			TabPageSpec tabAccessRuleControls = tabControl.AddTabPage("Access rules", focusObject is AccessRule || Equals(focusObject, "AccessRules"));
			GridSpec<AccessRule> gridAccessRules = tabAccessRuleControls.AddGrid("Access rules", () => Element.AccessRules, OnInitAccessRulesGrid, TAB_CONTROL_PAGES_HEIGHT).TrackSelection(focusObject as AccessRule).Resizable();
		}

		/// <summary>
		/// No Entity column is added because every rule in this grid belongs to the same entity;
		/// editing is governed by CanEditAccessRules rather than CanEdit.
		/// </summary>
		private void OnInitAccessRulesGrid(IEtoGridConfig<AccessRule> config)
		{
			InitAccessRulesGrid(config, false,
			                    AddAccessRule,
			                    EditAccessRule,
			                    DeleteAccessRules,
			                    DuplicateAccessRule,
			                    Element.Capabilities.CanEditAccessRules);
		}

		/// <summary>
		/// Static and driven only by its parameters, so it reads no form state.
		/// addDocumentObjectColumn adds a sorted Entity column taken from each rule's container,
		/// and editable chooses between the full toolbar and a single View button.
		/// </summary>
		internal static void InitAccessRulesGrid(IEtoGridConfig<AccessRule> config, bool addDocumentObjectColumn, Func<AccessRule> addAccessRule, Action<AccessRule> editAccessRule, Action<List<AccessRule>> deleteAccessRules, Action<AccessRule> duplicateAccessRule, bool editable)
		{
			config.MultiSelect = true;
			if (addDocumentObjectColumn)
			{
				config.AddTextColumn("Entity", 20, oa => oa.Container.GetEntity().Name)
				      .Sort();
			}
			config.AddTextColumn("Module roles",     30, oa => oa.ModuleRoleIds.Select(uid => uid.Name).CommaSeparated());
			config.AddTextColumn("Create",            8, oa => oa.AllowCreate ? "Yes" : "No");
			config.AddTextColumn("Delete",            8, oa => oa.AllowDelete ? "Yes" : "No");
			config.AddTextColumn("Member access", 20, MemberAccessDescription);
			// Line breaks are stripped so a multi-line XPath fits in one grid row; a null
			// constraint shows as an empty string.
			config.AddTextColumn("XPath constraint", 30, oa => oa.XPathConstraint?.ToString().Replace("\r", "").Replace("\n", "") ?? "");
			if (editable)
			{
				config.AddToolNewButton(addAccessRule);
				config.AddToolEditButton(editAccessRule);
				// The grid hands over its selection as a sequence, which is copied into a List for
				// the delete callback.
				config.AddToolDeleteManyButton(rules => deleteAccessRules(rules.ToList()));
				config.AddToolSeparator();
				// Duplicate works on rules[0] only, so the Enabled check restricts it to a
				// selection of exactly one rule.
				config.AddToolCustomManyButton("Duplicate", rules => duplicateAccessRule(rules[0]))
				      .Image(EtoIcons.Duplicate)
				      .Enabled(list => Result.Conditional(list.Count == 1, "please select a single access rule"));
			}
			else
			{
				config.AddToolEditButton(editAccessRule, "View", EtoIcons.PageView);
			}
		}

		private static string MemberAccessDescription(AccessRule objectAccess)
		{
			// Read part: members whose rights exceed None against the total member count. With 4
			// members and 2 readable the result is "Limited Read"; with 0 it is "No Read"; with 4
			// it is "Full Read".
			int numAccess = objectAccess.MemberAccesses.Count((MemberAccess m) => m.AccessRights > MemberAccessRights.None);
			int numMembers = objectAccess.MemberAccesses.Count;
			int numUpdate = objectAccess.MemberAccesses.Count((MemberAccess m) => m.AccessRights.Equals(MemberAccessRights.ReadWrite));
			int numDelete = objectAccess.MemberAccesses.Count((MemberAccess m) => m.CanWrite);
			// The write part passes the CanWrite count as the total and the ReadWrite count as the
			// accessed number.
			return GetQuantifier(numMembers, numAccess) + " Read, " + GetQuantifier(numDelete, numUpdate) + " Write";
		}

		private static string GetQuantifier(int numMembers, int numAccess)
		{
			// Zero accessed gives "No", fewer than the total gives "Limited", and anything else
			// gives "Full", including a count above the total.
			return (numAccess != 0) ? ((numAccess < numMembers) ? "Limited" : "Full") : "No";
		}

		/// <summary>
		/// The new rule is built and edited inside one undo step, and it is added to the entity
		/// only when Edit(true) reports confirmation. Otherwise null is returned and nothing is
		/// added.
		/// </summary>
		private AccessRule AddAccessRule()
		{
			AccessRule accessRule = null;
			UndoManager.Do(Element, "new access rule", delegate
			{
				AccessRule accessRule2 = new AccessRule(Element);
				if (accessRule2.Edit(true))
				{
					Element.AddAccessRule(accessRule2);
					accessRule = accessRule2;
				}
			});
			return accessRule;
		}

		private static void EditAccessRule(AccessRule accessRule)
		{
			accessRule.Edit(false);
		}

		/// <summary>
		/// All selected rules are removed inside a single undo step, so one undo restores the whole
		/// selection.
		/// </summary>
		private void DeleteAccessRules(List<AccessRule> accessRules)
		{
			UndoManager.Do(Element, "delete access rule", delegate
			{
				accessRules.ForEach(delegate(AccessRule oa)
				{
					Element.RemoveAccessRule(oa);
				});
			});
		}
		
		private void DuplicateAccessRule(AccessRule accessRule)
		{
			// MakeCopy receives the owning entity before the copy is added, all as one undoable
			// step.
			UndoManager.Do(Element, "duplicate access rule", delegate
			{
				AccessRule accessRule2 = accessRule.MakeCopy(Element);
				Element.AddAccessRule(accessRule2);
			});
		}

		private void CollectEventHandlersTabPage(TabControlSpec tabControl)
		{
			// Preselected when focusObject is an event handler.
			TabPageSpec tabPage10Form = tabControl.AddTabPage("Event handlers", focusObject is EventHandler);
			GridSpec<EventHandler> gridEventHandlers = tabPage10Form.AddGrid("Event handlers", () => Element.EventHandlers, InitEventHandlersGrid, TAB_CONTROL_PAGES_HEIGHT).TrackSelection(focusObject as EventHandler).Resizable().Target(Target.Studio);
		}

		private void CollectValidationRulesTabPage(TabControlSpec tabControl)
		{
			TabPageSpec tabPage = tabControl.AddTabPage("Validation rules", focusObject is ValidationRule);
			GridSpec<ValidationRule> gridValidationRules = tabPage.AddGrid("Validation rules", () => Element.ValidationRules, InitValidationRulesGrid, TAB_CONTROL_PAGES_HEIGHT).TrackSelection(focusObject as ValidationRule).Resizable().Target(Target.Studio);
		}

		/// <summary>
		/// Mirrors AddAccessRule: if the editor dialog is not confirmed, the early return skips
		/// adding the rule and null is returned.
		/// </summary>
		private ValidationRule AddValidationRule()
		{
			ValidationRule validationRule = null;
			UndoManager.Do(Element, "add validation rule", delegate
			{
				ValidationRule validationRule3 = new ValidationRule(Element);
				if (!DialogUtils.ShowEtoDialog(new ValidationRuleEditor(validationRule3)))
				{
					return;
				}
				
				Element.AddValidationRule(validationRule3);
				validationRule = validationRule3;
			});
			return validationRule;
		}

		/// <summary>
		/// Wrapping the dialog in an undo step turns any changes made in the editor into one undo
		/// entry.
		/// </summary>
		private void EditValidationRule(ValidationRule rule)
		{
			UndoManager.Do(Element, "edit validation rule", delegate
			{
				DialogUtils.ShowEtoDialog(new ValidationRuleEditor(rule));
			});
		}

		private void InitValidationRulesGrid(IEtoGridConfig<ValidationRule> config)
		{
			// Without CanEditValidationRules only a View button is offered, and it still opens the
			// same editor.
			if (Element.Capabilities.CanEditValidationRules)
			{
				config.AddToolNewButton(AddValidationRule);
				config.AddToolEditButton(EditValidationRule);
				config.AddToolDeleteButton(rule => UndoManager.Do(Element, "delete validation rule", () => Element.RemoveValidationRule(rule)));
			}
			else
			{
				config.AddToolEditButton(EditValidationRule, "View");
			}
			// Rules with a missing attribute, rule info or message show an empty cell rather than
			// failing.
			config.AddTextColumn("Attribute", 25, (ValidationRule r) => r.AttributeId?.Name ?? "");
			config.AddTextColumn("Rule", 25, (ValidationRule r) => r.RuleInfo?.Name ?? "");
			config.AddTextColumn("Error message", 50, (ValidationRule r) => r.ErrorMessage ?? "");
		}

		private void CollectAssociationsTabPage(TabControlSpec tabControl)
		{
			TabPageSpec tabControlSpec = tabControl.AddTabPage("Associations");
			// The part also records manually renamed associations, which OnOKPressed passes to the
			// rename manager.
			associationsFormPart.CollectControls(tabControlSpec);
		}

		private void CollectAttributesTabPage(TabControlSpec tabControl)
		{
			TabPageSpec tabControlSpec = tabControl.AddTabPage("Attributes");
			attributesFormPart.CollectControls(tabControlSpec);
		}

		private void CollectIndexesTabPage(TabControlSpec tabControl)
		{
			TabPageSpec tabPage = tabControl.AddTabPage("Indexes", focusObject is Index);
			GridSpec<Index> gridIndexes = tabPage.AddGrid("Indexes", () => Element.Indexes, InitIndexesGrid, TAB_CONTROL_PAGES_HEIGHT).TrackSelection(focusObject as Index).Resizable().Target(Target.Studio);
		}

		/// <summary>
		/// Same pattern as AddValidationRule; the index is added only when ShowIndexEditForm
		/// returns true.
		/// </summary>
		private Index AddIndex()
		{
			Index index = null;
			UndoManager.Do(Element, "add index", delegate
			{
				Index index3 = new Index(Element);
				if (ShowIndexEditForm(index3, isNew: true))
				{
					Element.AddIndex(index3);
					index = index3;
				}
			});
			return index;
		}

		private void EditIndex(Index index)
		{
			UndoManager.Do(Element, "edit index", delegate
			{
				ShowIndexEditForm(index, isNew: false);
			});
		}

		private void InitIndexesGrid(IEtoGridConfig<Index> config)
		{
			if (Element.Capabilities.CanEditIndexes)
			{
				config.AddToolNewButton(AddIndex);
				config.AddToolEditButton(EditIndex);
				config.AddToolDeleteButton(index => UndoManager.Do(Element, "delete index", () => Element.RemoveIndex(index)));
			}
			else
			{
				config.AddToolEditButton(EditIndex, "View");
			}
			// Lists the index's attribute names joined by commas, e.g. "Name, Age".
			config.AddTextColumn("Attributes", 100, (Index i) => string.Join(", ", i.Attributes.Select(a => a.Name)));
		}

		private bool ShowIndexEditForm(Index index, bool isNew)
		{
			// The transaction description follows isNew, so the add and edit cases are labelled
			// differently.
			return FormSpecUtil.ShowEtoDialogInTransaction(new IndexForm(index, isNew), index, isNew ? "add index" : "edit index");
		}

		private void CollectDocumentationGroup(ColumnSpec docColumn)
		{
			docColumn.AddGroupBox(DOCUMENTATION_LABEL)
			         .AddMultilineTextBox(DOCUMENTATION_LABEL, 5)
			         .Get(() => Element.Documentation)
			         .Set(v => Element.Documentation = v)
			         .Editable(Element.Capabilities.CanEdit)
			         .ShowLabel(false);
		}

		private void InitEventHandlersGrid(IEtoGridConfig<EventHandler> config)
		{
			if (Element.Capabilities.CanEditEventHandlers)
			{
				config.AddToolNewButton(NewEventHandler);
				config.AddToolEditButton(EditEventHandler);
				config.AddToolDeleteButton(DeleteEventHandler);
				// The extra edit-style button is recaptioned so it opens the handler's microflow
				// instead of the handler dialog.
				config.AddToolEditButton(GoToMicroflow, "Edit").Caption("Go to microflow").Image(EtoIcons.Microflow);
			}
			else
			{
				config.AddToolEditButton(EditEventHandler, "View");
			}
			config.AddTextColumn("Moment", 12, (EventHandler e) => e.Moment.ToString());
			config.AddTextColumn("Event", 12, (EventHandler e) => e.Event.ToString());
			config.AddTextColumn("Microflow", 76, (EventHandler e) => e.MicroflowId?.ToString() ?? "");
			// A check appears only for Before-moment handlers with RaiseErrorOnFalse set; every
			// other handler shows no icon.
			config.AddIconColumn("Raises error", 88, (EventHandler e) => e.Moment != ActionMoment.Before || !e.RaiseErrorOnFalse ? null : EtoIcons.Check).FixedWidth();
		}

		private EventHandler NewEventHandler()
		{
			// New handlers start as Before/Commit with no microflow. The handler is added only
			// when the 640-wide dialog is confirmed, and null is returned otherwise.
			EventHandler handler = new EventHandler(Element, ActionMoment.Before, EventType.Commit, null);
			if (FormSpecUtil.ShowDialogInTransaction(new EventHandlerForm(handler), handler, "new event handler", "New Event Handler", "", 640))
			{
				Element.AddEventHandler(handler);
				return handler;
			}
			return null;
		}

		private void EditEventHandler(EventHandler eventHandler)
		{
			FormSpecUtil.ShowDialogInTransaction(new EventHandlerForm(eventHandler), eventHandler, "edit event handler", "Edit Event Handler", "", 640);
		}

		private void DeleteEventHandler(EventHandler eventHandler)
		{
			UndoManager.Do(Element, "delete event handler", delegate
			{
				Element.RemoveEventHandler(eventHandler);
			});
		}

		/// <summary>
		/// Separates two failure cases with distinct warnings: no microflow chosen, and a chosen
		/// microflow that no longer resolves.
		/// </summary>
		private static void GoToMicroflow(EventHandler eventHandler)
		{
			if (eventHandler.MicroflowId == null)
			{
				Dialogs.Warning("Please select a microflow first.");
				return;
			}
			IMicroflow microflow = eventHandler.Microflow;
			if (microflow == null)
			{
				Dialogs.Warning("Selected microflow does not exist anymore.");
			}
			else
			{
				microflow.Edit();
			}
		}

		private void CollectSystemMembersGroup(IGroup form)
		{
			GroupBoxSpec grp = form.AddGroupBox("System members");
			// Each checkbox reads from GeneralizationBase, so inherited settings are displayed
			// even when they cannot be changed here.
			TypedControlSpec<bool> createdDateRadio = grp.AddCheckBox("Store 'createdDate'").Get(() => Element.GeneralizationBase.HasCreatedDate).DefaultValue(false);
			TypedControlSpec<bool> changedDateRadio = grp.AddCheckBox("Store 'changedDate'").Get(() => Element.GeneralizationBase.HasChangedDate).DefaultValue(false);
			TypedControlSpec<bool> ownerRadio = grp.AddCheckBox("Store 'owner'").Get(() => Element.GeneralizationBase.HasOwner).DefaultValue(false);
			TypedControlSpec<bool> changedByRadio = grp.AddCheckBox("Store 'changedBy'").Get(() => Element.GeneralizationBase.HasChangedBy).DefaultValue(false);
			grp.SetChildrenEditable(Element.Capabilities.CanEditSystemMembers);
			// Setters are wired only when the entity is editable and has NoGeneralization. In
			// every other case the checkboxes stay display-only.
			if (Element.Capabilities.CanEditSystemMembers)
			{
				GeneralizationBase generalizationBase = Element.GeneralizationBase;
				if (generalizationBase is NoGeneralization noGene)
				{
					createdDateRadio.Set(SetCreatedDate);
					changedDateRadio.Set(SetChangedDate);
					ownerRadio.Set(delegate(bool v)
					{
						noGene.HasOwnerStorage = v;
					});
					changedByRadio.Set(delegate(bool v)
					{
						noGene.HasChangedByStorage = v;
					});
				}
			}
		}

		/// <summary>
		/// The cast relies on this setter being wired only for NoGeneralization. When unchecked,
		/// the createdDate attribute is taken out of every index before storage is switched off, so
		/// no index is left referring to it.
		/// </summary>
		private void SetCreatedDate(bool isSelected)
		{
			NoGeneralization noGeneralization = (NoGeneralization)Element.GeneralizationBase;
			if (!isSelected)
			{
				Element.RemoveAttributeFromIndexes(noGeneralization.GetCreatedDateAttr());
			}
			noGeneralization.HasCreatedDateStorage = isSelected;
		}

		/// <summary>
		/// Same sequence as SetCreatedDate, applied to the changedDate attribute.
		/// </summary>
		private void SetChangedDate(bool isSelected)
		{
			NoGeneralization noGeneralization = (NoGeneralization)Element.GeneralizationBase;
			if (!isSelected)
			{
				Element.RemoveAttributeFromIndexes(noGeneralization.GetChangedDateAttr());
			}
			noGeneralization.HasChangedDateStorage = isSelected;
		}

		private void CollectGeneralGroup(IGroup grp)
		{
			NoGeneralization generalizationBase = Element.GeneralizationBase as NoGeneralization;
			GroupBoxSpec grp2 = grp.AddGroupBox("General");
			// Typing updates only the pending name, plus the association names shown in the
			// associations part; the entity is renamed later in OnOKPressed.
			grp2.AddTextBox("Name", default(int?), true).Get(() => name).Set(delegate(string v)
			{
				name = v;
				OnNameUpdate(v);
			}).Editable(Element.Capabilities.CanEdit)
			    .MakeDefaultProperty();
			if (Element.Capabilities.CanHaveGeneralization)
			{
				// The chosen identifier is resolved against this entity before being set as its
				// generalization.
				grp2.AddIdentifierSelector<EntityIdentifier, IEntity>(Element, "Generalization", OnSelectEntity).Get(() => Element.GeneralizationBase.GeneralizationId).Set(delegate(EntityIdentifier v)
				{
					Element.SetGeneralization(v.Resolve(Element));
				}).Editable(Element.Capabilities.CanEdit);
			}
			if (Element.IsRemote)
			{
				grp2.AddTextBox("Original name", default(int?), true).Get(() => (Element.Source as RemoteEntitySource)?.DisplayName).Editable(false);
			}
			if (!Element.IsRemote)
			{
				grp2.AddIdentifierSelector<ImageIdentifier, Zenranix.Modeler.Images.MxImage>(Element, "Image", OnSelectImage).Get(() => Element.ImageId).Set(delegate(ImageIdentifier v)
				{
					Element.ImageId = v;
				})
				    .Editable(Element.Capabilities.CanEdit);
			}
			if (Element.Capabilities.CanEditPersistable)
			{
				// The persistable value is read from the entity and defaults to Yes. A setter is
				// attached only for NoGeneralization, so otherwise the choice is display-only.
				TypedControlSpec<bool> typedControlSpec = grp2.AddRadioButtonsBool("Persistable", "Yes", "No").Editable(Element.Capabilities.CanEdit);
				grp2.AddLabel("Objects of this entity can only be stored in the database if it is persistable.", 0, richText: false).IndentControlMargin();
				typedControlSpec.Get(() => Element.Persistable).DefaultValue(true);
				if (generalizationBase != null)
				{
					typedControlSpec.Set(delegate(bool v)
					{
						generalizationBase.PersistableStorage = v;
					});
				}
			}
		}

		private void OnNameUpdate(string newName)
		{
			associationsFormPart?.UpdateAssociationNames(newName);
		}

		private SelectorResult<IEntity> OnSelectEntity(IEntity generalizationEntity)
		{
			return CommonSelectors.SelectGeneralization(Element.GetModule(), generalizationEntity);
		}

		private SelectorResult<Zenranix.Modeler.Images.MxImage> OnSelectImage(Zenranix.Modeler.Images.MxImage image)
		{
			return CommonSelectors.SelectImage(Element, image);
		}

		/// <summary>
		/// Read-only entities close without changes. A changed name is applied through the
		/// association rename manager, and if that returns false, false is returned here to abort
		/// the OK. Non-persistable entities then have all their indexes and validation rules
		/// cleared.
		/// </summary>
		public override bool OnOKPressed()
		{
			if (!Element.Capabilities.CanEdit)
			{
				return true;
			}
			if (Element.Name != name && !associationRenameManager.Do(Element, () => Element.ObsoleteRename(ActionMode.Refactor, name), associationsFormPart?.ManuallyRenamedAssociations ?? Enumerable.Empty<AssociationIdentifier>()))
			{
				return false;
			}
			if (!Element.Persistable)
			{
				Element.Indexes.Clear();
				Element.ValidationRules.Clear();
			}
			return true;
		}
	}
}
