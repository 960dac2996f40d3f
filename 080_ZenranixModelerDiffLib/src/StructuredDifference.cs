using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle.Differences;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.VersionControl.Diffing;

namespace Zenranix.Modeler.DiffLib
{
    /// <summary>
    /// Represents a structural change in the document at sub-unit level.
    /// </summary>
    internal class StructuredDifference
    {
        private readonly Guid guid;

        private readonly IList<IDifference> differences;
        private readonly IList<Subdifference> subdifferences;

        public StructuredDifference( Guid guid )
        {
            this.guid = guid;
            
            this.differences = new List<IDifference>();
            this.subdifferences = new List<Subdifference>();
        }

        /// <summary>
        /// The ID of the node that underwent a change, or that has as one of its descendants a node which
        /// underwent a change.
        /// </summary>
        public Guid ID
        {
            get
            {
                return this.guid;
            }
        }

        /// <summary>
        /// The differences between the node and another, in same-node cases.
        /// </summary>
        public IList<IDifference> Differences
        {
            get
            {
                return this.differences;
            }
        }

        /// <summary>
        /// The subdifferences (differences between the node and a descendant), in unit parent-child cases.
        /// </summary>
        public IEnumerable<Subdifference> Subdifferences
        {
            get
            {
                // Returned as the live list typed as IEnumerable, so callers see later additions
                // but cannot add through this property.
                return this.subdifferences;
            }
        }

        /// <summary>
        /// Creates a <see cref="StructuredDifference" /> from a structure containing exactly one
        /// difference.
        /// </summary>
        /// <param name="difference">The difference that this <see cref="StructuredDifference" /> will
        /// represent from now on.</param>
        /// <returns>A <see cref="StructuredDifference" /> instance that represents the given difference.</returns>
        public static StructuredDifference FromIDifference( IDifference difference )
        {
            // The new instance takes the difference's own ID, which keeps Absorb's same-node rule
            // satisfied for later merges.
            return new StructuredDifference( difference.ID ).AddDifference( difference );
        }

        /// <summary>
        /// Registers a new difference that applies to the node that this <see cref="StructuredDifference" />
        /// represents.
        /// </summary>
        /// <param name="difference">The difference to register.</param>
        /// <returns>The current structured difference.</returns>
        public StructuredDifference AddDifference( IDifference difference )
        {
            this.differences.Add( difference );

            // Returning this lets calls be chained, as FromIDifference does.
            return this;
        }

        /// <summary>
        /// Registers a new subdifference applying to a node that is a child of the node that this
        /// <see cref="StructuredDifference" /> represents.
        /// </summary>
        /// <param name="propertyName">The name of the property of the parent node that refers to the changed node.</param>
        /// <param name="index">The index in the list of child nodes, in subunit list cases.</param>
        /// <param name="diff">A <see cref="StructuredDifference" /> representing the differences on the child object.</param>
        /// <returns>The current structured difference.</returns>
        public StructuredDifference AddSubdifference( string propertyName, Option<int> index,
                StructuredDifference diff )
        {
            this.subdifferences.Add( new Subdifference( propertyName, index, diff ) );

            // No check is made that diff really describes a child, or that the property and index
            // pair is unique.
            return this;
        }

        /// <summary>
        /// Gets the kind of change that this structured difference expresses.
        /// </summary>
        /// <returns>The <see cref="StructuredDifferenceKind" /> that this structured difference expresses.</returns>
        public StructuredDifferenceKind GetKind()
        {
            // Create wins over Delete, Delete over Move, and Move over Change, so a node holding
            // both a create and a delete difference reports Create; reordering these checks
            // changes the reported kind.
            if ( this.differences.Any( d => d is ObjectCreateDifference ) )
            {
                return StructuredDifferenceKind.Create;
            }
            else if ( this.differences.Any( d => d is ObjectDeleteDifference ) )
            {
                return StructuredDifferenceKind.Delete;
            }
            else if ( this.differences.Any( d => d is ObjectMoveDifference ) )
            {
                return StructuredDifferenceKind.Move;
            }
            else
            {
                // Also returned when there are no differences at all, so a node with only
                // subdifferences counts as a Change.
                return StructuredDifferenceKind.Change;
            }
        }

        /// <summary>
        /// Incorporates the differences and subdifferences of another <see cref="StructuredDifference" />
        /// into the current structured difference. Only works if the two structured differences apply to the
        /// same node.
        /// </summary>
        /// <param name="diff">The structured difference to incorporate.</param>
        public void Absorb( StructuredDifference diff )
        {
            // Merging differences of two nodes would attach changes to the wrong element, so
            // mismatched IDs throw instead.
            if ( diff.ID != this.ID )
            {
                throw new InvalidOperationException();
            }

            // AddRange on an IList is an extension from the utility namespace; duplicates are not
            // filtered, so absorbing the same instance twice records every difference twice.
            this.differences.AddRange( diff.Differences );
            // Subdifferences are appended in order after the existing ones, so the earlier
            // structure's children stay first.
            this.subdifferences.AddRange( diff.Subdifferences );
        }
    }
}
