/*
 * Button of a reference set selector whose grid function is Add; it owns the PageSettings of the
 * select page it opens. PageSettings is never null, because the constructor creates it and the
 * setter rejects null. GetPageSettingsConfig answers only for that object, describing a select
 * page whose context entity is the entity of the control bar's container. Check also runs the page
 * settings' own checks.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ReferenceSetSelectors.ControlBars
{
	/// <summary>
	/// The reference set selector's button that opens its select page, whose selected objects are
	/// added to the reference set.
	/// </summary>
	[ModelClass("Forms", "DataGridAddButton", SdkName = "Pages$DataGridAddButton")]
	public sealed class DataGridAddButton : GridControlBarButton, IPageSettingsContainer
	{
		private PageSettings pageSettings;

		private DataGridAddButton(IControlBar container) : base(container)
		{
			// The settings start with a null second argument and this button as their owner.
			pageSettings = new PageSettings(this, null);
		}

		public DataGridAddButton(GridControlBar container, bool init) : this(container)
		{
			// Both caption strings go to InitCaption inside UndoManager.JustDo, only when init is
			// true.
			if (init)
				UndoManager.JustDo(this, () => InitCaption("Add", "Toevoegen"));
		}

		public DataGridAddButton(GridControlBar container, string languageCode) : this(container)
		{
			// Always runs, and sets "Add" for languageCode only.
			UndoManager.JustDo(this, () => Caption.Set(languageCode, "Add"));
		}

		/// <summary>
		/// The select page the button opens.
		/// </summary>
		[ModelProperty("SelectPageSettings", RetentionType.Model, SdkName = "selectPageSettings")]
		public PageSettings PageSettings
		{
			get { return pageSettings; }
			set
			{
				// Rejecting null keeps Check and GetPageSettingsConfig from meeting a null
				// pageSettings.
				if (value == null)
					throw new ArgumentNullException("value");
				pageSettings = value;
				value.Container = this;
			}
		}

		public PageSettingsConfig GetPageSettingsConfig(PageSettings settings)
		{
			// Reference comparison: only the button's own settings object gets a config, and any
			// other throws InvalidOperationException.
			if (settings == pageSettings)
			{
				return new PageSettingsConfig("Select page")
				{
					ContextEntity = Container.Container.Entity,
					MustAcceptArgument = false
				};
			}
			throw new InvalidOperationException();
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);
			// Safe to call without a null test, since PageSettings is never null.
			PageSettings.Check(problems);
		}

		protected override string GridFunction => "Add";

		protected override bool ButtonOperatesOnSelection() => false;

		public override string GetNamePrefix() => "addButton";

		public override string GetHelpPageName() => "add-button";
	}
}
