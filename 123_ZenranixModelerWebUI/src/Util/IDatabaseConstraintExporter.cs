using System.Collections.Generic;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Database;

namespace Zenranix.Modeler.WebUI.Util
{
	/// <summary>
	/// Converts database constraints into an XPath string.
	/// </summary>
	public interface IDatabaseConstraintExporter
	{
		/// <param name="databaseConstraints">Constraints to export, as acquired e.g. via <see cref="IHaveDatabaseConstraints.DatabaseConstraints" /></param>
		string GenerateXPath(IEnumerable<DatabaseConstraint> databaseConstraints);
	}
}
