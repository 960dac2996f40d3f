/*
 * Walks every attribute published by old OData services in source modules, on resources whose
 * entity is persistable, and turns off filtering or sorting where the attribute's capability check
 * for it failed. Each visited attribute is then passed to FixIDs, whether or not a flag changed.
 */
using System.Linq;
using Zenranix.Modeler.DomainModels;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    class ConvertFilterableSortable : OneTimeConversionBase
    {
        public override string Name => "ConvertFilterableSortable";

        public override void Convert(IProject project)
        {
            EnumerableUtil.ForEach(project.GetModules(ModuleTypeFilter.Source)
                    .SelectMany(module => module.GetDocuments<OldPublishedODataService>(true), (module, service) => new { module, service })
                    .SelectMany(a => a.service.OldResourcesStorage, (a, resource) => new { a, resource })
                    .Where(a => a.resource.DataEntity.Entity?.Persistable ?? false)
                    .SelectMany(a => a.resource.DataEntity.ChildMembers.OfType<DataAttribute>(), (a, dataAttribute) => dataAttribute),
                Convert);
        }

        private void Convert(DataAttribute dataAttribute)
        {
            // With no attribute behind it, the check is not true and the flag stays as it was.
            if (dataAttribute.Attribute?.Capabilities.IsFilterable.Failed is true)
                dataAttribute.Filterable = false;

            if (dataAttribute.Attribute?.Capabilities.IsSortable.Failed is true)
                dataAttribute.Sortable = false;

            FixIDs(dataAttribute);
        }
    }
}
