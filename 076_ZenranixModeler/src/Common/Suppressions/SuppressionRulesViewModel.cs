/*
 * Editable view of a set of suppression rules. It copies the two flags and wraps each stored
 * suppression in a view model. Only suppressions whose module and document filters point to items
 * that still exist are kept, so rules for deleted items drop out of the list.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Suppressions;

namespace Zenranix.Modeler.Common.Suppressions
{
    public class SuppressionRulesViewModel
    {
        [NotNull]
        private readonly List<SuppressionViewModel> suppressions;

        public SuppressionRulesViewModel([NotNull] SuppressionRules suppressionRules,
            IEnumerable<IModule> allModules, IEnumerable<IDocument> allDocuments)
        {
            SuppressAppStoreWarnings = suppressionRules.SuppressAppStoreWarnings;
            ShowSuppressionInfo = suppressionRules.ShowSuppressionInfo;
            suppressions = suppressionRules.Suppressions
                .Select(s => new SuppressionViewModel(s))
                .Where(vm => vm.IsRelevant(allModules, allDocuments))
                .ToList();
        }

        public bool SuppressAppStoreWarnings { get; set; }

        public bool ShowSuppressionInfo { get; }

        [NotNull]
        public IEnumerable<SuppressionViewModel> Suppressions => suppressions;

        /// <summary>
        /// Adds without checking for duplicates, so a rule equal to an existing one appears twice.
        /// </summary>
        public void AddSuppression(SuppressionViewModel suppression)
        {
            suppressions.Add(suppression);
        }

        public void RemoveSuppression(SuppressionViewModel suppression)
        {
            // Removes every entry that matches by IsEqual, not only the same instance, so earlier
            // duplicates are removed along with it.
            suppressions.RemoveAll(s => s.IsEqual(suppression));
        }
    }
}
