/*
 * Builds the "New features" settings tab from every available experimental option and relays Init
 * and UpdateSettings to each of them. Where is deferred, so IsAvailable is re-evaluated each time
 * the sequence is enumerated. Options are grouped by Group, and both the groups and the options
 * within each group are sorted (groups by key, options by Name).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Core.View.ModelerPreferences.SettingsFormProviders.Interface;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Settings;

namespace Zenranix.Modeler.Core.View.Experimental
{
    [Service]
    internal class ExperimentalOptionsFormProvider : IModelerSettingsFormTabPageProvider
    {
        private readonly IEnumerable<IExperimentalOption> experimentalOptions;

        public ExperimentalOptionsFormProvider(IEnumerable<IExperimentalOption> experimentalOptions)
        {
            this.experimentalOptions = experimentalOptions.Where(eo => eo.IsAvailable);
        }

        public float Weight => 70;

        public void Init(ModelerSettings settings)
        {
            // For example, two options sharing one feature give one distinct value against a count
            // of two, so initialisation throws.
            if (experimentalOptions.Select(option => option.ExperimentalFeature).Distinct().Count() != experimentalOptions.Count())
            {
                throw new InvalidOperationException("Experimental options should use unique values of ExperimentalFeature");
            }

            experimentalOptions.ForEach(option => option.Init());
        }

        public void CollectControls(TabControlSpec tabGroup)
        {
            // With no available options, no tab page is created.
            if (!experimentalOptions.Any())
            {
                return;
            }

            // The panel scrolls vertically, which keeps long option lists usable inside a fixed
            // tab.
            var experimentalFeaturesTp = tabGroup.FindOrCreateTabPage("New features")
                .AddPanel()
                .BorderWidth(0)
                .Padding(0, 10, 0, 0)
                .Margin(0)
                .Scrollable(600,true, false);

            foreach (var optionGroup in experimentalOptions.GroupBy(option => option.Group).OrderBy(g => g.Key))
            {
                var groupBox = experimentalFeaturesTp.AddGroupBox(optionGroup.Key);
                optionGroup.OrderBy(og => og.Name).ForEach(option => option.CollectControls(groupBox));
            }
        }

        public void UpdateSettings(ModelerSettings settings)
        {
            // Each option decides for itself whether anything changed.
            experimentalOptions.ForEach(option => option.UpdateSettings());
        }
    }
}
