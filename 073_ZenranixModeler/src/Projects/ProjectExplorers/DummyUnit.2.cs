/*
 * Minimal IStorageUnit that carries only a generated ID and a debugger label; its
 * storage-navigation members throw InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    internal class DummyUnit : IStorageUnit
    {
        public DummyUnit(string debuggerDisplay)
        {
            this.DebuggerDisplay = debuggerDisplay;
        }

        /// <summary>
        /// Each instance gets its own random Guid unless one is assigned.
        /// </summary>
        public Guid ID { get; set; } = Guid.NewGuid();

        public bool HasSpecificID => true;

        public string DebuggerDisplay { get; }

        public IEnumerable<TChild> GetAllStorageObjects<TChild>() where TChild : class, IStorageObject
        {
            throw new InvalidOperationException();
        }

        public IStorageUnit StorageContainer
        {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }

        public TreeConflictType TreeConflict { get; set; }

        /// <summary>
        /// Returns a new empty list on each access, so items added to it are not kept.
        /// </summary>
        public List<ContentsConflictItem> ContentsConflicts => new List<ContentsConflictItem>();
    }
}
