/*
 * Find query that lists every attribute whose type derives from FloatAttributeTypeBase, which
 * covers both Float and Currency attributes, with the owning container's name and the attribute
 * name.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.DomainModels
{
    class FindCurrencyOrFloatAttributes : FindQueryBase
    {
        private readonly IProject project;

        public FindCurrencyOrFloatAttributes([NotNull] IProject project)
        {
            if (project is null)
            {
                throw new System.ArgumentNullException(nameof(project));
            }

            this.project = project;
        }

        public override string SearchText => "attributes of type 'Currency' or 'Float'";

        public override FindResultSet PerformQuery()
        {
            // Column headers; each result gives the container name and then the attribute name, in
            // the same order.
            var resultSet = new FindResultSet("Entity", "Attribute");

            foreach (var attribute in project.GetAllStorageObjects<Attr>().Where(a => a.Type is FloatAttributeTypeBase))
            {
                resultSet.Add(new FindResult(attribute.GetDocument(), attribute, attribute.Container.Name, attribute.Name));
            }

            return resultSet;
        }
    }
}
