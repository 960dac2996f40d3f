/*
 * Drives the add/edit suppression dialog by building module, document, selector and value controls
 * bound to one SuppressionViewModel, then validating that model when OK is pressed. The selector
 * starts from GetWarningSelector and lives in a private field, so the value box and OkPressed read
 * it rather than the view model. CollectControls runs after construction, and the documents it
 * offers depend on the module or document filter the view model holds at that moment. OkPressed
 * rejects a missing error code or a rule equal to another one, and clears the error code when All
 * is chosen.
 */
using Zenranix.Modeler.Common.Suppressions;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Zenranix.Modeler.Common.Suppressions
{
    /// <summary>
    /// Part of <see cref="SuppressionItemForm"/>.
    /// </summary>
    internal class SuppressionFormPart
    {
        /// <summary>
        /// Radio-button choice that either limits the rule to one error code (ErrorCode) or leaves
        /// the error code filter cleared (All).
        /// </summary>
        private enum WarningSelector
        {
            [Description("Error code")]
            ErrorCode,
            All
        }

        private readonly SuppressionViewModel viewModel;
        private readonly IProject project;
        private readonly IDialogs dialogs;

        private WarningSelector warningSelector;

        /// <summary>
        /// Copy of the other rules taken at construction, used only by the duplicate check in
        /// OkPressed.
        /// </summary>
        private readonly IReadOnlyList<SuppressionViewModel> otherSuppressions;

        public SuppressionFormPart(SuppressionViewModel viewModel, bool isNew, IProject project, IEnumerable<SuppressionViewModel> otherSuppressions, IDialogs dialogs)
        {
            this.viewModel = viewModel;
            this.project = project;
            this.otherSuppressions = otherSuppressions.ToList().AsReadOnly();
            this.dialogs = dialogs;
            this.warningSelector = GetWarningSelector(viewModel, isNew);
        }

        /// <summary>
        /// Returns false to keep the dialog open. The checks run in a fixed order: first a missing
        /// code under ErrorCode, then clearing the code for All, then duplicates, so a code typed
        /// before switching to All plays no part in the comparison.
        /// </summary>
        public bool OkPressed()
        {
            if (warningSelector == WarningSelector.ErrorCode && !viewModel.HasErrorCodeFilter)
            {
                dialogs.Info("Please fill in a value for the Error Code.");
                return false;
            }

            if (warningSelector != WarningSelector.ErrorCode)
            {
                viewModel.ErrorCodeFilter = null;
            }

            // The list form leaves the rule being edited out of otherSuppressions, so the rule
            // cannot match itself here.
            if (otherSuppressions.Any(s => s.IsEqual(viewModel)))
            {
                dialogs.Info("There already exists a suppression with these options.");
                return false;
            }

            return true;
        }

        public void CollectControls(IGroup group)
        {
            // Both lists are materialized once, so each combo box and its Get lambda search the
            // same items; the leading null entry displays as (All).
            var modules = GetModules().ToList();
            var documents = GetDocuments().ToList();

            group
                .AddComboBox("Module", modules, m => m == null ? "(All)" : m.Name)
                .Get(() => modules.FirstOrDefault(m => m != null && m.ID == viewModel.ModuleID))
                .Set(value => viewModel.ModuleID = value?.ID);

            // Choosing (All) stores a null DocumentID through value?.ID, as the module box does
            // for ModuleID.
            group
                .AddComboBox("Document", documents, d => d == null ? "(All)" : DocumentDescription(d) ?? "")
                .Get(() => documents.FirstOrDefault(d => d != null && d.ID == viewModel.DocumentID))
                .Set(value => viewModel.DocumentID = value?.ID);

            var warningSelectors = new[] { WarningSelector.ErrorCode, WarningSelector.All };

            group
                .AddRadioButtons("Suppress for", warningSelectors, i => i.GetCaption())
                .Get(() => this.warningSelector)
                .Set(value => this.warningSelector = value);

            // The value box is added only when the selector is not All at the moment the controls
            // are collected.
            if (warningSelector != WarningSelector.All)
            {
                group
                    .AddTextBox("Value", null, true)
                    .Get(GetWarningSelectorText)
                    .Set(SetWarningSelectorText);
            }
        }

        private IEnumerable<IModule> GetModules()
        {
            yield return null;

            var all = project.GetModules(ModuleCategory.All);

            foreach (var module in all.OrderBy(m => m.Name))
            {
                yield return module;
            }
        }

        private IEnumerable<IDocument> GetDocuments()
        {
            yield return null;

            // With neither a module nor a document filter set, only the (All) entry is offered.
            if (!viewModel.HasModuleFilter && !viewModel.HasDocumentFilter)
            {
                yield break;
            }

            var all = project.GetAllStorageObjects<IDocument>();

            // With a module filter, offers that module's documents sorted by display text;
            // otherwise offers only the document whose ID equals DocumentID, or null if none has
            // it.
            if (viewModel.HasModuleFilter)
            {
                foreach (var document in all
                    .Where(d => d.GetModule()?.ID == viewModel.ModuleID)
                    .OrderBy(DocumentDescription))
                {
                    yield return document;
                }
            }
            else
            {
                yield return all.FirstOrDefault(d => d.ID == viewModel.DocumentID);
            }
        }

        /// <summary>
        /// A named document shows as "Name [Type]", so a document named Home of type Page gives
        /// "Home [Page]"; any other document shows only its type.
        /// </summary>
        private static string DocumentDescription(IDocument document)
        {
            var type = Description.Type(document);
            if (document is INamedDocument namedDocument)
            {
                return $"{namedDocument.Name} [{type}]";
            }

            return type;
        }

        /// <summary>
        /// A new rule defaults to ErrorCode; an existing rule gets ErrorCode only if it already has
        /// an error code filter, otherwise All.
        /// </summary>
        private static WarningSelector GetWarningSelector(SuppressionViewModel viewModel, bool isNew)
        {
            if (isNew)
            {
                return WarningSelector.ErrorCode;
            }

            if (viewModel.HasErrorCodeFilter)
            {
                return WarningSelector.ErrorCode;
            }

            return WarningSelector.All;
        }

        /// <summary>
        /// The getter and setter touch ErrorCodeFilter only while ErrorCode is selected; otherwise
        /// the box reads as empty and input is ignored.
        /// </summary>
        private string GetWarningSelectorText()
        {
            if (warningSelector == WarningSelector.ErrorCode)
            {
                return viewModel.ErrorCodeFilter;
            }

            return string.Empty;
        }

        private void SetWarningSelectorText(string text)
        {
            if (warningSelector == WarningSelector.ErrorCode)
            {
                viewModel.ErrorCodeFilter = text;
            }
        }
    }
}
