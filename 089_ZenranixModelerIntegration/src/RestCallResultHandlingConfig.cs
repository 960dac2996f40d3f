/*
 * Result handling for REST call actions, with no import mapping checks. A result that is not
 * stored is void. A stored result takes the import mapping call's type when a mapping id is set,
 * and is typed String otherwise, including when the call itself is null.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.MicroflowActions;

namespace Zenranix.Modeler.Integration
{
    public class RestCallResultHandlingConfig : ResultHandlingConfig
    {
        private readonly RestCallAction action;

        public RestCallResultHandlingConfig(RestCallAction action)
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

            // storeInVariable == true
            if (importMappingCall?.MappingId == null)
                return DataType.String;

            return importMappingCall.GetReturnType();
        }
    }
}
