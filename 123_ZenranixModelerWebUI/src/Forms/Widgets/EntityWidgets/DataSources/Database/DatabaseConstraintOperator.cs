/*
 * Comparison operators for database constraints, covering equality, containment and ordering.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Database
{
	public enum DatabaseConstraintOperator
	{
		Equals,
		NotEquals,
		Contains,
		NotContains,
		LessThan,
		LessThanOrEquals,
		GreaterThan,
		GreaterThanOrEquals
	}
}
