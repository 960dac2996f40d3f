/*
 * Editable form of a single suppression rule with optional module, document and error-code
 * filters. A filter that is not set matches everything. The class converts to and from Suppression
 * and builds display text for each filter. It also decides equality for comparison and removal,
 * and checks whether the rule still points to existing items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.RALMETIXConnector;
using Zenranix.Modeler.Suppressions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common.Suppressions
{
    public class SuppressionViewModel
    {
        /// <summary>
        /// Wraps IsEqual as a comparer for collections and LINQ.
        /// </summary>
        public static IEqualityComparer<SuppressionViewModel> EqualityComparer { get; } =
            new GenericEqualityComparer<SuppressionViewModel>
            (
                (c1, c2) => c1.IsEqual(c2)
            );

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


        /// <summary>
        /// Returns "(All)" when no filter is set. Otherwise it returns the module's name, or the
        /// GUID text when no module matches or the match has a null name.
        /// </summary>
        [CanBeNull]
        public string GetModuleFilterDescription(
            IEnumerable<IModule> existingModules)
        {
            if (!ModuleID.HasValue)
            {
                return MATCH_ALL_DESCRIPTION;
            }

            var moduleName = existingModules.FirstOrDefault(m => m.ID == ModuleID.Value)?.Name;
            return moduleName ?? ModuleID.Value.ToString();
        }

        [NotNull]
        public string GetDocumentFilterDescription(IEnumerable<IDocument> existingDocuments)
        {
            if (!DocumentID.HasValue)
            {
                return MATCH_ALL_DESCRIPTION;
            }

            var document = existingDocuments.FirstOrDefault(m => m.ID == DocumentID.Value);
            return document != null ? Description.TypeAndName(document) : "(deleted document)";
        }

        [NotNull]
        public string GetErrorCodeDescription()
        {
            // A null filter and an empty filter both count as no filter here.
            return HasErrorCodeFilter ? ErrorCodeFilter : MATCH_ALL_DESCRIPTION;
        }

        [Pure]
        public bool IsEqual([CanBeNull]SuppressionViewModel viewModel)
        {
            return viewModel != null && ModuleID == viewModel.ModuleID &&
                DocumentID == viewModel.DocumentID &&
                string.Equals(ErrorCodeFilter, viewModel.ErrorCodeFilter, StringComparison.InvariantCultureIgnoreCase);
        }
        
        /// <summary>
        /// A filter that is not set is always relevant. A set filter needs a matching ID in the
        /// given collection. For example, a rule whose module ID belongs to a deleted module is
        /// irrelevant, even without a document filter.
        /// </summary>
        public bool IsRelevant(IEnumerable<IModule> allModules, IEnumerable<IDocument> allDocuments)
        {
            var relevantForModule = !HasModuleFilter ||
                allModules.Any(m => m.ID == ModuleID);
            var relevantForDocument = !HasDocumentFilter ||
                allDocuments.Any(m => m.ID == DocumentID);
            return relevantForModule && relevantForDocument;
        }

        [NotNull]
        public Suppression ToSuppression()
        {
            return new Suppression
            {
                ModuleID = ModuleID,
                DocumentID = DocumentID,
                ErrorCodeFilter = ErrorCodeFilter,
            };
        }

        [NotNull]
        public SuppressionViewModel Clone()
        {
            var clone = new SuppressionViewModel();
            clone.UpdateWith(this);
            return clone;
        }

        /// <summary>
        /// Overwrites all three filters, including with null, so a filter that is not set in
        /// otherViewModel clears the one here.
        /// </summary>
        public void UpdateWith(SuppressionViewModel otherViewModel)
        {
            ModuleID = otherViewModel.ModuleID;
            DocumentID = otherViewModel.DocumentID;
            ErrorCodeFilter = otherViewModel.ErrorCodeFilter;
        }
    }
}
