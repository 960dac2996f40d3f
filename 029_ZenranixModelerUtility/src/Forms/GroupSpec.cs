/*
 * Group containers for the form tree. GroupBase keeps an ordered element list filtered by Target.
 * FillControls stacks its Form-targeted children from top to bottom inside a container, reuses the
 * cached controls of equivalent elements from the previous group, and disposes every other
 * control. RelayoutControls then stretches the layout to a bottom limit. RootGroup adds tree-wide
 * checks, removal of empty group boxes and tab pages, and collection of focusable specs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Utility.UIFramework.Controls;

namespace Zenranix.Modeler.Utility.Forms
{
	public class GroupBase : IGroup, IHasChildren
	{
		private readonly IList<FormElement> _elements;

		internal GroupBase()
		{
			_elements = new List<FormElement>();
		}

		public IEnumerable<FormElement> GetElements(Target target)
		{
			// The filter is a bitwise overlap and is evaluated lazily on each enumeration.
			return _elements.Where(e => (e.Target & target) != Target.None);
		}

		public IList<FormElement> Elements
		{
			get { return _elements; }
		}

		internal bool IsResizable
		{
			get { return GetElements(Target.Form).Any(e => e.IsResizable); }
		}

		public IEnumerable<IHasChildren> Children
		{
			get { return Elements; }
		}

		internal int FillControls(IPropertiesControl propertiesControl, GroupBase oldGroup, Control containerControl, int width, int x, int startY)
		{
			var usedControls = new List<Control>();
			var childY = startY;
			var tabIndex = 0;
			var displayedElements = GetElements(Target.Form);
			// A mutable list of old candidates: each match is removed below, so one old control is
			// never handed to two new elements.
			var childrenToKeep = oldGroup.Apply(e => e.GetChildren(Target.Form).ToList(), new List<FormElement>());
			foreach(var child in this.GetChildren(Target.Form))
			{
				var oldElement = childrenToKeep.FirstOrDefault(e => e.IsEquivalentTo(child));
				if(oldElement != null)
					childrenToKeep.Remove(oldElement);
				Control childControl;
				if(oldElement == null)
				{
					childControl = child.CreateControl(propertiesControl);
					if (child.InitControlAction != null)
						child.InitControlAction(childControl);
					// A new control is added at Y = -1000 and is moved to childY further down once
					// its height is known.
					childControl.Location = new System.Drawing.Point(childControl.Location.X, -1000);
					containerControl.Controls.Add(childControl);
				}
				else
					childControl = oldElement.CachedControl;
				usedControls.Add(childControl);
				child.CachedControl = childControl;
				// Each property is written only when it differs, so unchanged values are not
				// assigned again.
				if(childControl.Width != width)
					childControl.Width = width;
				var requiredHeight = child.UpdateControl(propertiesControl, childControl, oldElement);
				if(childControl.Height != requiredHeight)
					childControl.Height = requiredHeight;
				if(childControl.Left != x)
					childControl.Left = x;
				if(childControl.Top != childY)
					childControl.Top = childY;
				if (childControl.Anchor != (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right))
					childControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				if (childControl.TabIndex != tabIndex)
					childControl.TabIndex = tabIndex;
				tabIndex++;
				// Example with startY 10 and heights 20 and 30: childY goes 10 → 36 → 72, and the
				// return is 72 - 10 - 6 = 56, which equals 20 + 6 + 30.
				childY += childControl.Height + FormElement.CONTROL_PADDING;
			}
			DeleteUnusedControls(containerControl, usedControls);
			// The trailing padding after the last control is dropped. With no displayed elements
			// the result is 0.
			return childY - startY - (displayedElements.Any() ? FormElement.CONTROL_PADDING : 0);
		}

		/// <summary>
		/// Removes every control in the container that this pass did not use, whoever created it.
		/// </summary>
		private static void DeleteUnusedControls(Control containerControl, List<Control> usedControls)
		{
			var unusedControls = containerControl.Controls
				.Cast<Control>()
				.Where(c => !usedControls.Contains(c))
				.ToList();
			// The list is materialised first, so removal does not change the collection while it
			// is being enumerated.
			unusedControls.ForEach(c =>
			{
				c.Dispose();
				containerControl.Controls.Remove(c);
			});
		}

		internal void RelayoutControls(int maxBottom)
		{
			var heightFilled = false;
			var diff = 0;
			var displayedElements = GetElements(Target.Form).ToList();
			if(displayedElements.Any())
				diff = maxBottom - displayedElements[displayedElements.Count - 1].CachedControl.Bottom;
			// A lone element that can grow vertically but is not resizable receives the whole
			// positive gap as extra height.
			if(displayedElements.Count == 1 && displayedElements[0].CanGrowVertically && !displayedElements[0].IsResizable && diff > 0)
				displayedElements[0].CachedControl.Height += diff;
			Control control;
			// The first resizable element absorbs diff and is anchored on all sides. Elements
			// after it move down by diff and anchor to the bottom. Elements before it keep their
			// top anchoring.
			foreach(var element in displayedElements)
			{
				control = element.CachedControl;
				if(heightFilled)
				{
					control.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
					if(diff > 0)
						control.Top += diff;
				}
				else if(element.IsResizable)
				{
					control.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
					if(diff > 0)
						control.Height += diff;
					heightFilled = true;
				}
				element.ApplyResizable();
			}
		}
	}

	public class RootGroup : GroupBase
	{
		internal void Validate(Target target)
		{
			var errors = new List<string>();
			CheckGetterPresence(target, errors);
			if(errors.Count > 0)
				throw new InvalidOperationException(EnumerableUtil.Separated(errors, Environment.NewLine));
		}

		public void RemoveEmptyElements()
		{
			RemoveEmptyElements(this);
		}

		/// <summary>
		/// Post-order: children are purged first, so a group box emptied by its own purge is then
		/// removed by its parent.
		/// </summary>
		private static void RemoveEmptyElements(IHasChildren element)
		{
			foreach(var child in element.Children)
				RemoveEmptyElements(child);
			PurgeGroupBase(element);
			PurgeTabControl(element);
		}

		private static void PurgeTabControl(IHasChildren element)
		{
			var tabControl = element as TabControlSpec;
			if(tabControl == null)
				return;
			// A copy of the pages allows removal while looping. Each page is purged first and
			// dropped if it ends up empty.
			foreach(var page in tabControl.Pages.ToList())
			{
				PurgeGroupBase(page);
				if(!page.Elements.Any())
					tabControl.Pages.Remove(page);
			}
		}

		private static void PurgeGroupBase(IHasChildren element)
		{
			var group = element as IGroup;
			if(group == null)
				return;
			foreach(var child in HasChildrenUtil.ElementChildren(element).ToList())
			{
				if(IsEmpty(child))
					group.Elements.Remove(child);
			}
		}

		/// <summary>
		/// Only group boxes without elements and tab controls without pages count as empty. Every
		/// other element is kept.
		/// </summary>
		private static bool IsEmpty(FormElement element)
		{
			var groupBox = element as GroupBoxSpec;
			if(groupBox != null && !groupBox.Elements.Any())
				return true;
			var tabControl = element as TabControlSpec;
			if(tabControl != null && !tabControl.Pages.Any())
				return true;
			return false;
		}

		private void CheckGetterPresence(Target target, List<string> errors)
		{
			// Every visited element appends its problems to the shared errors list.
			HasChildrenUtil.ForEach<FormElement>(this, target, element => element.Check(errors));
		}

		internal List<IHasFocusControl> GetAllControlSpecs(Target target)
		{
			var controlSpecs = new List<IHasFocusControl>();
			HasChildrenUtil.ForEach<IHasFocusControl>(this, target, controlSpecs.Add);
			return controlSpecs;
		}
	}
}
