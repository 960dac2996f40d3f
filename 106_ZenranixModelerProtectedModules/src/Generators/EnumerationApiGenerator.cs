/*
 * Copies each public enumeration of a source module into a target API module, placing it in a
 * matching folder created as needed, then cleans up the copy's documentation.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProtectedModules.Generators
{
    [Service]
    class EnumerationApiGenerator : ApiGeneratorBase
    {
        public override void Generate(Module sourceModule, Module targetModule)
        {
            foreach (Enumeration enumeration in sourceModule.GetAllStorageObjects<Enumeration>().Where(IsPublic))
            {
                // Rebuilds the enumeration's container in the target module so that the copy has a
                // folder to go into.
                IFolder targetContainer =  EnsureContainerExistsInApi(targetModule, enumeration.Container);

                Enumeration clone = Replicator.MakeCopy(enumeration, targetContainer);
                targetContainer.AddDocument(clone, false, false, true, true, false);

                CleanupDocumentation(clone);
            }
        }
    }
}
