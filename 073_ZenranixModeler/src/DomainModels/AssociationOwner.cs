namespace Zenranix.Modeler.DomainModels
{
    using System;

    /// <summary>
    /// Enum AssociationOwner
    /// </summary>
    public enum AssociationOwner
    {
        /// <summary>
        /// Default owner
        /// </summary>
        Default,
        /// <summary>
        /// Both owner
        /// </summary>
        Both,
    }
}
