/*
 * Holds project-wide modeler conventions: a lower-case microflow variable flag and a list of
 * default colors per action activity type. Check reports action types that appear more than once
 * and attaches a task that opens a dialog for removing the extra entries. The duplicate test and
 * the dialog both use the same title-cased type description. The two providers create the settings
 * part and its UI part, and the UI provider initializes the color provider in Init.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Common.Util;
using Zenranix.Modeler.Main.Settings;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Database;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.UndoStack;
using Zenranix.Modeler.Microflows.ActionActivities.CreateMergeChangeObject;
using Zenranix.ModelSDK.Structures;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Settings
{
	[ModelClass("Settings", "ConventionSettings", SdkName = "Settings$ModelerSettings")]
	public sealed class ModelerProjectSettings : ProjectSettingsPart, IModelerProjectSettings, ICheckable
	{
		public const bool DEFAULT_LOWER_CASE_MICROFLOW_VARIABLES = false;

		private readonly UndoAware<bool> _lowerCaseMicroflowVariables;

		private readonly UndoAwareList<ActionActivityDefaultColor> actionActivityDefaultColors;

		public void Check(IProblems problems)
		{
			// Duplicates are detected on the resolved, title-cased type description, not on the
			// raw ActionActivityType string. The resulting descriptions are joined with commas
			// into the error text.
			List<string> duplicates = actionActivityDefaultColors.Duplicates(GetActionDescription).ToList();
			if (duplicates.Any())
			{
				problems.AddError(ProblemDescriptions.CE3947__PROJECT_SETTINGS_HAVE_DUPLICATE_DEFAULT_ACTION_COLORS(string.Join(", ", duplicates))).At(this).AddTasks(r =>
				{
					// The fix-up is offered as a manual action that opens the duplicates dialog.
					r.RegisterAction("Manually remove duplicate default colors.", ShowDeleteDuplicateDefaultColorsDialog);
				});
			}
		}

		private void ShowDeleteDuplicateDefaultColorsDialog()
		{
			// The dialog works on the live list itself, with one column for the action type
			// description and one for the color caption.
			DeleteDuplicatesForm<ActionActivityDefaultColor>.ShowDeleteDuplicatesDialog(
				actionActivityDefaultColors,
				"Action type", GetActionDescription,
				"Color", a => a.BackgroundColor.GetCaption());
		}

		private static string GetActionDescription(ActionActivityDefaultColor a)
		{
			// Resolves the stored type name through TypeCache before describing it, so entries are
			// compared and shown by type description.
			return Description.Type(TypeCache.GetCachedType(a.ActionActivityType).Type).TitleCase();
		}

		#region ModelSDK plumbing

		public ModelerProjectSettings(IProjectSettings container) : base(container)
		{
			_lowerCaseMicroflowVariables = new UndoAware<bool>(this, DEFAULT_LOWER_CASE_MICROFLOW_VARIABLES);
			// The color list starts empty, so Check reports nothing on fresh settings.
			actionActivityDefaultColors = new UndoAwareList<ActionActivityDefaultColor>(this);
		}

		[ModelProperty("LowerCaseMicroflowVariables", RetentionType.ModelUnitOutputPersisted, SdkName = "lowerCaseMicroflowVariables")]
		public bool LowerCaseMicroflowVariables
		{
			get { return _lowerCaseMicroflowVariables.Value; }
			set { _lowerCaseMicroflowVariables.Value = value; }
		}

		[ModelProperty("ActionActivityDefaultColors", RetentionType.ModelUnitOutputPersisted, SdkName = "actionActivityDefaultColors", Mergeable = true)]
		public IList<ActionActivityDefaultColor> ActionActivityDefaultColors => actionActivityDefaultColors;

		#endregion
	}

	[Service]
	class ModelerProjectSettingsPartProvider : IProjectSettingsPartProvider
	{
		public IProjectSettingsPart CreatePart(IProjectSettings container)
		{
			return new ModelerProjectSettings(container);
		}
	}

	[Service]
	class ModelerProjectSettingsUIPartProvider : ProjectSettingsUIPartProviderBase
	{
		private readonly IIconManager iconManager;
		private readonly IActionActivityColorProvider actionActivityColorProvider;
		private readonly IActionActivityColorManager actionActivityColorManager;

		public override double Weight => 3;

		public ModelerProjectSettingsUIPartProvider(IIconManager iconManager, IActionActivityColorProvider actionActivityColorProvider,
			IActionActivityColorManager actionActivityColorManager)
		{
			this.iconManager = iconManager;
			this.actionActivityColorProvider = actionActivityColorProvider;
			this.actionActivityColorManager = actionActivityColorManager;
		}

		public override void Init()
		{
			// Init only forwards to the color provider's Init; CreateUIPart passes that same
			// provider into ModelerUIPart.
			actionActivityColorProvider.Init();
		}

		public override IProjectSettingsUIPart CreateUIPart(IProjectSettings projectSettings)
		{
			return new ModelerUIPart(projectSettings.ModelerProjectSettings, iconManager, actionActivityColorProvider,
				actionActivityColorManager);
		}
	}
}
