/*
 * Shows and edits a project's suppression rules in a dialog. The factory builds a
 * SuppressionRulesViewModel from the project's stored SuppressionRules, keeping only rules whose
 * module and document still exist. It opens a SuppressionsListForm on that model and returns the
 * model only when OK was pressed. The form's grid, add, edit, delete, import and export actions
 * all change that one shared view model in place. SuppressionViewModel holds one rule, in which a
 * null module or document ID and an empty error code each match everything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Core.Background;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Suppressions;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.ProjectUserSettings;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Core.View.Common.Suppressions
{
	[Service]
	internal class SuppressionListFormFactory : ISuppressionListFormFactory
	{
		private readonly IProjectManager projectManager;
		private readonly IDialogs dialogs;
		private readonly IProjectUserSettingsManager projectUserSettingsManager;
		private readonly IAnalyticsEventManager analyticsEventManager;
		private readonly ISuppressionRulesExporter suppressionRulesExporter;
		private readonly IDialogManager dialogManager;

		public SuppressionListFormFactory(IProjectManager projectManager, IDialogs dialogs,
			IProjectUserSettingsManager projectUserSettingsManager, IAnalyticsEventManager analyticsEventManager,
			ISuppressionRulesExporter suppressionRulesExporter, IDialogManager dialogManager)
		{
			this.projectManager = projectManager;
			this.dialogs = dialogs;
			this.projectUserSettingsManager = projectUserSettingsManager;
			this.analyticsEventManager = analyticsEventManager;
			this.suppressionRulesExporter = suppressionRulesExporter;
			this.dialogManager = dialogManager;
		}

		/// <summary>
		/// Returns null when the dialog was left without OK, so the caller can tell a cancel from
		/// an edit. Throws when no project is open.
		/// </summary>
		public SuppressionRulesViewModel Show()
		{
			var project = projectManager.Project;
			if (project == null)
			{
				throw new InvalidOperationException("Project cannot be null");
			}
			// Both filter flags are combined so that user, system, marketplace and other modules
			// all count when rules are checked for relevance.
			var projectModules = project.GetOrderedModules(ModuleTypeFilter.UserModule | ModuleTypeFilter.SystemModule, AppStoreModuleFilter.AppStoreModule | AppStoreModuleFilter.NotAnAppStoreModule);
			var allDocuments = project.GetAllStorageObjects<IDocument>();
			// The user-settings rules are read once here, and the form works on the resulting copy
			// rather than on the stored SuppressionRules.
			var viewModel = new SuppressionRulesViewModel(projectUserSettingsManager.GetPart<SuppressionRules>(project), projectModules, allDocuments);
			var form = new SuppressionsListForm(viewModel, projectManager.Project, dialogs, analyticsEventManager, suppressionRulesExporter);
			dialogManager.ShowEtoDialog(form);
			// IsOk is set only by OnOKPressed, so closing the dialog any other way gives null.
			return form.IsOk ? viewModel : null;
		}
	}

	/// <summary>
	/// Holds the editable state of the dialog, and the caller reads it back once the dialog closes
	/// with OK.
	/// </summary>
	public class SuppressionRulesViewModel
	{
		private readonly List<SuppressionViewModel> suppressions;

		public SuppressionRulesViewModel(SuppressionRules suppressionRules,
			IEnumerable<IModule> allModules, IEnumerable<IDocument> allDocuments)
		{
			SuppressAppStoreWarnings = suppressionRules.SuppressAppStoreWarnings;
			ShowSuppressionInfo = suppressionRules.ShowSuppressionInfo;
			// Rules that name a module or document that is no longer in the project are dropped
			// here, so they are neither shown nor returned.
			suppressions = suppressionRules.Suppressions.Select(s => new SuppressionViewModel(s)).Where(vm => vm.IsRelevant(allModules, allDocuments)).ToList();
		}

		public bool SuppressAppStoreWarnings { get; set; }

		/// <summary>
		/// Read-only here; it is only carried through so that export writes the value it was loaded
		/// with.
		/// </summary>
		public bool ShowSuppressionInfo { get; }

		public IEnumerable<SuppressionViewModel> Suppressions => suppressions;

		public void AddSuppression(SuppressionViewModel suppression)
		{
			suppressions.Add(suppression);
		}

		public void RemoveSuppression(SuppressionViewModel suppression)
		{
			// Matches by value through IsEqual rather than by reference, so every rule with the
			// same module, document and error code (ignoring case) is removed.
			suppressions.RemoveAll(s => s.IsEqual(suppression));
		}
	}

	internal class SuppressionsListForm : DefaultFormSpec
	{
		private const int GRID_HEIGHT = 400;
		private const string SUPPRESSIONS_EXTENSION = "suppressions.json";

		private readonly IProject project;
		private readonly IDialogs dialogs;
		private readonly IAnalyticsEventManager analyticsEventManager;
		private readonly ISuppressionRulesExporter suppressionRulesExporter;
		/// <summary>
		/// Computed once in the constructor and used for the grid descriptions and the relevance
		/// check on import.
		/// </summary>
		private readonly IEnumerable<IModule> existingModules;
		private readonly IEnumerable<IDocument> existingDocuments;

		public SuppressionsListForm(SuppressionRulesViewModel viewModel, IProject project, IDialogs dialogs,
			IAnalyticsEventManager analyticsEventManager, ISuppressionRulesExporter suppressionRulesExporter)
		{
			ViewModel = viewModel;
			this.project = project;
			this.dialogs = dialogs;
			this.analyticsEventManager = analyticsEventManager;
			this.suppressionRulesExporter = suppressionRulesExporter;
			existingModules = project.GetOrderedModules(ModuleTypeFilter.UserModule | ModuleTypeFilter.SystemModule, AppStoreModuleFilter.AppStoreModule | AppStoreModuleFilter.NotAnAppStoreModule);
			existingDocuments = project.GetAllStorageObjects<IDocument>();
		}

		public SuppressionRulesViewModel ViewModel { get; }

		private void InitGrid(IEtoGridConfig<SuppressionViewModel> config)
		{
			config.ShowToolbar = false;
			config.AddTextColumn("Error Code", 15, vm => vm.GetErrorCodeDescription());
			config.AddTextColumn("Module", 20, vm => vm.GetModuleFilterDescription(existingModules));
			config.AddTextColumn("Document", 40, vm => vm.GetDocumentFilterDescription(existingDocuments));

			config.ShowToolbar = true;
			config.AddToolNewButton(AddSuppression);
			config.AddToolEditButton(EditSuppression);
			config.AddToolDeleteButton(RemoveSuppression);

			config.AddToolSeparator();
			config.AddToolCustomManyButton("Import", e =>
			{
				OnClickImport();
			}, EtoIcons.Import);
			config.AddToolCustomManyButton("Export", e =>
			{
				OnClickExport();
			}, EtoIcons.Export).Enabled((e) => Result.Conditional(ViewModel.Suppressions.Any(), "no warnings to export"));
		}

		private SuppressionViewModel AddSuppression()
		{
			// The current list is passed to the item form so it can compare the new rule against
			// it. The rule is added only if the dialog is confirmed.
			var form = SuppressionItemForm.ForNew(ViewModel.Suppressions, project, dialogs);
			if (form.ObsoleteShowEtoDialog())
			{
				var viewModel = form.ViewModel;
				ViewModel.AddSuppression(form.ViewModel);
				// The new view model is returned on confirm and null on cancel.
				return viewModel;
			}
			return null;
		}

		private void EditSuppression(SuppressionViewModel suppression)
		{
			// Equals is not overridden in SuppressionViewModel, so this excludes only the instance
			// being edited by reference, and another rule with identical values stays in the list.
			var viewModels = ViewModel.Suppressions.Where(s => !suppression.Equals(s));
			var form = SuppressionItemForm.ForExisting(suppression, viewModels, project, dialogs);
			if (form.ObsoleteShowEtoDialog())
			{
				// The instance already in the list is changed in place, so the grid and the view
				// model keep the same object.
				suppression.UpdateWith(form.ViewModel);
			}
		}

		private void RemoveSuppression(SuppressionViewModel suppression)
		{
			ViewModel.RemoveSuppression(suppression);
		}

		public bool IsOk { get; private set; }

		public override bool OnOKPressed()
		{
			// The factory reads this flag after the dialog closes to decide whether to return the
			// view model.
			IsOk = true;
			return IsOk;
		}

		public override LocalizableString Title => "Manage Suppression Rules";

		public override void CollectControls(IGroup group, IUIFrameworkForm _uiForm)
		{
			var filterGroup = group.AddGroupBox("Marketplace modules");
			filterGroup.AddCheckBox("Suppress warnings from Marketplace modules")
					   .Get(() => ViewModel.SuppressAppStoreWarnings)
					   .Set(value =>
					   {
						   ViewModel.SuppressAppStoreWarnings = value;
					   });
			group.AddGroupBox("Suppress the following warnings:")
				 .AddGrid<SuppressionViewModel>("Suppression Rules", () => ViewModel.Suppressions, InitGrid, height: GRID_HEIGHT)
				 .Resizable()
				 .Target(Target.CallTo);
		}

		public override string HelpPageName => "suppression-rules";

		private void OnClickImport()
		{
			// Builds, for example, "Suppression Rules files
			// (*.suppressions.json)|*.suppressions.json", with the description and pattern
			// separated by '|'.
			string filter = "Suppression Rules files (*." + SUPPRESSIONS_EXTENSION + ")|*." + SUPPRESSIONS_EXTENSION;
			var result = dialogs.OpenFile("Import Suppression Rules", filter);
			// A null path means the file dialog was cancelled.
			if (result == null)
			{
				return;
			}

			var importResult = suppressionRulesExporter.Import(result);
			if (importResult.Failed)
			{
				// On failure the user is told, the exception is passed along, and the view model
				// is left unchanged.
				dialogs.Info(Localizations.I18n("Could not import the rules from the file location '{0}'. Please try again, with a different file name or location.", result), importResult.Exception);
				return;
			}
			var suppressionRules = importResult.Value;

			// Imported rules equal to an existing one (same IDs, error code ignoring case) are
			// skipped, and so are rules whose module or document is missing from the project.
			var newSuppressions = suppressionRules.Suppressions.Select(s => new SuppressionViewModel(s)).Except(ViewModel.Suppressions, SuppressionViewModel.EqualityComparer).Where(s => s.IsRelevant(existingModules, existingDocuments)).ToList();
			var count = newSuppressions.Count;
			// The count is reported even when it is 0, and the plural form is chosen from it.
			dialogs.Info(Localizations.I18nPlural(
					"The suppression rules were imported. This added {0} new suppression.",
					"The suppression rules were imported. This added {0} new suppressions.", count, count));

			// Import can only switch marketplace suppression on and never off. The imported
			// ShowSuppressionInfo value is ignored.
			if (suppressionRules.SuppressAppStoreWarnings)
			{
				ViewModel.SuppressAppStoreWarnings = true;
			}
			foreach (var suppression in newSuppressions)
			{
				ViewModel.AddSuppression(suppression);
			}
			analyticsEventManager.SendEvent(() => new SuppressionsImportedAnalyticsEvent());
		}

		private void OnClickExport()
		{
			// Turns the project name into the suggested file name, so "My Project" becomes
			// "my-project".
			string defaultFileName = project.Name.ToLowerInvariant().Replace(' ', '-');
			string filter = "Suppression Rules files (*." + SUPPRESSIONS_EXTENSION + ")|*." + SUPPRESSIONS_EXTENSION;
			var result = dialogs.SaveFile("Export Suppression Rules", filter, defaultFileName);
			if (result == null)
			{
				return;
			}

			// Builds a fresh SuppressionRules from the current dialog state, so unsaved edits are
			// exported as well.
			var suppressionRules = new SuppressionRules
			{
				ShowSuppressionInfo = ViewModel.ShowSuppressionInfo,
				SuppressAppStoreWarnings = ViewModel.SuppressAppStoreWarnings
			};
			suppressionRules.SetSuppressions(ViewModel.Suppressions.Select(vm => vm.ToSuppression()));
			// Export reports success as a bool, and the analytics event is sent only on success.
			if (suppressionRulesExporter.Export(suppressionRules, result))
			{
				dialogs.Info("The suppression rules were exported.");
				analyticsEventManager.SendEvent(() => new SuppressionsExportedAnalyticsEvent());
			}
			else
			{
				dialogs.Error("Could not save the rules to that file location. Please try again, with a different file name or location.");
			}
		}
	}

	/// <summary>
	/// A null ModuleID or DocumentID, or an empty ErrorCodeFilter, means the rule applies to every
	/// module, document or error code.
	/// </summary>
	public class SuppressionViewModel
	{
		private const string MATCH_ALL_DESCRIPTION = "(All)";

		public SuppressionViewModel()
		{
		}

		public SuppressionViewModel([NotNull] Suppression originalSuppression)
		{
			ModuleID = originalSuppression.ModuleID;
			DocumentID = originalSuppression.DocumentID;
			ErrorCodeFilter = originalSuppression.ErrorCodeFilter;
		}

		public Guid? ModuleID { get; set; }
		public bool HasModuleFilter => ModuleID.HasValue;
		public Guid? DocumentID { get; set; }
		public bool HasDocumentFilter => DocumentID.HasValue;
		public string ErrorCodeFilter { get; set; }
		public bool HasErrorCodeFilter => !string.IsNullOrEmpty(ErrorCodeFilter);

		public string GetModuleFilterDescription(IEnumerable<IModule> existingModules)
		{
			if (!ModuleID.HasValue)
			{
				return MATCH_ALL_DESCRIPTION;
			}

			// Falls back to the raw Guid text when the module is no longer in the list.
			return existingModules.FirstOrDefault(m => m.ID == ModuleID.Value)?.Name ?? ModuleID.Value.ToString();
		}

		public string GetDocumentFilterDescription(IEnumerable<IDocument> existingDocuments)
		{
			if (!DocumentID.HasValue)
			{
				return MATCH_ALL_DESCRIPTION;
			}

			var doc = existingDocuments.FirstOrDefault(m => m.ID == DocumentID.Value);
			// A document ID that no longer matches any document is shown as "(deleted document)".
			return doc == null ? "(deleted document)" : doc.TypeAndName();
		}

		public string GetErrorCodeDescription()
		{
			if (HasErrorCodeFilter)
			{
				return ErrorCodeFilter;
			}

			return MATCH_ALL_DESCRIPTION;
		}

		public bool IsEqual(SuppressionViewModel viewModel)
		{
			if (viewModel == null)
			{
				return false;
			}
			// Two null IDs count as equal. Error codes are compared ignoring case, but null and ""
			// are not equal to each other.
			return ModuleID == viewModel.ModuleID && DocumentID == viewModel.DocumentID &&
			       string.Equals(ErrorCodeFilter, viewModel.ErrorCodeFilter, StringComparison.InvariantCultureIgnoreCase);
		}

		public bool IsRelevant(IEnumerable<IModule> allModules, IEnumerable<IDocument> allDocuments)
		{
			// The Suppression is only relevant if the module and document it applies to still exist in the project
			bool evaluateModuleID = !HasModuleFilter || allModules.Any(m => m.ID == ModuleID);
			bool evaluateDocumentID = !HasDocumentFilter || allDocuments.Any(m => m.ID == DocumentID);
			return evaluateModuleID && evaluateDocumentID;
		}

		public Suppression ToSuppression()
		{
			return new Suppression
			{
				ModuleID = ModuleID,
				DocumentID = DocumentID,
				ErrorCodeFilter = ErrorCodeFilter,
			};
		}
		/// <summary>
		/// Returns a new instance carrying the same three filter values through UpdateWith.
		/// </summary>
		public SuppressionViewModel Clone()
		{
			var dupe = new SuppressionViewModel();
			dupe.UpdateWith(this);
			return dupe;
		}

		/// <summary>
		/// Copies only the three filter values and keeps this object's identity, which is what lets
		/// EditSuppression update the list entry in place.
		/// </summary>
		public void UpdateWith(SuppressionViewModel otherViewModel)
		{
			ModuleID = otherViewModel.ModuleID;
			DocumentID = otherViewModel.DocumentID;
			ErrorCodeFilter = otherViewModel.ErrorCodeFilter;
		}

		/// <summary>
		/// Compares by value through IsEqual, and is used by the import to filter out rules that
		/// already exist.
		/// </summary>
		public static IEqualityComparer<SuppressionViewModel> EqualityComparer { get; } =
			new GenericEqualityComparer<SuppressionViewModel>(
				(c1, c2) => c1.IsEqual(c2));
	}
}
