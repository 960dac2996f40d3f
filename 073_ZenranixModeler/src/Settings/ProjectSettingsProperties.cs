/*
 * Builds the app settings dialog from pluggable parts: providers are ordered by weight and each
 * creates a part, with null parts dropped. Every part names tabs, the tabs are shown by weight,
 * and each part then adds controls to each tab page. Commit goes ahead only if every part agrees.
 */
namespace Zenranix.Modeler.Settings
{
	using System.Collections.Generic;
	using System.Linq;
	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Common.Editors;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Utility.Undo;
	using Zenranix.Modeler.UIFramework;

	/// <summary>
	/// A PropertiesSpec for everything you can set in the Zenranix modeler for your runtime
	/// </summary>
	internal class ProjectSettingsProperties : DefaultModalPropertiesSpec
	{
		private readonly IList<IProjectSettingsUIPart> uiParts;
		private IUIFrameworkControl control;

		public ProjectSettingsProperties(IProjectSettings settings, IEnumerable<IProjectSettingsUIPartProvider> uiPartProviders)
		{
			this.uiParts = uiPartProviders.OrderBy(p => p.Weight).SelectNotNull(p => p.CreateUIPart(settings)).ToList();
		}

		public override string Title
		{
			get { return "App Settings"; }
		}

		/// <summary>
		/// Allow a bit more space for the controls in this properties spec
		/// </summary>
		public override int ControlMargin
		{
			get { return 150; }
		}

		public override void CollectControls(IGroup grp, IUIFrameworkControl control)
		{
			// Kept for FocusElement, so CollectControls must run before any focus request.
			this.control = control;
			var tabControl = grp.AddTabControl();

			var tabs = new TabCollection();
			foreach (var part in this.uiParts)
			{
				part.CollectTabs(tabs);
			}

			// A lower weight places a tab further left; a repeated tab name keeps its first
			// weight.
			foreach (var tab in tabs.Tabs.OrderBy(t => t.Value))
			{
				var tabPage = tabControl.AddTabPage(tab.Key, false);

				foreach (var part in this.uiParts)
				{
					// Every part sees every tab and decides by name whether to add controls.
					part.CollectControls(tab.Key, tabPage);
				}
			}
		}

		public override bool BeforeCommit()
		{
			foreach (var part in uiParts)
			{
				// Stops at the first refusal, so later parts' BeforeCommit is not called.
				if (!part.BeforeCommit())
					return false;
			}
			return true;
		}

		public override void FocusElement(FocusInfo focusInfo)
		{
			control.FocusElement(focusInfo.Element);
		}
	}
}
