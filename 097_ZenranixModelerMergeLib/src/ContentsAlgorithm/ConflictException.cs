/*
 * Signals that merging contents ran into conflicts. It carries the conflict items as a read-only
 * list, built from a copy of the given sequence at construction.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithm
{
    public class ConflictException : ApplicationException
    {
        public ConflictException(IEnumerable<ContentsConflictItem> conflicts)
            : base("Conflicts occurred while merging contents")
        {
            this.Conflicts = conflicts.ToList().ReadOnly();
        }

        public ReadOnlyList<ContentsConflictItem> Conflicts { get; private set; }
    }
}
