/*
 * Holds parsed command-line state: a map from option definition type to its value string, plus the
 * leftover Extra arguments. Flags are stored as "true", so the presence of a key means the option
 * was given. The writeable members let options be switched on or off after parsing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Utility.CommandLine {
    internal sealed class Options : IOptions, IWriteableOptions {
        public Options() : this(new Dictionary<Type, string>()) { }

        public Options([NotNull] Dictionary<Type, string> options) {
            if (options == null) throw new ArgumentNullException("options");
            this.options = options;
            Extra = new List<string>();
        }

        private readonly Dictionary<Type, string> options;

        public IList<string> Extra { get; private set; }

        public bool IsOptionSpecified<TOption>() where TOption : class, IOptionDefinition {
            return options.ContainsKey(typeof(TOption));
        }

        public bool IsOptionSpecified(Type optionType) {
            // Rejects types that don't implement IOptionDefinition; the generic overload gets this
            // check from its constraint.
            Validate.Argument(typeof(IOptionDefinition).IsAssignableFrom(optionType), "optionType");
            return options.ContainsKey(optionType);
        }

        public string GetOptionValue<TOption>() where TOption : class, IOptionDefinition {
            return options.GetOrDefault(typeof(TOption));
        }

        public string GetOptionValue(IOptionDefinition option) {
            return options.GetOrDefault(option.GetType());
        }

        /// <summary>
        /// Keys on the runtime type of the instance, not on TOption, matching how OptionParser
        /// stores values.
        /// </summary>
        public void DisableOption<TOption>(TOption option) where TOption : class, IOptionDefinition {
            var type = option.GetType();
            if (IsOptionSpecified(type)) options.Remove(type);
        }

        public void EnableOption<TOption>(TOption option, string value = "") where TOption : class, IOptionDefinition {
            var type = option.GetType();
            // An existing value is never overwritten, and a newly enabled option gets "" unless a
            // value is given.
            if (!IsOptionSpecified(type)) options[type] = value;
        }

        private bool Equals(Options other) {
            // Option entries are compared regardless of order, while Extra is compared in order.
            return options.UnorderedEquals(other.options) && Extra.SequenceEqual(other.Extra);
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj is Options && Equals((Options) obj);
        }

        public override int GetHashCode() {
            unchecked {
                var result = 0;
                foreach (var entry in options) {
                    // Combines hashes as result*397 ^ next. With one entry hashing to h and Extra
                    // ["a"], the result is (h*397) ^ hash("a").
                    result = (result * 397) ^ entry.GetHashCode();
                }
                foreach (var extra in Extra) {
                    result = (result * 397) ^ (extra != null ? extra.GetHashCode() : 0);
                }
                return result;
            }
        }

        public override string ToString() {
            return $"Options: {{ {options.CommaSeparated()} }}, Extra: [ {Extra.CommaSeparated()} ]";
        }
    }
}
