/*
 * Builds and updates Eto controls from a tree of form element specs, keeping controls from the
 * previous spec where it can. GroupBase holds the elements. FillControls walks the elements aimed
 * at the form and reuses the cached control of a matching old element, or creates a new one. It
 * places each control in a StackLayout (inside a padding panel) or a Panel, fixes order and tab
 * index, removes controls that are no longer used, then sets padding. GroupBoxSpec is a GroupBox
 * around a StackLayout and fills it through its own GroupBase, so nested groups recurse through
 * FillControls.
 */
using Zenranix.Modeler.Controls.UIAutomation;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Eto.Drawing;
using Eto.Forms;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Zenranix.Modeler.UIFramework
{
	public class GroupBase : IGroup
	{
		internal GroupBase()
		{
			this.Elements = new List<FormElement>();
		}

		protected internal IEnumerable<FormElement> GetElements(Target target)
		{
			// An element is included when its Target shares at least one bit with the requested
			// target, so an element flagged for several targets shows up for each of them.
			return this.Elements.Where(e => (e.Target & target) != Target.None);
		}

		public IList<FormElement> Elements { get; }

		/// <summary>
		/// These three group flags are true if any form element has them, and false for an empty
		/// group.
		/// </summary>
		internal bool HasDynamicWidth => GetElements(Target.Form).Any(e => e.HasDynamicWidth);

		internal bool IsResizable => GetElements(Target.Form).Any(e => e.IsResizable);

		internal bool StretchVertically => GetElements(Target.Form).Any(e => e.StretchVertically);

		internal void FillControls(IUIFrameworkControlInner propertiesControl, GroupBase oldGroupSpec, Container container)
		{
			container.SuspendLayout();
			// Collects every control and padding panel kept in this pass; any other child of the
			// container is removed at the end.
			var usedControls = new HashSet<Control>();

			var oldControlsRemaining = oldGroupSpec.Apply(e => e.GetElements(Target.Form).ToList(), new List<FormElement>());

			int tabIndex = 0;
			int stackLayoutIndex = 0;

			foreach (var childSpec in GetElements(Target.Form))
			{
				// A match is either an equivalent element or the same instance. It is removed from
				// the remaining list, so two equivalent new elements never share one old control.
				var oldControlSpec = oldControlsRemaining.FirstOrDefault(e => e.IsEquivalentTo(childSpec) || e == childSpec);

				if (oldControlSpec != null)
				{
					// Remove handled items from oldControlsRemaining
					oldControlsRemaining.Remove(oldControlSpec);
				}

				var control = GetOrCreateControl(propertiesControl, oldControlSpec, childSpec);

				// A reused control that is already in this container only needs repositioning;
				// otherwise it must be inserted.
				if (container.Children.Contains(control))
				{
					UpdateExistingControl(control, container, stackLayoutIndex, usedControls);
				}
				else
				{
					AddNewControl(control, childSpec, container, stackLayoutIndex, usedControls);
				}

				UpdateContainerStackLayoutExpansion(control, container, childSpec.StretchVertically);

				// The old spec is passed on so that nested groups can match their own children
				// against the previous ones.
				childSpec.UpdateControl(propertiesControl, control, oldControlSpec);

				// Tab order follows element order, starting at 0.
				control.TabIndex = tabIndex;

				usedControls.Add(control);

				++tabIndex;
				++stackLayoutIndex;
			}

			ContainerControlUtil.RemoveUnusedControls(container, usedControls);

			// Update margin
			// This will fix the Alignment of the controls
			// The background color of the panel, that is created by the StackLayout is painted around the control!
			foreach (var child in GetElements(Target.Form))
			{
				UpdateControlAlignment(child, container);
			}

			container.ResumeLayout();
		}

		/// <summary>
		/// The chosen control is cached on the new spec, so the next rebuild can find it through
		/// this spec.
		/// </summary>
		private static Control GetOrCreateControl(IUIFrameworkControlInner propertiesControl, FormElement oldControlSpec, FormElement controlSpec)
		{
			var control = oldControlSpec == null
				? controlSpec.CreateControl(propertiesControl)
				: oldControlSpec.CachedControl;

			controlSpec.CachedControl = control;

			return control;
		}

		private static void UpdateExistingControl(Control control, Container container, int stackLayoutIndex, ISet<Control> usedControls)
		{
			switch (container)
			{
				case StackLayout stackLayout:
					// Find the item in the stacklayout
					var paddingPanel = control.Parent;
					var item = stackLayout.Items.FirstOrDefault(i => i.Control == paddingPanel);
					if (item != null)
					{
						var trueIndex = stackLayout.Items.IndexOf(item);
						// Earlier items are placed first, so only a shifted item needs moving. For
						// example, an item found at index 3 when index 1 is expected is removed at
						// 3 and inserted at 1.
						if (trueIndex != stackLayoutIndex)
						{
							// Orders have changed
							// Remove the item and reinsert
							stackLayout.Items.RemoveAt(trueIndex);
							stackLayout.Items.Insert(stackLayoutIndex, item);
						}
					}
					// The padding panel is marked as used; otherwise RemoveUnusedControls would
					// drop it together with the control.
					usedControls.Add(paddingPanel);
					break;
				// A Panel holds a single child, so a control that is already inside it needs no
				// change.
				case Panel panel:
					// Already used
					break;
				default:
					throw new InvalidOperationException("The container control should be either a StackLayout or a Panel.");
			}
		}

		private static void AddNewControl(Control control, FormElement controlSpec, Container container, int stackLayoutIndex, ISet<Control> usedControls)
		{
			switch (container)
			{
				case StackLayout stackLayout:
					var paddingPanel = new Panel() { ID = "StackLayout Padding Panel", Content = control };
					// A Width of -1 makes the item stretch horizontally; any other width keeps the
					// control left-aligned.
					stackLayout.Items.Insert(stackLayoutIndex, new StackLayoutItem(paddingPanel, controlSpec.StretchVertically) {
						HorizontalAlignment = control.Width == -1 ? HorizontalAlignment.Stretch : HorizontalAlignment.Left,
						VerticalAlignment = VerticalAlignment.Stretch
					});
					usedControls.Add(paddingPanel);
					break;
				case Panel panel:
					// A Panel container supports only one form element; a second one throws.
					if (panel.Content != null)
					{
						throw new InvalidOperationException("Panel cannot have more than one child control.");
					}
					else
					{
						panel.Content = control;
					}
					break;
				default:
					throw new InvalidOperationException("The container control should be either a StackLayout or a Panel.");
			}
		}

		private static void UpdateContainerStackLayoutExpansion(Control control, Control container, bool stretchVertically)
		{
			if (!(container is StackLayout stackLayout))
			{
				return;
			}

			// StackLayouts placed directly in a form are left unchanged.
			if (stackLayout.Parent is IUIFrameworkForm)
			{
				return;
			}

			// Matches the item that holds the control itself or one of its parents (the padding
			// panel), and only if its Expand differs. SingleOrDefault throws if more than one item
			// matches.
			var stackLayoutItem = stackLayout.Items.SingleOrDefault(i => (i.Control == control || control.Parents.Contains(i.Control)) && i.Expand != stretchVertically);

			if(stackLayoutItem == null)
			{
				return;
			}

			stackLayoutItem.Expand = stretchVertically;
			var index = stackLayout.Items.IndexOf(stackLayoutItem);
			stackLayout.Items[index] = stackLayoutItem;
		}

		private void UpdateControlAlignment(FormElement controlSpec, Container container)
		{
			// In a StackLayout the padding goes on the control's own padding panel; in a Panel
			// container the container itself takes the padding.
			var controlPaddingPanel = container switch
			{
				StackLayout stackLayout => (Panel)controlSpec.CachedControl.Parent,
				Panel panel => panel,
				_ => throw new InvalidOperationException("The container control should be either a StackLayout or a Panel."),
			};

			// Each control should have a padding to create some white space between elements.
			// We can't use control.Margin as this would also move the background of the control
			controlPaddingPanel.Padding = controlSpec.Margin;

			this.UpdateControlAlignment(controlSpec, controlPaddingPanel);
		}

		/// <summary>
		/// Only group boxes, tab controls and split containers are adjusted. The first one gets no
		/// top padding. The last one, or one followed by a group box or tab control, gets no bottom
		/// padding. For example, with [GroupBox A, TabControl B, Label C], A loses both top and
		/// bottom padding, and B keeps its bottom padding because a label follows it.
		/// </summary>
		protected virtual void UpdateControlAlignment(FormElement controlSpec, Panel controlPaddingPanel)
		{
			// Spacing for GroupBoxes (and TabControls) is independent of Margins set for elements.
			// Always use 0 bottom margin after a GroupBox.
			if (controlSpec is GroupBoxSpec || controlSpec is TabControlSpec || controlSpec is SplitContainerSpec)
			{
				var listOfChildren = GetElements(Target.Form).ToList();
				var currentElementIndex = listOfChildren.IndexOf(controlSpec);

				// If the first element is a groupbox there is already spacing above. Don't add more;
				if (listOfChildren.First() == controlSpec)
				{
					controlPaddingPanel.Padding = controlPaddingPanel.Padding with { Top = 0 };
				}

				// In most cases don't add additional spacing after the last element.
				if (listOfChildren.Last() == controlSpec)
				{
					controlPaddingPanel.Padding = controlPaddingPanel.Padding with { Bottom = 0 };
				}

				// Don't add double spacing when the groupboxes are underneath each other.
				else if(currentElementIndex < listOfChildren.Count - 1
						&& listOfChildren[currentElementIndex + 1] is GroupBoxSpec or TabControlSpec)
				{
					controlPaddingPanel.Padding = controlPaddingPanel.Padding with { Bottom = 0 };
				}
			}
		}

	}
	/// <summary>
	/// A form element shown as a captioned GroupBox. Its children live in a private GroupBase, and
	/// its size and stretch flags are taken from those children.
	/// </summary>
	[DebuggerDisplay("PropertyGroupBox {" + nameof(Caption) + "}")]
	public class GroupBoxSpec : FluentFormElement<GroupBoxSpec>, IGroup
	{
		public GroupBoxSpec(LocalizableString caption)
		{
			this.Caption = caption;
			this.Margin(8, 0, 8, 0);
		}

		public LocalizableString Caption { get; }

		internal override bool HasDynamicWidth => GroupBase.HasDynamicWidth;

		internal override bool IsResizable => GroupBase.IsResizable;

		internal override bool StretchVertically => GroupBase.StretchVertically;

		/// <summary>
		/// A group box reports itself as its only group.
		/// </summary>
		public override IEnumerable<IGroup> Groups => this.Singleton();

		IList<FormElement> IGroup.Elements => this.GroupBase.Elements;

		/// <summary>
		/// Equivalence uses only the caption, so a rebuilt group box with the same caption reuses
		/// the old GroupBox and reconciles the children inside it.
		/// </summary>
		internal override bool IsEquivalentTo(FormElement that)
		{
			return that is GroupBoxSpec spec && 
				spec.Caption == this.Caption;
		}
		internal override Control CreateControl(IUIFrameworkControlInner propertiesControl)
		{
			// The StackLayout content is empty here and is filled later by UpdateControl.
			return new GroupBox
			{
				ID = Caption.OriginalValue.GetAutomationId("GroupBox"),
				Text = this.Caption,
				Content = new StackLayout() { ID = "GroupBox StackLayout" },
			};
		}

		internal override void UpdateControl(IUIFrameworkControlInner propertiesControl, Control control, FormElement oldElement = null)
		{
			// The old element is null when the control was just created, so FillControls gets no
			// old group and builds all children new.
			var oldGroupBase = ((GroupBoxSpec)oldElement)?.GroupBase;
			var groupBox = (GroupBox)control;
			var stackLayout = (StackLayout)groupBox.Content;
			this.GroupBase.FillControls(propertiesControl, oldGroupBase, stackLayout);
		}

		// ReSharper disable once UnusedAutoPropertyAccessor.Local
		private GroupBase GroupBase { get; } = new GroupBase();
	}
}
