/*
 * Holds runtime operations generated from a project, exposed as a sequence and as a string-keyed
 * ConcurrentDictionary that several threads may use at once.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.WebUI.RuntimeOperationSchemas
{
    public interface IRuntimeOperationGenerator
    {
        IEnumerable<RuntimeOperation> RuntimeOperations { get; }

        ConcurrentDictionary<string, RuntimeOperation> RuntimeOperationsDictionary { get; }
        void Clear();
        void Generate(IProject project);
    }
}
