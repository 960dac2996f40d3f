/*
 * Root of every diff item, holding the ID of the affected object.
 */
using System;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithm.Diff
{
    public abstract class DiffItem
    {
        protected DiffItem(Guid id)
        {
            ID = id;
        }

        public Guid ID { get; private set; }
    }
}
