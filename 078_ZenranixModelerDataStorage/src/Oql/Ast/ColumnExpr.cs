/*
 * Wraps a path identifier as an expression whose type is the path's resolved type. It also defines
 * ColumnInfo, which records a referenced path together with whether it sits inside an aggregate.
 * Column collection adds one ColumnInfo per ColumnExpr, and GroupByClause applies its grouping
 * rules to these records.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
	public class ColumnExpr : Expr
	{
		private PathIdentifier path;

		internal ColumnExpr(PathIdentifier path)
		{
			this.path = path;
		}

		internal PathIdentifier Path
		{
			get { return path; }
			set { path = value; }
		}

		internal override DataType GetExprType(IHasContext context)
		{
			return path.GetPathType(context);
		}

		internal override void PostProcess(OqlQueryContext context, OqlScope scope)
		{
			path.PostProcess(context, scope);
		}

		internal override void CollectIdentifiers(List<Identifier> identifiers)
		{
			path.CollectIdentifiers(identifiers);
		}

		internal override void CheckForErrors(IHasContext context, ErrorCollection errors)
		{
			CheckForErrors(context, errors, false);
		}

		/// <summary>
		/// The overridden CheckForErrors calls this with allowAsterisk false; a caller that accepts
		/// a path ending in '*' passes true.
		/// </summary>
		internal void CheckForErrors(IHasContext context, ErrorCollection errors, bool allowAsterisk)
		{
			// When path.Path is null, the last-step checks are skipped and only the path's own
			// checks below run.
			if(path.Path != null)
			{
				OqlPathStep lastStep = path.Path.LastStep;
				// The final step must be one of these six kinds; any other kind is reported as not
				// resolving to a column or association.
				if(!(lastStep is AttributeStep || lastStep is ColumnStep || lastStep is ColumnAliasStep || lastStep is IdStep || lastStep is AssociationStep || lastStep is AllColumnsStep))
				{
					errors.LegacyAddError("The path '" + path.Text + "' does not resolve to a column or association.", path.Range);
				}
				if(!allowAsterisk && lastStep is AllColumnsStep)
				{
					errors.LegacyAddError("A path ending in '*' is not allowed here.", path.Range);
				}
			}
			path.CheckForErrors(context, errors, false);
		}

		internal override void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
		{
			// The inAggregate flag passed down from the enclosing expression is stored as
			// Aggregated.
			columns.Add(new ColumnInfo(path, inAggregate));
		}
	}

	internal class ColumnInfo
	{
		private readonly PathIdentifier path;
		private readonly bool aggregated;

		internal ColumnInfo(PathIdentifier path, bool aggregated)
		{
			this.path = path;
			this.aggregated = aggregated;
		}

		internal PathIdentifier Path
		{
			get { return path; }
		}

		internal bool Aggregated
		{
			get { return aggregated; }
		}
	}
}
