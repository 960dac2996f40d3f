/*
 * A dialog spec for choosing a current layout, a new layout and a page filter for a batch layout
 * update. CollectControls binds two layout selectors and a radio-button group to the private
 * fields through Get and Set lambdas. After the dialog closes, the caller reads the choices back
 * through the read-only properties. Each selector raises a blocking error while its layout is
 * null. OnOKPressed adds the rule that the two layouts must differ.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Properties;
using Zenranix.Common;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.Tools
{
	internal class BatchLayoutSwitcherForm : DefaultFormSpec
	{
		private readonly IProject project;

		private LayoutIdentifier sourceLayoutId;
		private LayoutIdentifier destinationLayoutId;
		private BatchLayoutSwitcherFilter filter;

		public BatchLayoutSwitcherForm(IProject project)
		{
			this.project = project;
		}

		public override string Title
		{
			get { return "Batch Update Layouts"; }
		}

		public LayoutIdentifier SourceLayoutId
		{
			get { return sourceLayoutId; }
		}

		public LayoutIdentifier DestinationLayoutId
		{
			get { return destinationLayoutId; }
		}

		public BatchLayoutSwitcherFilter Filter
		{
			get { return filter; }
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			grp.AddGroupBox("Information").AddLabel(
				"With this feature, you can update the layouts of many pages at once. This is especially useful for updating pages that still use a layout that has the property 'Use mainplaceholder for pop-ups' set to 'Yes'.")
				.WrapText(false);

			var selection = grp.AddGroupBox("Layouts");
			// Both selectors use SelectLayout, which opens the project's document selector
			// starting from the current selection.
			selection.AddIdentifierSelector<LayoutIdentifier, Layout>(project, "Current layout", SelectLayout)
				.Get(() => sourceLayoutId)
				.Set(v => sourceLayoutId = v)
				.Validate(() => Validation.BlockingError(sourceLayoutId != null, "No layout selected"));
			selection.AddIdentifierSelector<LayoutIdentifier, Layout>(project, "New layout", SelectLayout)
				.Get(() => destinationLayoutId)
				.Set(v => destinationLayoutId = v)
				.Validate(() => Validation.BlockingError(destinationLayoutId != null, "No layout selected"));

			// The filter has no validation. If the user never changes it, the field keeps its
			// default value.
			grp.AddGroupBox("Pages To Update")
				.AddRadioButtonsEnum<BatchLayoutSwitcherFilter>("Update")
				.Get(() => filter)
				.Set(v => filter = v)
				.ShowLabel(false);
		}

		private SelectorResult<Layout> SelectLayout(Layout selection)
		{
			return CommonSelectors.SelectDocument(project, selection);
		}

		public override bool OnOKPressed()
		{
			// When the two identifiers are equal, an info dialog explains the rule and the method
			// returns false instead of running the base OK handling.
			if (sourceLayoutId == destinationLayoutId)
			{
				Dialogs.Info("The current and the new layout have to be different.");
				return false;
			}

			return base.OnOKPressed();
		}
	}
}
