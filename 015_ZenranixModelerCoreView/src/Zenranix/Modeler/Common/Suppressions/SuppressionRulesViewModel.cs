/*
 * Holds an editable copy of the warning suppression rules. The list view model copies the rule
 * flags and keeps only suppressions whose module and document filters still point to existing
 * modules and documents. Each suppression view model matches on an optional module, an optional
 * document and an optional error code. An absent filter matches everything and is shown as (All).
 * ToSuppression, Clone and UpdateWith copy the three filter values between model and view model.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Suppressions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Common.Suppressions
{
	public class SuppressionRulesViewModel
	{
		private readonly List<SuppressionViewModel> suppressions;

		public bool SuppressAppStoreWarnings { get; set; }

		public bool ShowSuppressionInfo { get; }

		public IEnumerable<SuppressionViewModel> Suppressions => suppressions;

		public SuppressionRulesViewModel(SuppressionRules suppressionRules, IEnumerable<IModule> allModules, IEnumerable<IDocument> allDocuments)
		{
			SuppressAppStoreWarnings = suppressionRules.SuppressAppStoreWarnings;

			ShowSuppressionInfo = suppressionRules.ShowSuppressionInfo;

			// A suppression whose module or document ID matches none of the given modules or
			// documents is dropped here, so it never appears in Suppressions.
			suppressions = suppressionRules.Suppressions
				.Select(s => new SuppressionViewModel(s))
				.Where(vm => vm.IsRelevant(allModules, allDocuments))
				.ToList();
		}

		public void AddSuppression(SuppressionViewModel suppression)
		{
			suppressions.Add(suppression);
		}

		public void RemoveSuppression(SuppressionViewModel suppression)
		{
			// Removes every entry equal to the argument, duplicates included, using IsEqual rather
			// than reference equality.
			suppressions.RemoveAll(s => s.IsEqual(suppression));
		}
	}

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

		/// <summary>
		/// Compares through IsEqual, so the module, document and case-insensitive error code decide
		/// equality.
		/// </summary>
		public static IEqualityComparer<SuppressionViewModel> EqualityComparer { get; } =
			new GenericEqualityComparer<SuppressionViewModel>((c1, c2) => c1.IsEqual(c2));

		public string GetModuleFilterDescription(IEnumerable<IModule> existingModules)
		{
			if (!ModuleID.HasValue)
				return MATCH_ALL_DESCRIPTION;

			var matchingModule = existingModules.FirstOrDefault(m => m.ID == ModuleID.Value);

			// Falls back to the raw GUID text when no existing module has that ID.
			return matchingModule?.Name ?? ModuleID.Value.ToString();
		}

		public string GetDocumentFilterDescription(IEnumerable<IDocument> existingDocuments)
		{
			if (!DocumentID.HasValue)
				return MATCH_ALL_DESCRIPTION;

			var document = existingDocuments.FirstOrDefault(m => m.ID == DocumentID.Value);

			return document == null
				? "(deleted document)"
				: document.TypeAndName(false);
		}

		public string GetErrorCodeDescription()
		{
			return HasErrorCodeFilter ? ErrorCodeFilter : MATCH_ALL_DESCRIPTION;
		}

		public bool IsEqual(SuppressionViewModel viewModel)
		{
			// Error codes compare case-insensitively, so ABC equals abc; a null ErrorCodeFilter
			// equals only another null.
			return viewModel != null &&
				ModuleID == viewModel.ModuleID &&
				DocumentID == viewModel.DocumentID &&
				string.Equals(ErrorCodeFilter, viewModel.ErrorCodeFilter, StringComparison.InvariantCultureIgnoreCase);
		}

		public bool IsRelevant(IEnumerable<IModule> allModules, IEnumerable<IDocument> allDocuments)
		{
			// An unset filter counts as relevant; a set filter needs a module or document with
			// that exact ID.
			var isModuleFilterRelevant = !HasModuleFilter || allModules.Any(m => m.ID == ModuleID);
			var isDocumentFilterRelevant = !HasDocumentFilter || allDocuments.Any(m => m.ID == DocumentID);

			return isModuleFilterRelevant && isDocumentFilterRelevant;
		}

		public Suppression ToSuppression()
		{
			return new Suppression
			{
				ModuleID = ModuleID,
				DocumentID = DocumentID,
				ErrorCodeFilter = ErrorCodeFilter
			};
		}

		public SuppressionViewModel Clone()
		{
			// Starts from the parameterless constructor and then copies the three filters, so
			// later edits to the clone leave the original unchanged.
			var clone = new SuppressionViewModel();
			clone.UpdateWith(this);
			return clone;
		}

		public void UpdateWith(SuppressionViewModel otherViewModel)
		{
			ModuleID = otherViewModel.ModuleID;
			DocumentID = otherViewModel.DocumentID;
			ErrorCodeFilter = otherViewModel.ErrorCodeFilter;
		}
	}
}
