/*
 * Base for per-action result handling. Subclasses validate an import mapping call and compute the
 * result's data type, and GetInitMapping by default returns true for every mapping without
 * changing it.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.MicroflowActions;

namespace Zenranix.Modeler.Integration
{
	public abstract class ResultHandlingConfig
	{
        public abstract void CheckImportMappingCall(IProblems problems, ImportMappingCall importMappingCall);
        public abstract DataType GetReturnType(bool storeInVariable, ImportMappingCall importMappingCall);

        public virtual Func<ImportMapping, bool> GetInitMapping()
        {
            return importMapping => true;
        }
	}
}
