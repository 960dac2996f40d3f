/*
 * Combines all injected action providers into one view of action categories and action types. It
 * re-raises each provider's ActionTypesChanged event as its own, so listeners need only subscribe
 * here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.Microflows.Actions
{
    [Service]
    internal class MicroflowActionManager : IMicroflowActionManager
    {
        private readonly IList<IMicroflowActionProviderBase> microflowActionProviders;

        public MicroflowActionManager([NotNull] IEnumerable<IMicroflowActionProviderBase> microflowActionProviders)
        {
            if (microflowActionProviders == null)
            {
                throw new ArgumentNullException(nameof(microflowActionProviders));
            }

            // Taking a list snapshot means the subscriptions and every later query use the same
            // providers.
            this.microflowActionProviders = microflowActionProviders.ToList();

            foreach (IMicroflowActionProviderBase microflowActionProvider in this.microflowActionProviders)
            {
                microflowActionProvider.ActionTypesChanged += RaiseActionTypesChanged;
            }
        }

        private void RaiseActionTypesChanged()
        {
            ActionTypesChanged?.Invoke();
        }

        public event Action ActionTypesChanged;

        public IEnumerable<IMicroflowActionCategory> GetCategories()
        {
            // Categories with the same name are merged into one: the weight is the lowest among
            // them and the subcategories are concatenated. For example, "Object" with weights 2
            // and 5 becomes one "Object" with weight 2. The result is sorted by weight, then by
            // name, and is recomputed on each enumeration.
            return this.microflowActionProviders
                .SelectMany(c => c.Categories)
                .GroupBy(c => c.Name)
                .Select(g => new MicroflowActionCategory(g.Key, g.Min(c => c.Weight),
                    g.SelectMany(m => m.SubCategories)))
                .OrderBy(c => c.Weight)
                .ThenBy(c => c.Name);
        }

        public IEnumerable<IMicroflowActionType> GetTypes(string categoryName)
        {
            return this.microflowActionProviders
                .SelectMany(c => c.Types)
                .ToSet()
                .Where(at => at.Category == categoryName)
                .OrderBy(at => at.Name);
        }

        public IEnumerable<IMicroflowActionType> GetTypes()
        {
            return this.microflowActionProviders
                .SelectMany(c => c.Types)
                .ToSet()
                .OrderBy(at => at.Name);
        }
    }
}
