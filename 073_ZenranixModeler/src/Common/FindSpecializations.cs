/*
 * Lists the entities that specialize a chosen entity, one row per specialization showing its name
 * under its own document. The entity comes from the form selector or the Entity property.
 * ValidateSearch rejects a missing entity before PerformQuery uses it.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System;

namespace Zenranix.Modeler.Common
{
    public class FindSpecializations : FindQueryBase
    {
        private readonly IProject project;
        public FindSpecializations([NotNull] IProject project)
        {
            this.project = project ?? throw new ArgumentNullException(nameof(project));
        }

        public IEntity Entity { get; set; }
        public override string SearchText => "specializations of " + Utility.Description.TypeAndName(Entity, true, true);

        public override void CollectControls(IGroup form)
        {
            form.AddSelector<IEntity>("Entity", e => CommonSelectors.SelectEntity(project, e)).Get(() => Entity).Set(v => Entity = v);
        }

        public override Result ValidateSearch()
        {
            return Entity == null ? Result.Failure("Please select a valid entity.") : Result.Success();
        }

        public override FindResultSet PerformQuery()
        {
            var results = new FindResultSet("Specialization");

            var entity = Entity;
            // The returned collection includes the entity itself, so that entity is removed to
            // leave only the other entities. If none remain, the result set is empty.
            var specializations = entity.SpecializationsIncludingSelf();
            specializations.Remove(entity);
            foreach (var spec in specializations)
            {
                results.Add(spec.GetDocument(), spec).WithText(spec.Name);
            }
            return results;
        }
    }
}
