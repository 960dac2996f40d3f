/*
 * A placeholder storage unit that carries only a fresh random ID, a debug label and a conflict
 * flag; asking for its stored objects or its container, for reading or for writing, throws
 * InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
    internal class DummyUnit : IStorageUnit
    {
        public Guid ID { get; set; } = Guid.NewGuid();
        public DummyUnit(string debuggerDisplay)
        {
            DebuggerDisplay = debuggerDisplay;
        }

        public bool HasSpecificID => true;

        public string DebuggerDisplay { get; }
        public IEnumerable<TChild> GetAllStorageObjects<TChild>() where TChild : class, IStorageObject
            => throw new InvalidOperationException();

        public IStorageUnit StorageContainer
        {
            get => throw new InvalidOperationException();
            set => throw new InvalidOperationException();
        }
        public TreeConflictType TreeConflict { get; set; }
        /// <summary>
        /// Each read builds a new empty list, so items added to it are not kept.
        /// </summary>
        public List<ContentsConflictItem> ContentsConflicts => new List<ContentsConflictItem>();
    }
}
