/*
 * Builds the property dialog for one association and writes the user's choices back to it. The
 * constructor copies the name, owner and multiplicity into fields. CollectControls then lays out
 * groups whose getters and setters are bound either to those fields or directly to the element.
 * With isPropertyGrid false it shows multiplicity, navigability and delete-behavior choices; with
 * it true it shows raw Type and Owner combo boxes and a delete-behavior summary with an Edit
 * button. Documentation, delete behavior and the grid's Type and Owner reach the element as they
 * are edited. The name and the multiplicity choice are applied only by OnOKPressed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.GUI;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
	public class AssociationForm : DocumentObjectForm<AbstractAssociation>
	{
		/// <summary>
		/// Picks the layout built by CollectControls and whether OnOKPressed maps multiplicity to
		/// Type and Owner.
		/// </summary>
		private readonly bool isPropertyGrid;

		// binding data
		private MultiplicityType multiplicity;
		/// <summary>
		/// Buffered edits: owner reaches Element.Owner only when multiplicity is ManyToMany at OK,
		/// and newName only through Rename, which may reject it.
		/// </summary>
		private AssociationOwner owner;
		private string newName;
		/// <summary>
		/// Read once here, so the form keeps the container's editability as it was when the form
		/// was made; it gates every bound control, the buttons and OnOKPressed.
		/// </summary>
		private readonly bool editable;

		public AssociationForm(AbstractAssociation association, bool isPropertyGrid)
			: base(association)
		{
			this.isPropertyGrid = isPropertyGrid;

			newName = association.Name;
			// Seeding these from the association makes the radio buttons open on its current state
			// instead of a default.
			owner = association.GetOwner();
			multiplicity = association.GetMultiplicity();
			editable = association.Container.Editable;
		}

		public override string Title
		{
			get
			{
				return string.Format("Properties of Association '{0}'", Element.Identifier);
			}
		}

		public override string HelpPageName
		{
			get
			{
				return Element.GetHelpPageName();
			}
		}

		public override IEnumerable<FormButtonSpec> GetButtons(IUIFrameworkForm form)
		{
			// A read-only form offers only a Close button, so no path reaches a real OK.
			if (!editable)
				return ObjectUtil.Singleton(new CancelButton("Close", true, false));

			return base.GetButtons(form);
		}

		public override void CollectControls(IGroup form, IUIFrameworkForm uiForm)
		{
			string parentName = Element.Parent.Name;
			string childName;

			// A cross association takes its child name from ChildId; other associations use
			// ChildEntity.
			if (Element is CrossAssociation)
			{
				childName = ((CrossAssociation) Element).ChildId.Name;
			}
			else
			{
				childName = Element.ChildEntity.Name;
			}

			CollectCommonControls(form);

			// The dialog layout edits multiplicity and delete behavior in place; the property-grid
			// layout shows Type and Owner directly and delegates delete behavior to the full
			// dialog.
			if (!isPropertyGrid)
			{
				CollectMultiplicityControls(form, childName, parentName);
				CollectDeleteBehaviorControls(form, parentName, childName);
			}
			else
			{
				CollectTypeControls(form);

				var grp = GroupUtil.AddGroupBox(form, "Behavior");
				// The text box only summarises as "Set" or "Not set"; the button opens the full
				// dialog through EditAssociation.
				GroupUtil.AddTextBoxAndButton(grp, "Delete behavior", "Edit", EditAssociation).Get(GetDeleteBehaviorText);
			}
		}

		private void EditAssociation()
		{
			// Two independent type checks: an element that is neither a CrossAssociation nor an
			// Association opens nothing.
			if (Element is CrossAssociation)
			{
				CrossAssociationView.Edit((CrossAssociation) Element);
			}
			if (Element is Association)
			{
				AssociationView.Edit((Association) Element);
			}
		}

		private string GetDeleteBehaviorText()
		{
			var behavior = Element.DeleteBehavior;
			// Only DeleteNone on both sides counts as "Not set"; any other combination, such as
			// child Delete with parent DeleteNone, reads "Set".
			if (behavior.ChildDeleteBehavior == DeletingBehavior.DeleteNone && behavior.ParentDeleteBehavior == DeletingBehavior.DeleteNone)
			{
				return "Not set";
			}
			return "Set";
		}

		private void CollectTypeControls(IGroup form)
		{
			var grp = GroupUtil.AddGroupBox(form, "Type");
			// In the property-grid layout these setters write the element immediately, so Type and
			// Owner never wait for OK.
			GroupUtil.AddComboBoxEnum<AssociationType>(grp, "Type")
				.Get(delegate { return Element.Type; })
				.Set(delegate(AssociationType v) { Element.Type = v; })
				.DefaultValue(AssociationType.Reference)
				.Editable(editable);
			GroupUtil.AddComboBoxEnum<AssociationOwner>(grp, "Owner")
				.Get(delegate { return Element.Owner; })
				.Set(delegate(AssociationOwner v) { Element.Owner = v; })
				.DefaultValue(AssociationOwner.Default)
				.Editable(editable);
		}

		private void CollectCommonControls(IGroup form)
		{
			var grp = GroupUtil.AddGroupBox(form, "Common");
			// The name goes to newName rather than the element, so an invalid name is only checked
			// by Rename in OnOKPressed.
			GroupUtil.AddTextBox(grp, "Name")
				.Get(delegate { return newName; })
				.Set(delegate(string v) { newName = v; })
				.Editable(editable)
				.MakeDefaultProperty();
			GroupUtil.AddMultilineTextBox(grp, "Documentation", 5)
				.Get(delegate { return Element.Documentation; })
				.Set(delegate(string v) { Element.Documentation = v; })
				.Editable(editable);
		}

		private void CollectMultiplicityControls(IGroup form, string child, string parent)
		{
			var grp = GroupUtil.AddGroupBox(form, "Multiplicity");

			Dictionary<MultiplicityType, string> multiplicityCaptions = new Dictionary<MultiplicityType, string>();
			// Captions put the child first: for child "Order" and parent "Customer" the ManyToOne
			// entry reads "[1 - *] One 'Order' object is associated with multiple 'Customer'
			// objects".
			multiplicityCaptions.Add(MultiplicityType.OneToOne, String.Format("[1 - 1] One '{0}' object is associated with one '{1}' object", child, parent));
			multiplicityCaptions.Add(MultiplicityType.ManyToOne, String.Format("[1 - *] One '{0}' object is associated with multiple '{1}' objects", child, parent));
			multiplicityCaptions.Add(MultiplicityType.ManyToMany, String.Format("[* - *] Multiple '{0}' objects are associated with multiple '{1}' objects", child, parent));

			GroupUtil.AddRadioButtons(grp, "Type", multiplicityCaptions.Keys, delegate(MultiplicityType multiplicityType) { return multiplicityCaptions[multiplicityType]; }, showCaptions: true)
				.Get(delegate { return multiplicity; })
				.Set(SetMultiplicity)
				.ShowLabel(false)
				.Editable(editable);

			// This test runs while controls are collected, so the navigability group follows the
			// multiplicity held at that moment, not later clicks until controls are collected
			// again.
			if (multiplicity == MultiplicityType.ManyToMany)
			{
				var directionGrp = GroupUtil.AddGroupBox(form, "Navigability");

				Dictionary<AssociationOwner, string> ownerCaptions = new Dictionary<AssociationOwner, string>();
				// Only Default and Both are offered; OnOKPressed copies the chosen one to
				// Element.Owner for ManyToMany.
				ownerCaptions.Add(AssociationOwner.Default, String.Format("'{0}' objects refer to '{1}' objects", parent, child));
				ownerCaptions.Add(AssociationOwner.Both, String.Format("'{0}' and '{1}' objects refer to each other", parent, child));
				GroupUtil.AddRadioButtons(directionGrp, "Direction", ownerCaptions.Keys, delegate(AssociationOwner o) { return ownerCaptions[o]; }, showCaptions: true)
					.Get(delegate { return owner; })
					.Set(delegate(AssociationOwner v) { owner = v; })
					.ShowLabel(false)
					.Editable(editable);
			}
		}

		private void SetMultiplicity(MultiplicityType v)
		{
			// Unlike the other multiplicity effects, the change below hits the element at once and
			// is not undone by picking another multiplicity.
			multiplicity = v;

			// A many-to-many association may not cascade deletes from the child side, so Delete
			// drops to DeleteNone; DeleteIfNoReference is kept.
			if (multiplicity == MultiplicityType.ManyToMany && Element.DeleteBehavior.ChildDeleteBehavior == DeletingBehavior.Delete)
			{
				Element.DeleteBehavior.ChildDeleteBehavior = DeletingBehavior.DeleteNone;
			}
		}

		private void CollectDeleteBehaviorControls(IGroup form, string parent, string child)
		{
			// For a self-association both names match, so prefixes tell the sides apart: "Person"
			// becomes "parent Person" and "child Person".
			if (parent == child)
			{
				parent = "parent " + parent;
				child = "child " + child;
			}

			CollectChildDeleteBehavior(form, parent, child);
			CollectParentDeleteBehavior(form, parent, child);
		}

		private void CollectChildDeleteBehavior(IGroup grp, string parent, string child)
		{
			var childGrp = GroupUtil.AddGroupBox(grp, String.Format("On delete of '{0}' object", child));

			// these are the available options in UI
			var ccavc = new KeyValueList<DeletingBehavior>();
			// Options for deleting the child describe what happens to the parent objects.
			ccavc.Add(String.Format("Keep '{0}' object(s)", parent), DeletingBehavior.DeleteNone);
			ccavc.Add(String.Format("Delete '{0}' object(s) as well", parent), DeletingBehavior.Delete);
			ccavc.Add(String.Format("Delete '{0}' object only if it is not associated with '{1}' object(s)", child, parent), DeletingBehavior.DeleteIfNoReference);
			// Inverts caption-to-value pairs into value-to-caption for the radio buttons;
			// ToDictionary would throw on a repeated value, so the three values must stay
			// distinct.
			Dictionary<DeletingBehavior, string> childAllowedValueCaptions = ccavc.ToDictionary(p => p.Value, p => p.Key);

			GroupUtil.AddRadioButtons(childGrp, "Action", childAllowedValueCaptions.Keys, delegate(DeletingBehavior d) { return childAllowedValueCaptions[d]; }, showCaptions: true)
				.Get(delegate { return DeleteBehavior.ChildDeleteBehavior; })
				.Set(delegate(DeletingBehavior v) { DeleteBehavior.ChildDeleteBehavior = v; })
				.ShowLabel(false)
				.Editable(editable);

			// The error-message box exists only if DeleteIfNoReference was already chosen when
			// controls were collected.
			if (DeleteBehavior.ChildDeleteBehavior == DeletingBehavior.DeleteIfNoReference)
			{
				GroupUtil.AddLabel(childGrp, String.Format("Error message if '{0}' object cannot be deleted", child));

				GroupUtil.AddMultilineTextBox(childGrp, "Child error message", 3)
					.Get(delegate { return DeleteBehavior.ChildErrorMessage; })
					.Set(delegate(string v) { DeleteBehavior.ChildErrorMessage = v; })
					.ShowLabel(false)
					.Editable(editable);
			}
		}

		private void CollectParentDeleteBehavior(IGroup grp, string parent, string child)
		{
			var parentGrp = GroupUtil.AddGroupBox(grp, String.Format("On delete of '{0}' object", parent));

			// these are the available options in UI
			var ccavc = new KeyValueList<DeletingBehavior>();
			// Mirror of the child side: deleting the parent describes what happens to the child
			// objects.
			ccavc.Add(String.Format("Keep '{0}' object(s)", child), DeletingBehavior.DeleteNone);
			ccavc.Add(String.Format("Delete '{0}' object(s) as well", child), DeletingBehavior.Delete);
			ccavc.Add(String.Format("Delete '{0}' object only if it is not associated with '{1}' object(s)", parent, child), DeletingBehavior.DeleteIfNoReference);
			Dictionary<DeletingBehavior, string> parentAllowedValueCaptions = ccavc.ToDictionary(p => p.Value, p => p.Key);

			GroupUtil.AddRadioButtons(parentGrp, "Action", parentAllowedValueCaptions.Keys, delegate(DeletingBehavior pav) { return parentAllowedValueCaptions[pav]; }, showCaptions: true)
				.Get(delegate { return Element.DeleteBehavior.ParentDeleteBehavior; })
				.Set(delegate(DeletingBehavior v) { Element.DeleteBehavior.ParentDeleteBehavior = v; })
				.ShowLabel(false)
				.Editable(editable);


			// Same rule as the child side: the message box appears only for DeleteIfNoReference at
			// collection time.
			if (Element.DeleteBehavior.ParentDeleteBehavior == DeletingBehavior.DeleteIfNoReference)
			{
				GroupUtil.AddLabel(parentGrp, String.Format("Error message if '{0}' object cannot be deleted", parent));

				GroupUtil.AddMultilineTextBox(parentGrp, "Parent error message", 3)
					.Get(delegate { return Element.DeleteBehavior.ParentErrorMessage; })
					.Set(delegate(string v) { Element.DeleteBehavior.ParentErrorMessage = v; })
					.ShowLabel(false)
					.Editable(editable);
			}
		}

		/// <summary>
		/// Shorthand for Element.DeleteBehavior; the parent-side code reaches the same object
		/// through Element directly.
		/// </summary>
		private AssociationDeleteBehavior DeleteBehavior
		{
			get
			{
				return Element.DeleteBehavior;
			}
		}

		public override bool OnOKPressed()
		{
			if (!editable)
				return true;

			// Renaming comes first, so a name Rename rejects returns false before Type and Owner
			// are touched, though edits already written to the element stay.
			if (!Element.Rename(Zenranix.Modeler.Common.ActionMode.Rename, newName))
			{
				return false;
			}

			// In the property-grid layout Type and Owner were already set by their combo boxes,
			// and multiplicity has no control.
			if (!isPropertyGrid)
			{
				// Maps the choice: OneToOne gives Reference with Both, ManyToOne gives Reference
				// with Default, and ManyToMany gives ReferenceSet with the owner picked under
				// Navigability.
				switch (multiplicity)
				{
					case MultiplicityType.OneToOne:
						Element.Type = AssociationType.Reference;
						Element.Owner = AssociationOwner.Both;
						break;

					case MultiplicityType.ManyToOne:
						Element.Type = AssociationType.Reference;
						Element.Owner = AssociationOwner.Default;
						break;

					case MultiplicityType.ManyToMany:
						Element.Type = AssociationType.ReferenceSet;
						Element.Owner = owner; // user decides
						break;
				}
			}

			return true;
		}
	}
}
