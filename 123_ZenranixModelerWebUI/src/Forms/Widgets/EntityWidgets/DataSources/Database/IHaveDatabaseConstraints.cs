using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Database
{
  /// <summary>
  /// The entity contains a list of <see cref="DatabaseConstraint"/>s.
  /// </summary>
  public interface IHaveDatabaseConstraints : IEntityContainer
  {
    /// <summary>
    /// Constraints applied to the entity's retrieval.
    /// </summary>
    IEnumerable<DatabaseConstraint> DatabaseConstraints { get; }

    /// <summary>
    /// Adds a new constraint and returns it for the caller to fill in.
    /// </summary>
    DatabaseConstraint AddDatabaseConstraint();

    /// <summary>
    /// Removes the given constraint from this container.
    /// </summary>
    void RemoveDatabaseConstraint(DatabaseConstraint databaseConstraint);
  }
}
