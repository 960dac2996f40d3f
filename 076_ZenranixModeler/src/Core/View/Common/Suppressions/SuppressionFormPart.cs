/*
 * Builds and validates the editing controls for one suppression rule, binding combo boxes, radio
 * buttons and a text box to a shared SuppressionViewModel. CollectControls wires each control's
 * getter and setter either to the view model or to the private warningSelector field. OkPressed
 * then checks the edited state and compares it with the other suppressions. The selector starts as
 * ErrorCode for new rules; for existing rules it follows whether an error code filter is already
 * set. The module and document lists each begin with a null entry, which is shown as "(All)".
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using System.Linq;
using System.ComponentModel;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Common.Suppressions
{
    internal class SuppressionFormPart
    {
        /// <summary>
        /// Chooses whether the rule targets one error code or all warnings; only ErrorCode carries
        /// a Description attribute.
        /// </summary>
        enum WarningSelector
        {
            [Description("Error code")]
            ErrorCode = 0,
            All
        }

        private readonly SuppressionViewModel viewModel;
        private readonly IProject project;
        private readonly IDialogs dialogs;

        /// <summary>
        /// Kept outside the view model; ErrorCodeFilter is cleared from the view model only in
        /// OkPressed, when All is chosen.
        /// </summary>
        private WarningSelector warningSelector;
        private readonly IReadOnlyList<SuppressionViewModel> otherSuppressions;

        public SuppressionFormPart(SuppressionViewModel viewModel, bool isNew, IProject project, IEnumerable<SuppressionViewModel> otherSuppressions, IDialogs dialogs)
        {
            this.viewModel = viewModel;
            this.project = project;
            // Copied into a list once, so the duplicate check in OkPressed always sees the same
            // fixed set even if the caller passed a lazy sequence.
            this.otherSuppressions = otherSuppressions.ToList().AsReadOnly();
            this.dialogs = dialogs;

            warningSelector = GetWarningSelector(viewModel, isNew);
        }

        /// <summary>
        /// Returns false to keep the form open. The order of steps matters: the missing-code check
        /// runs first, then the filter is cleared for All, so the equality check compares the rule
        /// as it will be kept. For example, choosing All after typing "X" stores null, and that
        /// null is what IsEqual compares.
        /// </summary>
        public bool OkPressed()
        {
            if (warningSelector == WarningSelector.ErrorCode && !viewModel.HasErrorCodeFilter)
            {
                dialogs.Info((LocalizableString)"Please fill in a value for the Error Code.");
                return false;
            }

            if (warningSelector != WarningSelector.ErrorCode)
            {
                viewModel.ErrorCodeFilter = null;
            }

            if (otherSuppressions.Any(s => s.IsEqual(viewModel)))
            {
                dialogs.Info((LocalizableString)"There already exists a suppression with these options.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Both lists are built once, from the filters as they stand when this runs. A getter that
        /// finds no item matching the stored ID gets null back from FirstOrDefault, which is the
        /// "(All)" entry.
        /// </summary>
        public void CollectControls(IGroup group)
        {
            var modules = GetModules().ToList();
            var documents = GetDocuments().ToList();

            group.AddComboBox((LocalizableString)"Module", modules, m => 
                (LocalizableString)(m == null ? "(All)" : m.Name))
                .Get(() => modules.FirstOrDefault(m => m == null ? false : m.ID == viewModel.ModuleID))
                .Set(value => viewModel.ModuleID = value == null ? (Guid?)null : value.ID);

            group.AddComboBox((LocalizableString)"Document", documents, d => 
                (LocalizableString)(d != null ? DocumentDescription(d) ?? "" : "(All)"))
                .Get(() => documents.FirstOrDefault(d => d == null ? false : d.ID == viewModel.DocumentID))
                .Set(value => viewModel.DocumentID = value == null ? (Guid?)null : value.ID);

            var options = new[] { WarningSelector.ErrorCode, WarningSelector.All };
            group
                .AddRadioButtons((LocalizableString)"Suppress for", options, i => (LocalizableString)i.GetCaption())
                .Get(() => warningSelector)
                .Set(value => warningSelector = value);

            // The value box is added only if the selector is ErrorCode at the moment the controls
            // are collected.
            if (warningSelector != WarningSelector.All)
            {
                group
                    .AddTextBox((LocalizableString)"Value")
                    .Get(GetWarningSelectorText)
                    .Set(SetWarningSelectorText);
            }
        }

        /// <summary>
        /// Null comes first as the "(All)" choice. Project modules follow, sorted by name, with app
        /// store modules excluded and marketplace modules included according to the filter flags.
        /// </summary>
        private IEnumerable<IModule> GetModules()
        {
            yield return null;

            var projectModules = project.GetOrderedModules(filter: AppStoreModuleFilter.ExcludeAppStoreModules | AppStoreModuleFilter.IncludeMarketplaceModules);

            foreach (var module in projectModules.OrderBy(m => m.Name))
            {
                yield return module;
            }
        }

        /// <summary>
        /// With no module or document filter, only "(All)" is offered. With a module filter, every
        /// document of that module is listed, sorted by description. With only a document filter,
        /// that single document is listed; this is a second null if it is no longer found.
        /// </summary>
        private IEnumerable<IDocument> GetDocuments()
        {
            yield return null;
            if (!viewModel.HasModuleFilter && !viewModel.HasDocumentFilter)
            {
                yield break;
            }

            var allProjectDocuments = project.GetAllStorageObjects<IDocument>();
            if (viewModel.HasModuleFilter)
            {
                foreach (var module in allProjectDocuments.Where(d => d.GetModule()?.ID == viewModel.ModuleID).OrderBy(DocumentDescription))
                {
                    yield return module;
                }
            }
            else
            {
                yield return allProjectDocuments.FirstOrDefault(d => d.ID == viewModel.DocumentID);
            }
        }

        /// <summary>
        /// A named document is shown as "Name [type]", so a name "Orders" with type caption "X"
        /// gives "Orders [X]". Any other document shows only its type caption.
        /// </summary>
        private static string DocumentDescription(IDocument document)
        {
            var typeCaption = document.Type(false);
            if (!(document is INamedDocument namedDocument))
            {
                return typeCaption;
            }

            return namedDocument.Name + " [" + typeCaption + "]";
        }

        /// <summary>
        /// New rules default to ErrorCode; an existing rule shows All when it has no error code
        /// filter.
        /// </summary>
        private static WarningSelector GetWarningSelector(SuppressionViewModel viewModel, bool isNew)
        {
            if (isNew)
            {
                return WarningSelector.ErrorCode;
            }

            return viewModel.HasErrorCodeFilter
                ? WarningSelector.ErrorCode
                : WarningSelector.All;
        }

        /// <summary>
        /// While All is selected, the box reads empty whatever filter is stored.
        /// </summary>
        private string GetWarningSelectorText()
        {
            return warningSelector == WarningSelector.ErrorCode
                ? viewModel.ErrorCodeFilter
                : string.Empty;
        }

        /// <summary>
        /// Input is ignored unless ErrorCode is selected, so text cannot reach the view model under
        /// All.
        /// </summary>
        private void SetWarningSelectorText(string text)
        {
            if (warningSelector == WarningSelector.ErrorCode)
            {
                viewModel.ErrorCodeFilter = text;
            }
        }
    }
}
