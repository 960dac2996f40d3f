/*
 * One-time conversion that asks every access rule in the project to update its member accesses;
 * what changes is decided inside AccessRule.
 */
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.DomainModels
{
    class FileDocumentConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "FileDocumentConversion"; }
        }

        public override void Convert(Core.IProject project)
        {
            foreach (var item in project.GetAllStorageObjects<AccessRule>())
            {
                item.UpdateMemberAccesses();
            }
        }
    }
}
