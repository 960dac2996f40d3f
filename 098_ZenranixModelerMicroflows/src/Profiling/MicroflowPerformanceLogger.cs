/*
 * Turns a microflow-editor log definition into a profiling measurement and hands it to the shared
 * performance logger. When no description is passed, it uses the description registered for that
 * definition.
 */
using System;
using Zenranix.Modeler.Utility.Profiling;

namespace Zenranix.Modeler.Microflows.Profiling
{
    public static class MicroflowPerformanceLogger
    {        
        public static IDisposable Measure(MicroflowEditorPerformanceLogDefinitions definitionEnum, string description = null, int threadId = -1, int depth = -1)
        {
            var definition = (int)definitionEnum;
            if (description == null)
            {
                description = PerformanceLogDefinitions.GetDescription(definition);
            }
            return PerformanceLogger.Measure(definition, description, threadId, depth);
        }
    }
}
