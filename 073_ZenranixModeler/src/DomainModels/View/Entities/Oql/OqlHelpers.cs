/*
 * Brings an OQL view entity's attributes and associations in line with the columns its query
 * returns, and checks OQL queries for errors. The sync is a lazy sequence of deferred steps,
 * attribute steps first. Each step takes an ICopier and returns a newly added association or null.
 * Execute's Select and ToList run each step before the next one is produced. As a result, later
 * decisions, such as attribute indexes and counts, see the entity as already changed by earlier
 * steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Oql;
using Zenranix.Modeler.Oql;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using static MoreLinq.Extensions.PartitionExtension;

namespace Zenranix.Modeler.DomainModels.View.Entities.Oql {

	public static class OqlHelpers {

		public static IEnumerable<Func<ICopier, AbstractAssociation>> PopulateAttributesAndAssociationsFromOql(this OqlViewEntitySource viewEntitySource) {
			var entity = viewEntitySource.Container;

			var allColumns = viewEntitySource.GetOqlColumns(false).ToList();

			foreach (var action in UpdateAttributes(entity, allColumns)) {
				yield return Just(action);
			}

			foreach (var action in UpdateAssociations(entity, allColumns)) {
				yield return action;
			}
		}

		private static IEnumerable<Action<ICopier>> UpdateAttributes(IEntity entity, List<QueryColumn> allColumns) {
			var attrColumns = allColumns.Where(m => m.IsAttributeColumn()).ToList();
			var columnNames = attrColumns.Select(qm => qm.Name).ToSet();

			// Attr attributes whose OQL reference names a current attribute column are kept for
			// update. Every other Attr, including one without an OqlViewValue, is deleted.
			// Attributes of other types are left alone.
			var (attributesToUpdate, attributesToRemove) = entity.Attributes.OfType<Attr>().Partition(a => (a.Value is OqlViewValue oqlViewValue) && columnNames.Contains(oqlViewValue.Reference));

			foreach (var attributeToRemove in attributesToRemove) {
				yield return _ => entity.DeleteAttribute(attributeToRemove);
			}

			for (var i = 0; i < attrColumns.Count; i++) {
				// A per-iteration copy is needed because the for-loop variable is shared, so the
				// lambdas would otherwise all see its final value.
				var index = i;
				var column = attrColumns[index];

				if (column.AttributeType == null) continue; // maybe has type error

				// Copies the column's type into the entity's domain model at the moment the step
				// runs.
				IAttributeType CreateType(ICopier copier) => copier.MakeCopy(column.AttributeType, entity.Container.Container.DomainModel);

				Attr attributeToUpdate = attributesToUpdate.FirstOrDefault(a => (a.Value as OqlViewValue)?.Reference == column.Name);

				if (attributeToUpdate != null) {
					// update
					if (!attributeToUpdate.Type.Equals(column.AttributeType)) {
						yield return (copier) => attributeToUpdate.Type = CreateType(copier);
					}
					if (attributeToUpdate.Value is OqlViewValue oqlViewValue) {
						if (oqlViewValue.Reference != column.Name) {
							yield return (_) => oqlViewValue.Reference = column.Name;
						}
					} else {
						yield return (_) => attributeToUpdate.Value = new OqlViewValue(attributeToUpdate) { Reference = column.Name };
					}

					Int32 indexOf(Attr a) {
						return Math.Min(index, entity.Attributes.Count());
					}

					// The target index is the column's position among attribute columns, capped at
					// the attribute count. For example, column 3 on an entity with 2 attributes
					// goes to index 2.
					if (entity.Attributes.IndexOf(attributeToUpdate) != index) {
						yield return _ => entity.MoveAttributeToIndex(attributeToUpdate, indexOf(attributeToUpdate));
					}

					continue;
				}

				// An unmatched column gets a new hidden attribute with a default name that
				// references the column by name. It is inserted at the same capped position.
				yield return copier => entity.AddAttribute(new Attr(
					entity, column.GetDefaultMemberName(entity), CreateType(copier), ExportLevel.Hidden) { Value = new OqlViewValue(null) { Reference = column.Name } }, 
					Math.Min(index, entity.Attributes.Count()));
			}
		}

		private static IEnumerable<Func<ICopier, AbstractAssociation>> UpdateAssociations(IEntity entity, List<QueryColumn> allColumns) {

			var associations = entity.GetAssociations(true);
			var remainingColumns = allColumns.Where(m => m.IsReference()).ToList();

			foreach (var association in associations) {

				// Each matched column is removed below, so it cannot match twice or be added again
				// as a new association.
				var matchingMember = remainingColumns.FirstOrDefault(qm => qm.Name == (association.Source as OqlViewAssociationSource)?.Reference);

				// The association is deleted when no column matches, the column points at a
				// different entity, or the association's source is not an
				// OqlViewAssociationSource.
				if (matchingMember == null || association.ChildIdentifier != matchingMember.Type.EntityId || !(association.Source is OqlViewAssociationSource viewAssociationSource)) {
					yield return Just(() => entity.Container.DeleteAssociation(association));
					continue;
				}

				if (association.Type != matchingMember.GetAssociationType()) {
					yield return Just(() => association.Type = matchingMember.GetAssociationType());
				}

				if (viewAssociationSource.Reference != matchingMember.Name) {
					yield return Just(() => viewAssociationSource.Reference = matchingMember.Name);
				}

				remainingColumns.Remove(matchingMember);
			}

			// Unmatched reference columns become new associations. These are the only steps that
			// return a non-null value.
			foreach (var column in remainingColumns) {
				var addAssociation = new Func<ICopier, AbstractAssociation>(_ => {
					var newAssoc = entity.AddAssociation(
					column.Type.EntityId.Resolve(entity), column.GetDefaultMemberName(entity));

					newAssoc.Type = column.GetAssociationType();
					newAssoc.Source = new OqlViewAssociationSource(newAssoc) { Reference = column.Name };
					return newAssoc;
				});
				yield return addAssociation;
			}
		}

		/// <summary>
		/// Adapts plain actions to the step shape by returning null, which Execute's WhereNotNull
		/// drops.
		/// </summary>
		private static Func<ICopier, AbstractAssociation> Just(Action action) => Just(_ => action());
		private static Func<ICopier, AbstractAssociation> Just(Action<ICopier> action) => copier => { action(copier); return null; };

		public static IEnumerable<AbstractAssociation> Execute(IEnumerable<Func<ICopier, AbstractAssociation>> actions, ICopier copier)
			=> actions.Select(action => action(copier)).WhereNotNull().ToList();

		/// <summary>
		/// Only the first select query is checked, and a query without one is reported invalid.
		/// Errors are checked with the GROUP BY clause passed in.
		/// </summary>
		public static bool HasValidSelectColumns(this OqlQuery @this, OqlQueryContext context) {

			var errors = new Utility.Expressions.ErrorCollection();

			var selectQuery = @this.Query?.SelectQueries?.FirstOrDefault();
			var selectClause = selectQuery?.Select;
			if (selectQuery == null || selectClause == null) return false;

			selectClause.CheckForErrors(context, errors, selectQuery.GroupBy);

			return !errors.HasErrors;
		}

		public static bool HasErrors(this OqlQuery @this, IProjectManager projectManager) {

			var context = new OqlQueryContext(projectManager.Project);

			// Post-processing runs with the same context before the check, so the check sees the
			// post-processed query.
			@this.PostProcess(context);

			return @this.CheckForErrors(context).HasErrors;
		}
	}
}
