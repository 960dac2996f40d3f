/*
 * Internal contract computing element renames for clipboard objects pasted into a target module,
 * given the usages and the names already present there.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    internal interface IDomainModelPasteRenamer
    {
        IEnumerable<ElementRename> GetRenames(ModuleIdentifier targetModuleId, IUsages usages, IEnumerable<INamedObject> clipboardObjs, IEnumerable<string> existingNamesInTarget);
    }
}
