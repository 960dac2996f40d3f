namespace Zenranix.Modeler.DomainModels
{
    using System;

    /// <summary>
    /// Identifies the nature of an association.
    /// </summary>
    [Flags]
#pragma warning disable 3015
	public enum AssociationType
    {
        /// <summary>
        /// A 1:0..1 or 1:1 relation. In case of an UNIQUE constraint, the multiplicity is 1:0..1, otherwise 1:1.
		/// Only Reference is allowed across module boundaries
        /// </summary>
        Reference = 1,

		/// <summary>
		/// An 1:0..* relation. The multiplicity is set on the owner by the owner property.
		/// Can be used across module boundaries.
		/// </summary>
		ReferenceSet = 2
    }
#pragma warning restore 3015
	}
