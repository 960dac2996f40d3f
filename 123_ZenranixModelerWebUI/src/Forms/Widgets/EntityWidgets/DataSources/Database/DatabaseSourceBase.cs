using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.Database
{
	/// <summary>
	/// A data source that retrieves the objects of an entity (or over a path from the context
	/// object) from the database, limited by simple constraints on its attributes and sorted by its
	/// sort bar; the base of the custom widgets' database source.
	/// </summary>
	[ModelClass("Forms", "DatabaseSourceBase", SdkName = "Pages$DatabaseSourceBase")]
	public abstract class DatabaseSourceBase : SortableEntityPathSource, IHaveDatabaseConstraints
	{
		private readonly UndoAwareList<DatabaseConstraint> databaseConstraints;

		protected DatabaseSourceBase(IDataSourceContainer container, EntityRef entityRef)
			: base(container, entityRef)
		{
			databaseConstraints = new UndoAwareList<DatabaseConstraint>(this);
		}

		[ModelProperty("DatabaseConstraints", RetentionType.Owned, SdkName = "databaseConstraints")]
		public IList<DatabaseConstraint> DatabaseConstraintList => databaseConstraints;

		public IEnumerable<DatabaseConstraint> DatabaseConstraints => databaseConstraints;

		public DatabaseConstraint AddDatabaseConstraint()
		{
			var constraint = new DatabaseConstraint(this);
			databaseConstraints.Add(constraint);
			return constraint;
		}

		public void RemoveDatabaseConstraint(DatabaseConstraint databaseConstraint)
		{
			databaseConstraints.Remove(databaseConstraint);
		}

		public override void CollectUsages(UsagesInfo usages)
		{
			base.CollectUsages(usages);
			foreach (var constraint in databaseConstraints)
			{
				if (constraint.AttributeId != null)
					usages.AddUsage(constraint, constraint.AttributeId, "Constraint");
			}
		}

		public override bool Check(IProblems problems)
		{
			if (!base.Check(problems))
				return false;
			foreach (var constraint in databaseConstraints)
				constraint.Check(problems);
			return true;
		}

		public override IEntityPathConfig GetEntityPathConfig()
		{
			return new Config();
		}

		public override string GetHelpPageName()
		{
			return "data-sources";
		}

		/// <summary>
		/// The path must end at a persistable entity, as the objects come from the database; any
		/// association may be followed.
		/// </summary>
		private class Config : IEntityPathConfig
		{
			public Result IsValidPath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
			{
				return EntityPathConfigUtil.CheckPersistability(context, enclosingEntity, entityPath, true);
			}

			public Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)
			{
				return Result.Success();
			}
		}
	}
}
