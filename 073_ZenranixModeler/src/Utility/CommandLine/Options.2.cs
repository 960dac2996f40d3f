/*
 * Holds parsed option values keyed by the option definition's type, plus the leftover plain
 * arguments in Extra. The dictionary passed in is kept by reference and not copied, so values
 * added to it later are visible. OptionParser relies on this when it fills the dictionary after
 * constructing this object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility.CommandLine
{
    internal sealed class Options : IOptions
    {
        readonly Dictionary<Type, string> options;

        public Options() : this(new Dictionary<Type, string>())
        {
        }

        public Options([NotNull] Dictionary<Type, string> options)
        {
            if (options == null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            this.options = options;

            Extra = new List<string>();
        }

        public IList<string> Extra { get; }

        public bool IsOptionSpecified<TOption>() where TOption : class, IOptionDefinition
        {
            // True for any flag or value option that appeared, looked up by TOption's type and not
            // by its name.
            return options.ContainsKey(typeof(TOption));
        }

        public string GetOptionValue<TOption>() where TOption : class, IOptionDefinition
        {
            // Flags yield the string "true", and value options yield the text that followed them.
            return options.GetOrDefault(typeof(TOption));
        }

        bool Equals(Options other)
        {
            // Option values are compared regardless of dictionary order, but Extra must match
            // element by element in order.
            return options.UnorderedEquals(other.options) && Extra.SequenceEqual(other.Extra);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj is Options && Equals((Options) obj);
        }

        public override int GetHashCode()
        {
            var hash = 0;
            foreach (var o in options)
            {
                hash = (hash * 397) ^ o.GetHashCode();
            }

            foreach (var x in Extra)
            {
                hash = (hash * 397) ^ (x != null ? x.GetHashCode() : 0);
            }

            return hash;
        }

        public override string ToString()
        {
            return "Options: { " + options.CommaSeparated() + " }, Extra: [ " + Extra.CommaSeparated() + " ]";
        }
    }
}
