/*
 * Builds the suggestion list for each cursor situation the parser can report; every GetItems call
 * returns a fresh list. The base class holds the OqlQueryContext and offers helpers that append
 * scope definitions, query parameters and plain keywords. Subclasses combine these helpers: cast
 * type names, date parts, nothing at all, FROM-clause sources plus project entities, or members
 * along a path identifier. PathIdentifierState hands off to the AutoCompletionPosition that
 * resolving the path produces, so PostProcess has to run before Position is read.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.DataStorage.DataSets;
using Zenranix.Modeler.DataStorage.Oql.Ast;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using AutoCompleteViewModel = Zenranix.Modeler.Controls.TextEditors.AutoCompleteViewModel;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.DataStorage.Oql.AutoCompletion
{
	internal abstract class AutoCompletionState
	{
		/// <summary>
		/// Used by AddParameterItems and by SelectColumn.GetColumnType, and exposed to subclasses
		/// through Context.
		/// </summary>
		private readonly OqlQueryContext context;

		private static readonly Eto.Drawing.Image tableIcon = EtoIcons.Table;
		private static readonly Eto.Drawing.Image columnIcon = EtoIcons.Attribute;
		private static readonly Eto.Drawing.Image associationIcon = EtoIcons.Association;
		private static readonly Eto.Drawing.Image parameterIcon = EtoIcons.Parameter;

		internal abstract List<AutoCompleteViewModel> GetItems();

		protected AutoCompletionState(OqlQueryContext context)
		{
			this.context = context;
		}

		protected OqlQueryContext Context => context;

		/// <summary>
		///   Adds all scope items to the auto-completion list.
		/// </summary>
		/// <param name="items">The auto-completion list to which the scope items are to be added.</param>
		/// <param name="scope">The scope which contains all definitions.</param>
		/// <param name="addColumns">True if columns (i.e., attributes or select columns) should also be added.</param>
		protected void AddScopeItems(List<AutoCompleteViewModel> items, OqlScope scope, bool addColumns)
		{
			// Each pair maps a definition name to the AST node that defines it; the node's runtime
			// type decides whether it is listed and with which icon.
			foreach (KeyValuePair<string, object> keyValuePair in scope.GetReachableDefinitions())
			{
				// keyValuePair.Key -> definition name, keyValuePair.Value -> block of definition
				if (keyValuePair.Value is FromElement)
				{
					string def = keyValuePair.Key;
					string ac = keyValuePair.Key;
					// For an aliased table the display text adds the meta-object id, e.g. alias c
					// on a table whose MetaObjectId prints as Sales.Customer shows "c
					// (Sales.Customer)" while ValidName("c") is inserted.
					if (keyValuePair.Value is Table && ((Table)keyValuePair.Value).Alias != null)
					{
						ac += " ("+((Table)keyValuePair.Value).MetaObjectId+")";
					}
					items.Add(new AutoCompleteViewModel(PathIdentifier.ValidName(def), ac, tableIcon));
				}
				else if (addColumns)
				{
					if (keyValuePair.Value is OqlColumn)
					{
						OqlColumn column = (OqlColumn)keyValuePair.Value;
						items.Add(new AutoCompleteViewModel(PathIdentifier.ValidName(column.Name), column.Name + " (" + column.Type + ")", columnIcon));
					}
					else if (keyValuePair.Value is SelectColumn)
					{
						SelectColumn column = (SelectColumn)keyValuePair.Value;
						// Select columns are inserted by their alias as it stands, without
						// ValidName, and their type is computed through the query context.
						items.Add(new AutoCompleteViewModel(column.Alias, column.Alias + " (" + column.GetColumnType(context) + ")", columnIcon));
					}
					else if (keyValuePair.Value is MetaObjectAssociation) {
						// Associations are shown by the identifier's ToString text and inserted in
						// its ValidName form.
						string name = ((MetaObjectAssociation)keyValuePair.Value).Association.Identifier.ToString();
						string toInsert = PathIdentifier.ValidName(name);
						items.Add(new AutoCompleteViewModel(toInsert, name, associationIcon));
					}
					// Ignore aggregate columns
				}
			}
		}

		protected void AddParameterItems(List<AutoCompleteViewModel> items)
		{
			foreach (IDataSetParameter param in context.GetParameters())
			{
				// The $ prefix appears in both texts, e.g. a parameter Start whose type prints as
				// Integer inserts "$Start" and shows "$Start (Integer)".
				items.Add(new AutoCompleteViewModel("$" + param.Name, "$" + param.Name + " (" + param.Type + ")", parameterIcon));
			}
		}

		/// <summary>
		/// Keywords are added in the given order with no icon.
		/// </summary>
		protected void AddKeywordItems(List<AutoCompleteViewModel> items, params string[] keywords)
		{
			foreach (string keyword in keywords)
			{
				// No icon for simple keywords
				items.Add(new AutoCompleteViewModel(keyword));
			}
		}
	}

	internal class CastAsState : AutoCompletionState
	{
		public CastAsState(OqlQueryContext context) : base(context)
		{
		}

		internal override List<AutoCompleteViewModel> GetItems()
		{
			List<AutoCompleteViewModel> items = new List<AutoCompleteViewModel>();

			AddKeywordItems(items, "BOOLEAN", "DATETIME", "FLOAT", "INTEGER", "LONG", "STRING");

			return items;
		}
	}

	internal class DatePartState : AutoCompletionState
	{
		public DatePartState(OqlQueryContext context) : base(context)
		{
		}

		internal override List<AutoCompleteViewModel> GetItems()
		{
			List<AutoCompleteViewModel> items = new List<AutoCompleteViewModel>();

			AddKeywordItems(items, "YEAR", "QUARTER", "MONTH", "DAYOFYEAR", "DAY", "WEEK", "WEEKDAY", "HOUR", "MINUTE", "SECOND", "MILLISECOND");

			return items;
		}
	}

	internal class EmptyState : AutoCompletionState
	{
		public EmptyState(OqlQueryContext context) : base(context)
		{
		}

		/// <summary>
		/// Returns an empty list rather than null, so callers handle it like any other state.
		/// </summary>
		internal override List<AutoCompleteViewModel> GetItems()
		{
			return new List<AutoCompleteViewModel>();
		}
	}

	internal class FromClauseState : AutoCompletionState
	{
		private readonly OqlScope scope;

		internal FromClauseState(OqlQueryContext context, OqlScope scope) : base(context)
		{
			this.scope = scope;
		}

		internal override List<AutoCompleteViewModel> GetItems()
		{
			List<AutoCompleteViewModel> items = new List<AutoCompleteViewModel>();

			// Sources from the scope come first, without columns, followed by the project's
			// entities.
			AddScopeItems(items, scope, false);
			AddEntityItems(items);

			return items;
		}

		private void AddEntityItems(List<AutoCompleteViewModel> items)
		{
			// ModuleCategory.All takes in every module of the project, and each entity's icon
			// comes from the image registry.
			foreach (var module in Context.GetProject().GetModules(ModuleCategory.All))
			{
				foreach (var entity in module.DomainModel.Entities)
				{
					string toAppend = entity.Identifier.ToString();
					string toInsert = PathIdentifier.ValidName(toAppend);
					items.Add(new AutoCompleteViewModel(toInsert, toAppend, Utility.ImageRegistry.GetEto(entity)));
				}
			}
		}
	}

	internal class PathIdentifierState : AutoCompletionState
	{
		private readonly PathIdentifier pathIdentifier;
		private readonly OqlScope scope;
		private readonly bool inFromClause;

		internal PathIdentifierState(PathIdentifier pathIdentifier, OqlQueryContext context, OqlScope scope, bool inFromClause) : base(context)
		{
			this.pathIdentifier = pathIdentifier;
			this.scope = scope;
			this.inFromClause = inFromClause;
		}

		internal override List<AutoCompleteViewModel> GetItems()
		{
			List<AutoCompleteViewModel> items = new List<AutoCompleteViewModel>();

			// PostProcess resolves the path against the scope; if it leaves Position null, the
			// returned list is empty.
			this.pathIdentifier.PostProcess(Context, scope);
			if (this.pathIdentifier.Position != null)
			{
				this.pathIdentifier.Position.AddAutoCompletionItems(Context, items, inFromClause);
			}

			return items;
		}
	}
}
