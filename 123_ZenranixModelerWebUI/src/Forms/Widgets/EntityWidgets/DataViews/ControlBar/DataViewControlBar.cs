/*
 * Holds the buttons of a data view's control bar and a single pointer to the button that acts as
 * its close button. The pointer is stored by ID and kept in step with the button list. Clearing or
 * removing buttons resets it, and inserting a cancel or close button sets it. Checks depend on
 * whether the data view shows its control bar. Usage collection stops at the bar when the data
 * view allows no footer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews.ControlBar
{
	[ModelClass("Forms", "DataViewControlBar")]
	public class DataViewControlBar : ControlBar<DataView>, IHasUsages
	{
		/// <summary>
		/// Points at one of the bar's own items, or is null; it starts as null.
		/// </summary>
		private readonly UndoAware<ControlBarItem> _closeButton;

		[ModelProperty("Buttons", RetentionType.Remove)]
		protected IList<ControlBarItem> OldButtons => buttons;

		[ModelProperty("CloseButtonPointer", RetentionType.Move, StorageType = StorageType.ID)]
		public ControlBarItem CloseButton { get { return _closeButton.Value; } set { _closeButton.Value = value; } }

		public DataViewControlBar(DataView container) : base(container)
		{
			_closeButton = new UndoAware<ControlBarItem>(this, null);
		}

		internal override void Check(IProblems problems)
		{
			// With the control bar hidden, only the close button, if any, is checked. The base
			// checks and the missing-close-button error are skipped.
			if (!Container.OldShowControlBar)
			{
				if (CloseButton != null)
					CloseButton.Check(problems);
				return;
			}

			// An empty bar passes without a close button. One or more buttons with no close button
			// set raises the error.
			if (buttons.Count > 0 && CloseButton == null)
			{
				problems.LegacyAddError("There should be exactly one button with property 'Close button' set to 'Yes'.").At(this);
			}
			base.Check(problems);
		}

		public override string GetHelpPageName()
		{
			return "Data+View+Control+Bar";
		}

		public override void ClearButtons()
		{
			base.ClearButtons();
			CloseButton = null;
		}

		public override void RemoveChild(IFormsElement child)
		{
			base.RemoveChild(child);
			// Keeps the pointer from referring to a button that is no longer on the bar.
			if (CloseButton == child) CloseButton = null;
		}

		public override bool InsertButton(int index, ControlBarItem button)
		{
			bool result = base.InsertButton(index, button);
			// A cancel or close button becomes the close button; the base puts it on the bar
			// whether it inserts (true) or appends (false).
			if (button is DataViewCancelButton || button is DataViewCloseButton)
				CloseButton = button;
			return result;
		}

		public void ReplaceChild(IWidget child, IWidget replacement)
		{
			// Always throws, so widgets on this bar cannot be replaced through this method.
			throw new InvalidOperationException();
		}

		void IHasUsages.CollectUsages(AddUsageCallback addUsage)
		{
		    CollectUsages(new UsagesInfo(addUsage));
		}

		private void CollectUsages(UsagesInfo usages)
		{
			// Setting SkipChildren keeps the bar's buttons out of the collected usages when the
			// data view allows no footer.
			if (!Container.IsFooterAllowed)
				usages.SkipChildren = true;
		}
	}
}
