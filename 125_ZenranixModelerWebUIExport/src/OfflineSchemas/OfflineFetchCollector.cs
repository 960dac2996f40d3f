/*
 * Builds one offline fetch instruction per entity, an XPath of the form //Entity[(c1) or (c2)],
 * from data source descriptions. Each qualifying data source contributes a constraint for its end
 * entity and one for each intermediate association step, and constraints on the same entity are
 * merged with or. Association constraints embed the enclosing data source's constraint, found by
 * walking the Context chain.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Database;
using static Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Database.OfflineSchema;
using Zenranix.Modeler.WebUI.Util;
using Zenranix.Modeler.Utility;


namespace Zenranix.Modeler.WebUI.Export.OfflineSchemas
{
	[Service]
	internal class OfflineFetchCollector : IOfflineFetchCollector
	{
		public IEnumerable<OfflineSchemaFetchInstruction> CollectFetches(IEnumerable<DataSourceInfo> dataSourceInfos, IHasContext resolveContext)
		{
			// If any data source contributes an empty constraint for an entity, that entity gets
			// no predicate and is fetched unfiltered, because or-ing with an unrestricted source
			// would match everything anyway.
			return from dsi in dataSourceInfos
			       where AffectsXPath(dsi) && HasRootEntity(dsi)
			       from x in CollectConstraints(dsi, resolveContext.GetProject())
			       group x by x.EntityId
			       into @group
					let list = @group.Select(y => y.Constraint)
				    .Distinct()
				    .ToArray()
			       let combinedConstraint = list.Any() && list.All(c => !string.IsNullOrEmpty(c))
				       ? $"[{list.Select(s => "(" + s + ")").Separated(" or ")}]"
				       : ""
			       let entityName = @group.Key.FullName
			       select new OfflineSchemaFetchInstruction(entityName, $"//{entityName}{combinedConstraint}");
		}

		private static bool HasRootEntity(DataSourceInfo dataSourceInfo)
		{
			// True when the path has no steps and lists objects, or when some ancestor in the
			// Context chain does.
			return !dataSourceInfo.EntityPath.HasSteps && dataSourceInfo.IsList || dataSourceInfo.Context != null && HasRootEntity(dataSourceInfo.Context);
		}

		private class EntityConstraint
		{
			public  EntityIdentifier EntityId { get; set; }
			public string Constraint { get; set; }
		}

		private IEnumerable<EntityConstraint> CollectConstraints(DataSourceInfo dataSourceInfo, IProject project)
		{
			yield return new EntityConstraint
			{
				EntityId = dataSourceInfo.EntityPath.EndPointId,
				Constraint = BuildConstraint(dataSourceInfo, project)
			};

			IList<EntityPathStep> associationSteps = dataSourceInfo.EntityPath.Steps;
			// Every step but the last gets an entry for its entity, constrained by the path prefix
			// ending at it and marked as inside a data view.
			for (int i = 0; i < associationSteps.Count - 1; i++)
			{
				yield return new EntityConstraint
				{
					EntityId = associationSteps[i].EntityId,
					Constraint = BuildAssociationConstraint(associationSteps.Take(i + 1).ToArray(), dataSourceInfo.Context, project, true)
				};
			}
		}

		private static bool AffectsXPath(DataSourceInfo dataSourceInfo)
		{
			// Data sources with neither steps nor list behaviour add no filter of their own.
			return dataSourceInfo.EntityPath.HasSteps || dataSourceInfo.IsList;
		}

		private string BuildConstraint(DataSourceInfo dataSourceInfo, IProject project)
		{
			var constraint = new List<string>();

			if (dataSourceInfo.IsList)
				constraint.AddRange(dataSourceInfo.Constraints.Select(DatabaseConstraintExporter.Export));

			// The association part counts as inside a data view only when this source is not a
			// list, which decides the reversed() marker below.
			if (dataSourceInfo.EntityPath.HasSteps)
				constraint.Add(BuildAssociationConstraint(dataSourceInfo.EntityPath.Steps, dataSourceInfo.Context, project, !dataSourceInfo.IsList));

			return constraint.Separated(" and ");
		}

		private string BuildAssociationConstraint(IList<EntityPathStep> associationSteps, DataSourceInfo parent, IProject project, bool insideDataView)
		{
			// Skips ancestors that add no filter and continues with their own context.
			if (!AffectsXPath(parent))
				return BuildAssociationConstraint(associationSteps, parent.Context, project, !parent.IsList);

			var parentConstraint = BuildConstraint(parent, project);

			// Pairs each step with the entity it starts from (the parent's end entity, then the
			// previous step's entity) and writes them last to first: steps A then B from parent P
			// give B/E1/A/P, E1 being A's entity, followed by [(parent constraint)] when one
			// exists.
			return associationSteps.Zip(GetAssociationsPreviousEntities(associationSteps, parent.EntityPath.EndPointId),
				                          (step, previousEntity) => new
				                          {
					                          associationId = step.AssociationId,
															previousEntity
				                          })
			                       .Reverse().Select(x =>
			                       {
				                       // Associations between an entity and itself or a
				                       // specialization of it are marked [reversed()], but only
				                       // inside a data view.
				                       var reversedIndicator = insideDataView && IsSelfReference(IdentifierUtil.Resolve(x.associationId, project)) ? "[reversed()]" : "";
				                       return $"{x.associationId.FullName}{reversedIndicator}/{x.previousEntity.FullName}";
			                       })
			                       .Separated("/") +
			       (!string.IsNullOrEmpty(parentConstraint) ? $@"[({parentConstraint})]" : "");
		}

		private static IEnumerable<EntityIdentifier> GetAssociationsPreviousEntities(IEnumerable<EntityPathStep> associationSteps, EntityIdentifier rootEntityId)
		{
			return new[] { rootEntityId }.Concat(associationSteps.Select(s => s.EntityId).SkipLast());
		}

		private static bool IsSelfReference(IAssociation association)
		{
			return association.ChildEntity.IsSpecializationOf(association.Parent) ||
						 association.Parent.IsSpecializationOf(association.ChildEntity);
		}
	}
}
