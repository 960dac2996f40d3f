/*
 * Exposes the injected option definitions and reads or changes the options held by the option
 * provider. Changes are made in place on provider.Options, so every component reading that
 * instance sees them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Utility.CommandLine {
    [Service]
    internal class OptionsManipulator : IOptionsManipulator {
        private readonly IList<IOptionDefinition> optionDefinitions;
        private readonly IOptionProvider provider;

        public OptionsManipulator(IEnumerable<IOptionDefinition> optionDefinitions, IOptionProvider provider) {
            this.optionDefinitions = optionDefinitions.ToList();
            this.provider = provider;
        }

        /// <summary>
        /// Returns the stored list itself, not a copy.
        /// </summary>
        public IList<IOptionDefinition> GetAvailableOptions() {
            return optionDefinitions;
        }

        /// <summary>
        /// WARNING: returns null if option with <code>option</code> name is not found or if <code>option</code> is not set.
        /// </summary>
        public string GetOptionValue(IOptionDefinition option) {
            return GetWriteableOptions().GetOptionValue(option);
        }

        public bool IsOptionSpecified(Type optionType) {
            return provider.Options.IsOptionSpecified(optionType);
        }

        void IOptionsManipulator.DisableOption<TOption>(TOption option) {
            GetWriteableOptions().DisableOption(option);
        }

        void IOptionsManipulator.EnableOption<TOption>(TOption option, string value) {
            GetWriteableOptions().EnableOption(option, value);
        }

        /// <summary>
        /// Requires provider.Options to implement IWriteableOptions, as the Options class that
        /// OptionProvider creates does; otherwise the cast throws InvalidCastException.
        /// </summary>
        private IWriteableOptions GetWriteableOptions() {
            return (IWriteableOptions) provider.Options;
        }
    }
}
