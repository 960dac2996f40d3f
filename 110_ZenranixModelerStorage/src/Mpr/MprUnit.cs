/*
 * Holds one unit of an MPR model: its identity, its place in the containment tree, conflict
 * markers, a contents hash and optional raw JSON. The JSON is turned into an MprObject only when
 * Contents is first read. IsEqual compares units by their metadata and hash rather than by their
 * JSON.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Storage.Mpr
{
    /// <summary>
    /// Represents a document in the MPR file.
    /// It has a GUID, container GUID, containment name, and JSON contents.
    /// </summary>
    public class MprUnit
    {
        private MprObject? _contents;

        public MprUnit(
            Guid unitID,
            Guid containerID,
            string containmentName,
            TreeConflictType treeConflict,
            string contentsHash,
            IEnumerable<ContentsConflictItem>? contentsConflicts = null,
            JObject? contents = null)
        {
            UnitID = unitID;
            ContainerID = containerID;
            ContainmentName = containmentName;
            TreeConflict = treeConflict;
            // The conflicts are copied into a fresh list, so later changes to the caller's
            // sequence do not reach this unit, and a null argument gives an empty list.
            ContentsConflicts = new List<ContentsConflictItem>();
            if (contentsConflicts is not null)
            {
                ContentsConflicts.AddRange(contentsConflicts);
            }
            ContentsHash = contentsHash;
            RawContents = contents;
        }

        public Guid UnitID { get; }

        public Guid ContainerID { get; set; }

        public string ContainmentName { get; }

        public TreeConflictType TreeConflict { get; }

        public List<ContentsConflictItem> ContentsConflicts { get; }

        public string ContentsHash { get; set; }

        public JObject? RawContents { get; }

        /// <summary>
        /// Returns null while RawContents is null. Otherwise it builds the MprObject on first
        /// access and returns that same cached instance afterwards, which stays valid because
        /// RawContents cannot be reassigned.
        /// </summary>
        public MprObject? Contents
        {
            get
            {
                if (RawContents is null) return null;
                if (_contents is null)
                {
                    _contents = new MprObject(RawContents);
                }
                return _contents;
            }
        }

        /// <summary>
        /// Contents are compared only through ContentsHash, and conflict lists must match item for
        /// item in the same order. ContainerID and ContentsHash are settable, so the result can
        /// change after construction.
        /// </summary>
        public bool IsEqual(MprUnit mprUnit) =>
            UnitID == mprUnit.UnitID &&
            ContentsHash == mprUnit.ContentsHash &&
            ContainerID == mprUnit.ContainerID &&
            ContainmentName == mprUnit.ContainmentName &&
            TreeConflict == mprUnit.TreeConflict &&
            ContentsConflicts.SequenceEqual(mprUnit.ContentsConflicts);

        internal int BsonContentsLength { get; init; }
    }
}
