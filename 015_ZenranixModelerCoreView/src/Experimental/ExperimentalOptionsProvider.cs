/*
 * Coordinates all injected experimental options. Init checks that their features are unique and
 * initialises each option, CollectExperimentalOptionsControls lays them out in group boxes, and
 * UpdateSettings asks each option to save its value.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Experimental;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Experimental
{
    [Service]
    internal class ExperimentalOptionsProvider : IExperimentalOptionsProvider
    {
        private readonly IEnumerable<IExperimentalOption> experimentalOptions;

        public ExperimentalOptionsProvider(IEnumerable<IExperimentalOption> experimentalOptions)
        {
            this.experimentalOptions = experimentalOptions;
        }

        public bool HasOptions => experimentalOptions.Any();
        
        public void Init()
        {
            // Three options that use only two distinct ExperimentalFeature values give 2 != 3 and
            // throw before any option's Init runs.
            if (experimentalOptions.Select(option => option.ExperimentalFeature).Distinct().Count() != experimentalOptions.Count())
            {
                throw new System.InvalidOperationException("Experimental options should use unique values of ExperimentalFeature");
            }

            experimentalOptions.ForEach(option => option.Init());
        }

        public void CollectExperimentalOptionsControls(IGroup group)
        {
            if (!HasOptions)
            {
                return;
            }

            // There is one group box per Group value, in key order, with options ordered by Name
            // inside each box. Options with groups B, A and B yield box A, then box B holding two
            // options.
            IEnumerable<IGrouping<string, IExperimentalOption>> experimentalOptionsByGroup = experimentalOptions.GroupBy(option => option.Group).OrderBy(g => g.Key);
            foreach (IGrouping<string, IExperimentalOption> experimentalOptionsInGroup in experimentalOptionsByGroup)
            {
                GroupBoxSpec groupBox = group.AddGroupBox(experimentalOptionsInGroup.Key);
                experimentalOptionsInGroup.OrderBy(og => og.Name).ForEach(option => option.CollectControls(groupBox));
            }
        }

        public void UpdateSettings()
        {
            if (HasOptions)
            {
                experimentalOptions.ForEach(option => option.UpdateSettings());
            }
        }
    }
}
