/*
 * Find query that lists every specialization of a chosen entity, leaving out the entity itself.
 * The form binds an entity selector to Entity, ValidateSearch fails while Entity is null, and
 * PerformQuery then builds a one-column result set with one row per specialization, keyed by that
 * specialization's document.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.View.Find;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Common
{
	// common/Find/FindSpecializations.cs
	public class FindSpecializations : FindQueryBase
	{
		private readonly IProject project;

		public FindSpecializations([NotNull] IProject project)
		{
			this.project = project ?? throw new ArgumentNullException(nameof(project));
		}

		public IEntity Entity { get; set; }

		public override LocalizableString SearchText
		{
			get { return Localizations.I18n("specializations of {0}", LocalizableDescription.TypeAndName(Entity, true, true)); }
		}

		public override void CollectControls(IGroup form)
		{
			form.AddSelector<IEntity>("Entity", e => CommonSelectors.SelectEntity(project, e))
				.Get(() => Entity)
				.Set(v => Entity = v);
		}

		public override Result ValidateSearch()
		{
			if (Entity == null)
			{
				return Result.Failure("Please select a valid entity.");
			}
			return Result.Success();
		}

		public override FindResultSet PerformQuery()
		{
			var resultSet = new FindResultSet("Specialization");
			var entity = Entity;
			// The helper's result includes the entity itself, so it is removed before rows are
			// added; an entity without specializations yields an empty result set.
			var specializations = entity.SpecializationsIncludingSelf();
			specializations.Remove(entity);
			foreach (var s in specializations)
			{
				resultSet.Add(s.GetDocument(), s)
					.WithText(s.Name);
			}
			return resultSet;
		}
	}
}
