using System.Collections.Generic;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebUI.Conversions.ConversionHelpers
{
    /// <summary>
    /// Defines properties that are common to model elements that have database constraints
    /// </summary>
    public interface IHaveDatabaseConstraints : IEntityContainer, IDocumentObject
    {
        /// <summary>
        /// A get-only but mutable list, so constraints are added or removed in place rather than by
        /// replacing the list.
        /// </summary>
        IList<OldDatabaseConstraint> DatabaseConstraints { get; }
    }
}
