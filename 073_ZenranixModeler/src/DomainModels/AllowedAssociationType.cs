namespace Zenranix.Modeler.DomainModels
{
    using System;

#pragma warning disable CA1714
    /// <summary>
    /// Enum AllowedAssociationType
    /// </summary>
    [Flags]
    public enum AllowedAssociationType
    {
        /// <summary>
        /// Value none allowed
        /// </summary>
        None = 0,

        /// <summary>
        /// Single reference
        /// </summary>
        Reference = 1,

        /// <summary>
        /// Multi reference
        /// </summary>
        ReferenceSet = 2,

        /// <summary>
        /// Both singe and multi reference allowed
        /// </summary>
        All = Reference | ReferenceSet,

        /// <summary>
        /// All, as the other callers name it
        /// </summary>
        Both = All,
    }
#pragma warning restore CA1714
}
