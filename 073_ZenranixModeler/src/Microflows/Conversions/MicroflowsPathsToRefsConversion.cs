/*
 * One-time conversion that copies each sort item's old attribute path into AttributePath and then
 * runs FixIDs on that item.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows.Conversions
{
    class MicroflowsPathsToRefsConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "MicroflowsPathsToRefsConversion"; }
        }

        public override void Convert(Modeler.Core.IProject project)
        {
            foreach (var item in project.GetAllStorageObjects<Microflows.Actions.SortItem>())
            {
                // Every sort item in the project is overwritten, whether or not its old path holds
                // a value.
                item.AttributePath = item.OldAttributePath;
                FixIDs(item);
            }
        }
    }
}
