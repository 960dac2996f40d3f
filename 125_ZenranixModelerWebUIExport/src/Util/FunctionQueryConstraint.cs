/*
 * Represents a named function applied to an ordered list of argument constraints, with value
 * equality over the name and arguments and an indented multi-line text form.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.WebUI.Export.Util
{
    public record FunctionQueryConstraint(
            string Name,
            params QueryConstraint?[] Args
        ) : QueryConstraint
    {
        /// <summary>
        /// The match is case-sensitive, so "AND" is not treated as logical.
        /// </summary>
        public bool IsLogicalFunction => new List<string> {"and", "or", "not"}.Contains(Name);
        public override string ToString()
        {
            return $"FunctionQueryConstraint(\n\tname: {Name},\n\targs: {string.Join(",\n\t\t", Args.Select(arg => arg?.ToString()?.Replace("\n", "\n\t\t")))}\n)";
        }

        public override int GetHashCode()
        {
            // Argument hashes are folded in order, which keeps the hash consistent with the
            // order-sensitive comparison in Equals.
            return HashCode.Combine(Name, Args.Aggregate(0, HashCode.Combine));
        }

        public virtual bool Equals(FunctionQueryConstraint? other)
        {
            // SequenceEqual compares the arguments pairwise and in order, so the same arguments in
            // a different order are unequal.
            return other != null &&
                Name == other.Name &&
                Args.SequenceEqual(other.Args);
        }
    }
}
