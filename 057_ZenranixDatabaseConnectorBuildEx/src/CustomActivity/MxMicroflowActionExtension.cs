/*
 * Tells the microflow editor how to present a query-external-database action: its caption, the
 * variable it defines and the expressions it holds. GetDefinedVariable and GetExpressions both
 * resolve the action's query first and return nothing useful when it cannot be resolved. The
 * result type depends on the query's first table mapping and on whether the query is callable.
 */
using System.ComponentModel.Composition;
using Zenranix.DatabaseConnector.BuildExtension.Constants;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

namespace Zenranix.DatabaseConnector.BuildExtension.CustomActivity
{
	[Export(typeof(MicroflowActionExtension<>))]
	public class MxMicroflowActionExtension : MicroflowActionExtension<IExecuteDatabaseQueryAction>
	{
		public override string GetCaption(IExecuteDatabaseQueryAction action)
		{
			return ITorreTixConstants.ACTIVITY_CAPTION;
		}

		/// <summary>
		/// Returns null when the query or the entity of the first table mapping cannot be resolved,
		/// so no output variable is declared.
		/// </summary>
		public override DefinedVariable GetDefinedVariable(IExecuteDatabaseQueryAction action)
		{
			var query = action.Query?.Resolve();
			if (query == null)
			{
				return null!;
			}

			// A query with no table mappings yields an Integer variable.
			var dataType = Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes.DataType.Integer;
			if (query.GetTableMappings().Count > 0)
			{
				var entity = query.GetTableMappings()[0].Entity.Resolve();
				if (entity == null)
				{
					return null!;
				}

				// For example, a callable query mapped to entity A defines a single object of A,
				// and any other query type defines a list of A.
				dataType = query.QueryType == QueryType.Callable ?
					Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes.DataType.Object(entity.QualifiedName) :
					Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes.DataType.List(entity.QualifiedName);
			}

			// The getter and setter delegates read and write action.OutputVariableName directly,
			// so a rename in the editor updates the action.
			return new Zenranix.StudioPro.ExtensionsAPI.Model.Microflows.DefinedVariable(
				() => action.OutputVariableName,
				newName => action.OutputVariableName = newName,
				dataType
			);
		}

		public override IEnumerable<ExpressionWithContext> GetExpressions(IExecuteDatabaseQueryAction action)
		{
			var query = action.Query?.Resolve();
			if (query == null)
			{
				yield break;
			}

			var queryParameters = query.GetParameters();

			foreach (var activityParameterMapping in action.GetParameterMappings())
			{
				// Matches a query parameter by exact name. Its DataType types the expression
				// context, so the editor can check the mapped value against it.
				var queryParameter = queryParameters?.Where(p => p.ParameterName == activityParameterMapping.ParameterName).ToList();

				// A mapping whose name matches zero or several query parameters is skipped, as is
				// one with a null Value.
				if (queryParameter != null && queryParameter.Count == 1)
				{
					var context = action.CreateExpressionContext(queryParameter[0].DataType);
					if (activityParameterMapping.Value != null)
					{
						yield return new ExpressionWithContext(activityParameterMapping.Value, context);
					}
				}
			}
		}

		/// <summary>
		/// Declares no variable usages for this action.
		/// </summary>
		public override IEnumerable<VariableUsage> GetUsedVariables(IExecuteDatabaseQueryAction action)
		{
			yield break;
		}
	}
}
