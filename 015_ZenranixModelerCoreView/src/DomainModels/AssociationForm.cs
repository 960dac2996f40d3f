/*
 * Builds the properties form for an association between a parent and a child entity, in either a
 * dialog layout or a property-grid layout chosen by a constructor flag. The constructor copies the
 * name, owner and multiplicity into fields. In the dialog layout, the multiplicity and
 * navigability radios edit those copies, while the documentation and delete-behavior controls
 * write straight to the element. In the grid layout, Type and Owner combo boxes write directly,
 * and delete behavior appears only as summary text with an Edit button. OnOKPressed applies the
 * pending rename and turns the chosen multiplicity and navigability into the element's Type and
 * Owner pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Core.View.DomainModels
{
	public class AssociationForm : DocumentObjectForm<IAssociation>
	{
		private const string DOCUMENTATION_LABEL = "Documentation";
		private readonly IDocumentManager documentManager;
		/// <summary>
		/// When true, the grid layout is used: Type and Owner combos replace the multiplicity and
		/// delete-behavior radios, and OnOKPressed skips its Type/Owner mapping.
		/// </summary>
		private readonly bool isPropertyGrid;

		/// <summary>
		/// Working copies edited by the multiplicity and navigability radios; they reach the
		/// element only in OnOKPressed.
		/// </summary>
		private MultiplicityType multiplicity;
		private AssociationOwner owner;
		/// <summary>
		/// Pending name; it is applied through ObsoleteRename when OK is pressed, not as the text
		/// box changes.
		/// </summary>
		private string newName;

		public AssociationForm(IAssociation association, bool isPropertyGrid, string nameToShow = null)
			: base(association)
		{
			this.isPropertyGrid = isPropertyGrid;
			this.documentManager = ServiceLocator.Resolve<IDocumentManager>();
			// A non-null nameToShow prefills the Name box with a value other than the current
			// name; null falls back to the element's own name.
			this.newName = nameToShow ?? ((INamedObject)association).Name;
			this.owner = AssociationUtil.GetOwner(association);
			this.multiplicity = AssociationUtil.GetMultiplicity(association);
		}

		public override string Title
		{
			get
			{
				return string.Format("Properties of Association '{0}'", base.Element.Identifier);
			}
		}

		public override string HelpPageName
		{
			get
			{
				// Associations whose parent is remote get a fixed help anchor instead of the
				// element's own help page.
				if (base.Element.Parent.IsRemote)
				{
					return "external-entities#associations";
				}
				return base.Element.GetHelpPageName();
			}
		}

		public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
		{
			// A read-only association gets only a Close button, so the OK path is not offered.
			if (!base.Element.Capabilities.CanEdit)
			{
				return ObjectUtil.Singleton<CloseButton>(new CloseButton("Close", true, false, false));
			}
			return base.GetButtons(form);
		}

		public override void CollectControls(IGroup form, IUIFrameworkForm uiForm)
		{
			string parentName = ((INamedObject)base.Element.Parent).Name;
			string childName;
			CrossAssociation crossAssociation = base.Element as CrossAssociation;
			if (crossAssociation != null)
			{
				EntityIdentifier childId = crossAssociation.ChildId;
				// When the child's short name equals the parent's name, the full name is used so
				// the two sides read differently in the captions.
				childName = childId.Name == parentName ? childId.FullName : childId.Name;
			}
			else
			{
				childName = ((INamedObject)base.Element.ChildEntity).Name;
			}
			IGroup group = form;
			// For remote-to-remote associations, group is switched to a General tab page so every
			// later control lands there, and documentation moves to its own tab.
			if (base.Element.IsRemoteToRemote)
			{
				TabControlSpec tabControl = form.AddTabControl();
				group = tabControl.AddTabPage("General", true);
				CollectCommonControls(group, "General");
				CollectRemoteDocumentationTabPage(tabControl);
			}
			else
			{
				CollectCommonControls(group, "Common");
			}
			if (!isPropertyGrid)
			{
				CollectMultiplicityControls(group, childName, parentName);
				// Remote-to-remote associations get no delete-behavior controls in the dialog
				// layout.
				if (!base.Element.IsRemoteToRemote)
				{
					CollectDeleteBehaviorControls(group, parentName, childName);
				}
			}
			else
			{
				CollectTypeControls(group);
				var deleteBehaviorGroup = group.AddGroupBox("Behavior");
				// The grid shows delete behavior only as "Set"/"Not set"; the Edit button opens
				// the full association editor.
				deleteBehaviorGroup.AddTextBoxAndButton("Delete behavior", "Edit", EditAssociation).Get(GetDeleteBehaviorText);
			}
		}

		/// <summary>
		/// Passes whether the active document is the element's container, along with the module
		/// name, to the shared cross-association rule.
		/// </summary>
		bool CanEditOrDeleteCrossAssociation => CrossAssociationView.CanEditOrDelete(
			documentManager.GetActiveDocument() == Element.Container, 
			Element.GetModule().Name, 
			false);

		void EditAssociation()
		{
			var element = Element;
			// Only plain associations, or cross associations that pass the edit check, open the
			// editor; any other element is silently ignored.
			if ((element is Association || (element is CrossAssociation && CanEditOrDeleteCrossAssociation)) == false)
				return;
			AbstractAssociationView.EditAssociation(Element, null);
		}

		private string GetDeleteBehaviorText()
		{
			AssociationDeleteBehavior deleteBehavior = base.Element.DeleteBehavior;
			// "Not set" only when both sides keep references; every other combination reports
			// "Set".
			if (deleteBehavior.ChildDeleteBehavior == DeletingBehavior.DeleteMeButKeepReferences && deleteBehavior.ParentDeleteBehavior == DeletingBehavior.DeleteMeButKeepReferences)
			{
				return "Not set";
			}
			return "Set";
		}

		private void CollectTypeControls(IGroup form)
		{
			var c = form.AddGroupBox("Type");
			
			c
				.AddComboBoxEnum<AssociationType>("Type")
				.Get(() => Element.Type)
				.Set(v => Element.Type = v)
				.DefaultValue(AssociationType.Reference)
				.Editable(Element.Capabilities.CanEditOwnerAndType);
			// Unlike the dialog radios, these combos write straight to the element, so nothing is
			// left for OnOKPressed to map.
			c
				.AddComboBoxEnum<AssociationOwner>("Owner")
				.Get(() => Element.Owner)
				.Set(v => Element.Owner = v)
				.DefaultValue(AssociationOwner.Default)
				.Editable(Element.Capabilities.CanEditOwnerAndType);
		}

		void CollectRemoteDocumentationTabPage(TabControlSpec tabControl)
		{
			// The label is hidden because the tab title already names the field.
			tabControl.AddTabPage("Documentation")
				.AddMultilineTextBox(DOCUMENTATION_LABEL)
				.Get(() => Element.Documentation)
				.Set(v => Element.Documentation = v)
				.Editable(Element.Capabilities.CanEdit)
				.ShowLabel(false);
		}

		private void CollectCommonControls(IGroup form, string groupName)
		{
			var commonGrouBox = form.AddGroupBox(groupName);
			commonGrouBox
				.AddTextBox("Name")
				.Get(() => newName)
				.Set(v => newName = v)
				.Editable(Element.Capabilities.CanEdit)
				.MakeDefaultProperty();
			// The original remote name and summary are read-only; the null-conditional leaves them
			// empty when Source is not a RemoteAssociationSource.
			if (base.Element.IsRemoteToRemote)
			{
				commonGrouBox
				.AddTextBox("Original name")
				.Get(() => (Element.Source as RemoteAssociationSource)?.GetRemoteName())
				.Editable(false);
				commonGrouBox
				.AddMultilineTextBox(
					"Summary",
					4)
				.Get(() => (Element.Source as RemoteAssociationSource)?.GetDocumentation().ToSummary())
				.Editable(false);
			}
			// The editable documentation box appears here only for non-remote-to-remote
			// associations, since those otherwise get a separate Documentation tab.
			if (!base.Element.IsRemoteToRemote)
			{
				commonGrouBox
					.AddMultilineTextBox(DOCUMENTATION_LABEL, 5)
					.Get(() => base.Element.Documentation)
					.Set(v => base.Element.Documentation = v)
					.Editable(Element.Capabilities.CanEdit);
			}
		}

		private void CollectMultiplicityControls(IGroup form, string child, string parent)
		{
			var groupBoxSpec = form.AddGroupBox("Multiplicity");
			Dictionary<MultiplicityType, string> multiplicityCaptions = new Dictionary<MultiplicityType, string>();
			multiplicityCaptions.Add(MultiplicityType.OneToOne, "[1 - 1] One '" + child + "' object is associated with one '" + parent + "' object");
			multiplicityCaptions.Add(MultiplicityType.OneToMany, "[1 - *] One '" + child + "' object is associated with multiple '" + parent + "' objects");
			multiplicityCaptions.Add(MultiplicityType.ManyToMany, "[* - *] Multiple '" + child + "' objects are associated with multiple '" + parent + "' objects");
			groupBoxSpec
				.AddRadioButtons(
					"Type",
					multiplicityCaptions.Keys,
					(MultiplicityType multiplicityType) => multiplicityCaptions[multiplicityType])
				.Get(() => multiplicity)
				.Set(SetMultiplicity)
				.ShowLabel(false)
				.Editable(Element.Capabilities.CanEditOwnerAndType);
			// Evaluated from the field's value at the time the controls are collected, so the
			// navigability group exists only if many-to-many is selected then.
			if (multiplicity == MultiplicityType.ManyToMany)
			{
				var ownergroupBoxSpec = form.AddGroupBox("Navigability");
				Dictionary<AssociationOwner, string> ownerCaptions = new Dictionary<AssociationOwner, string>();
				// Only Default and Both are offered as directions.
				ownerCaptions.Add(AssociationOwner.Default, "'" + parent + "' objects refer to '" + child + "' objects");
				ownerCaptions.Add(AssociationOwner.Both, "'" + parent + "' and '" + child + "' objects refer to each other");
				ownergroupBoxSpec
					.AddRadioButtons(
						"Direction",
						ownerCaptions.Keys,
						(AssociationOwner o) => ownerCaptions[o])
					.Get(() => owner)
					.Set(v => owner = v)
					.ShowLabel(false)
					.Editable(Element.Capabilities.CanEditOwnerAndType);
			}
		}

		private void SetMultiplicity(MultiplicityType v)
		{
			multiplicity = v;
			// Many-to-many cannot keep "delete child references too", so that choice is downgraded
			// to keep-references on the element at once, not deferred to OK.
			if (multiplicity == MultiplicityType.ManyToMany && base.Element.DeleteBehavior.ChildDeleteBehavior == DeletingBehavior.DeleteMeAndReferences)
			{
				base.Element.DeleteBehavior.ChildDeleteBehavior = DeletingBehavior.DeleteMeButKeepReferences;
			}
		}

		private void CollectDeleteBehaviorControls(IGroup form, string parent, string child)
		{
			AssociationDeleteBehavior deleteBehavior = base.Element.DeleteBehavior;
			// ChildEntity may be null; the child-side group is built only when a child exists and
			// can be deleted.
			if (base.Element.ChildEntity?.Capabilities.CanBeDeleted.Successful == true)
			{
				// Pointers wrap the getter/setter pairs so one CollectDeleteBehavior serves both
				// sides; isChild is true for the child side.
				CollectDeleteBehavior(form, PointerUtil.New<DeletingBehavior>(() => deleteBehavior.ChildDeleteBehavior, delegate(DeletingBehavior v)
				{
					deleteBehavior.ChildDeleteBehavior = v;
				}), PointerUtil.New<string>(() => deleteBehavior.ChildErrorMessage, delegate(string v)
				{
					deleteBehavior.ChildErrorMessage = v;
				}), child, parent, true);
			}
			if (base.Element.Parent.Capabilities.CanBeDeleted.Successful)
			{
				CollectDeleteBehavior(form, PointerUtil.New<DeletingBehavior>(() => deleteBehavior.ParentDeleteBehavior, delegate(DeletingBehavior v)
				{
					deleteBehavior.ParentDeleteBehavior = v;
				}), PointerUtil.New<string>(() => deleteBehavior.ParentErrorMessage, delegate(string v)
				{
					deleteBehavior.ParentErrorMessage = v;
				}), parent, child, false);
			}
		}

		private void CollectDeleteBehavior(IGroup grp, Pointer<DeletingBehavior> deleteBehaviorPointer, Pointer<string> errorMessagePointer, string deletedEntityName, string otherSideEntityName, bool isChild)
		{
			var selfReference = base.Element.IsSelfReference;
			// For a self-reference both names are the same entity, so "referenced"/"referencing"
			// mark the role. For example, on Employee's child side this gives the group "On delete
			// of referenced 'Employee' object" with the option "Keep referencing 'Employee'
			// object(s)".
			var tt = selfReference ? isChild ? ("referenced '" + deletedEntityName + "'") : ("referencing '" + deletedEntityName + "'") : ("'" + deletedEntityName + "'");
			var st = selfReference ? isChild ? ("referencing '" + otherSideEntityName + "'") : ("referenced '" + otherSideEntityName + "'") : ("'" + otherSideEntityName + "'");
			var groupBoxSpec = grp.AddGroupBox("On delete of " + tt + " object");
			var keepLabel = "Keep " + st + " object(s)";
			var deleteBothLabel = "Delete " + st + " object(s) as well";
			var deleteOnlyLabel = selfReference ? "Delete '" + deletedEntityName + "' object only if it " + (isChild ? "is not referenced by" : "does not reference") + " any '" + otherSideEntityName + "' object(s)" : "Delete '" + deletedEntityName + "' object only if it is not associated with '" + otherSideEntityName + "' object(s)";
			// Keeping references is always the first option.
			KeyValueList<DeletingBehavior> source = new KeyValueList<DeletingBehavior>
			{
				{
					keepLabel,
					DeletingBehavior.DeleteMeButKeepReferences
				}
			};
			// "Delete as well" is offered only when the other side can be deleted: the child side
			// checks the parent, and the parent side checks the child.
			if (isChild ? base.Element.Parent.Capabilities.CanBeDeleted.Successful : base.Element.ChildEntity?.Capabilities?.CanBeDeleted.Successful == true)
			{
				source.Add(deleteBothLabel, DeletingBehavior.DeleteMeAndReferences);
			}
			source.Add(deleteOnlyLabel, DeletingBehavior.DeleteMeIfNoReferences);
			// Inverts the list into value-to-caption pairs for the radio caption lookup.
			var allowedValueCaptions = source.ToDictionary(p => p.Value, p => p.Key);
			groupBoxSpec.AddRadioButtons("Action", allowedValueCaptions.Keys, (DeletingBehavior pav) => allowedValueCaptions[pav])
				.Get(deleteBehaviorPointer.Get)
				.Set(deleteBehaviorPointer.Set)
				.ShowLabel(false)
				.Editable(base.Element.Capabilities.CanEditDeleteBehavior);
			// The error-message box is added only when the value at collection time is
			// DeleteMeIfNoReferences.
			if (deleteBehaviorPointer.Get() == DeletingBehavior.DeleteMeIfNoReferences)
			{
				groupBoxSpec.AddLabel("Error message if " + tt + " object cannot be deleted");
				groupBoxSpec.AddMultilineTextBox("Error message", 3)
					.Get(errorMessagePointer.Get)
					.Set(errorMessagePointer.Set)
					.ShowLabel(false)
					.Editable(base.Element.Capabilities.CanEditDeleteBehavior);
			}
		}

		public override bool OnOKPressed()
		{
			// A read-only association is accepted as-is without touching the element.
			if (!base.Element.Capabilities.CanEdit)
			{
				return true;
			}
			// A failed rename returns false before any Type or Owner change is applied.
			if (!base.Element.ObsoleteRename(ActionMode.CheckAndDo, newName, true))
			{
				return false;
			}
			// The grid layout is skipped here because its combos have already written Type and
			// Owner.
			if (!isPropertyGrid && base.Element.Capabilities.CanEditOwnerAndType)
			{
				switch (multiplicity)
				{
					case MultiplicityType.OneToOne:
						base.Element.Type = AssociationType.Reference;
						base.Element.Owner = AssociationOwner.Both;
						break;
					// One-to-many is stored as Type Reference with Owner Default, while one-to-one
					// is the same Type with Owner Both; the pair, not Type alone, encodes the
					// multiplicity.
					case MultiplicityType.OneToMany:
						base.Element.Type = AssociationType.Reference;
						base.Element.Owner = AssociationOwner.Default;
						break;
					// Many-to-many maps to ReferenceSet, with the direction taken from the
					// navigability radio.
					case MultiplicityType.ManyToMany:
						base.Element.Type = AssociationType.ReferenceSet;
						base.Element.Owner = owner;
						break;
				}
			}
			return true;
		}

	}
}
