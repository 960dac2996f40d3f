/*
 * Holds parsed option values keyed by the Type of each option definition, plus the leftover
 * positional arguments in Extra. The parser fills the dictionary it passes in and appends to Extra
 * after construction, and readers query by definition type. Equality, hashing and ToString all
 * cover both the values and Extra.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility.CommandLine
{
    internal sealed class Options : IOptions
    {
        public Options() : this(new Dictionary<Type, string>())
        {
        }

        public Options([NotNull] Dictionary<Type, string> options)
        {
            if (options == null)
                throw new ArgumentNullException(nameof(options));

            this.options = options;
            Extra = new List<string>();
        }

        #region IOptions implementation... (somebody use please)

        public IList<string> Extra { get; }

        public bool IsOptionSpecified<TOption>() where TOption : class, IOptionDefinition
        {
            return options.ContainsKey(typeof(TOption));
        }

        public bool IsOptionSpecified(Type optionType)
        {
            return options.ContainsKey(optionType);
        }

        public string GetOptionValue<TOption>()
            where TOption : class, IOptionDefinition
        {
            // Returns null when the option wasn't given; a flag that was given yields "true".
            return options.GetOrDefault(typeof(TOption), null);
        }

        #endregion

        #region System.Object overrides...

        //Jetbrains hashcode recommendation
        private bool Equals(Options other)
        {
            // Extra must match element by element, in the same order.
            return options.UnorderedEquals(other.options) && Extra.SequenceEqual(other.Extra);
        }

        ///<inheritdoc />
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj is Options && Equals((Options) obj);
        }

        ///<inheritdoc />
        public override int GetHashCode()
        {
            // Each entry folds in as hash * 397 xor its own hash. Extra is mutable, so the hash
            // changes once arguments are added.
            var hashCode = 0;
            // ReSharper disable NonReadonlyMemberInGetHashCode
            foreach (var kvp in options)
                hashCode = (hashCode*397) ^ kvp.GetHashCode();

            foreach (var extra in Extra)
                hashCode = (hashCode*397) ^ (extra != null ? extra.GetHashCode() : 0);
            // ReSharper restore NonReadonlyMemberInGetHashCode

            return hashCode;
        }

        ///<inheritdoc />
        public override string ToString()
        {
            return "Options: { " + options.CommaSeparated() + " }, Extra: [ " + Extra.CommaSeparated() + " ]";
        }

        #endregion

        #region Private fields
        
        private readonly Dictionary<Type, string> options;

        #endregion
    }
}
