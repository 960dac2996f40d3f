namespace Zenranix.Modeler.DomainModels
{
    using System;
    using System.Linq;

    /// <summary>
    /// Enum AssociationDirection
    /// </summary>
#pragma warning disable CA1717
    public enum AssociationDirection
    {
        /// <summary>
        /// Association from parent to child
        /// </summary>
        Normal,
        /// <summary>
        /// Association from child to parent
        /// </summary>
        Reversed,
        /// <summary>
        /// Both directions
        /// </summary>
        Both
    }
#pragma warning restore CA1717
}
