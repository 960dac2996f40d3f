/*
 * Holds a list of differences together with five sets of object IDs (moves, added and removed
 * pointers, creates, deletes) that callers fill and read; nothing here links the IDs to the stored
 * differences.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;

namespace Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle
{
    public class DifferenceBucket : Collection<IDifference>
    {
        /// <summary>
        /// Hash sets, so adding an ID twice keeps one entry.
        /// </summary>
        private readonly HashSet<Guid> moves;
        private readonly HashSet<Guid> addedPointers;
        private readonly HashSet<Guid> removedPointers;
        private readonly HashSet<Guid> creates;
        private readonly HashSet<Guid> deletes;

        public DifferenceBucket()
        {
            moves = new HashSet<Guid>();
            addedPointers = new HashSet<Guid>();
            removedPointers = new HashSet<Guid>();
            creates = new HashSet<Guid>();
            deletes = new HashSet<Guid>();
        }

        /// <summary>
        /// Exposed as ICollection: callers can add or remove IDs but cannot replace the sets.
        /// </summary>
        public ICollection<Guid> Moves => moves;
        public ICollection<Guid> AddedPointers => addedPointers;
        public ICollection<Guid> RemovedPointers => removedPointers;
        public ICollection<Guid> Creates => creates;

        public ICollection<Guid> Deletes => deletes;
    }
}
