/*
 * A one-time conversion that, for each source module in the project, copies the module's old
 * export level into its module settings and then calls FixIDs on that module.
 */
using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Projects.ModuleSettingsConversions
{
    public class IntroduceModuleSettingsConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "IntroduceModuleSettingsConversion"; }
        }

        public override void Convert(IProject project)
        {
            foreach (IModule module in project.GetModules(ModuleTypeFilter.Source))
            {
                // The cast to the concrete Module throws InvalidCastException for any other
                // IModule implementation.
                Module moduleImpl = (Module)module;
                moduleImpl.ModuleSettings.ExportLevel = moduleImpl.OldExportLevel;
                FixIDs(module);
            }
        }
    }
}
