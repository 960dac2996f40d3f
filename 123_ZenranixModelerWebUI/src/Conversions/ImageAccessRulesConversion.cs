/*
 * Updates the access rules of every entity, in any module, that is a specialization of the system
 * image entity, and fixes identifiers on each entity right after its rules change.
 */
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using MoreLinq;

namespace Zenranix.Modeler.WebUI.Conversions
{
    public class ImageAccessRulesConversion : OneTimeConversionBase
    {
        public override string Name { get { return "ImageAccessRulesConversion"; } }
        public override void Convert(IProject project)
        {
            // The image entity is resolved once from SystemModule.ImageId and then reused for the
            // specialization test on every entity.
            var imageEntity = IdentifierUtil.Resolve(SystemModule.ImageId, project);
            project.GetModules(ModuleTypeFilter.All, AppStoreModuleFilter.Both)
                .ForEach(m => m.DomainModel.Entities
                    .Where(e => e.IsSpecializationOf(imageEntity))
                    .ForEach(e =>
                     {
                         e.UpdateAccessRules();
                         // Identifiers are fixed per entity, immediately after its own update,
                         // rather than once per module.
                         this.FixIDs(e);
                     })
                );
        }
    }
}
