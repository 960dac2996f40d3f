/*
 * Result handling for import actions: import mapping calls get no checks, and the result is void
 * unless it is stored in a variable, in which case the import mapping call supplies the type.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.MicroflowActions;

namespace Zenranix.Modeler.Integration
{
    public class ImportActionResultHandlingConfig : ResultHandlingConfig
    {
        private readonly ImportAction action;

        public ImportActionResultHandlingConfig(ImportAction action)
        {
            this.action = action;
        }

        public override void CheckImportMappingCall(IProblems problems, ImportMappingCall importMappingCall)
        {
        }

        public override DataType GetReturnType(bool storeInVariable, ImportMappingCall importMappingCall)
        {
            if (!storeInVariable)
                return DataType.Void;
            
            return importMappingCall.GetReturnType();
        }
    }
}
