/*
 * Provides shared entity identifiers for the workflow system entities. Each one is built from a
 * "System."-prefixed string by EntityIdentifier.FromString once, during static initialization, and
 * is then read through readonly fields.
 */
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Workflows
{
    public static class SystemModuleIdentifiers
    {
        /// <summary>
        /// The field names end in Instance, but the strings do not carry that suffix, for example
        /// "System.Workflow".
        /// </summary>
        public static readonly EntityIdentifier WorkflowInstance = EntityIdentifier.FromString("System.Workflow");
        public static readonly EntityIdentifier WorkflowDefinition = EntityIdentifier.FromString("System.WorkflowDefinition");
        public static readonly EntityIdentifier WorkflowContextInstance = EntityIdentifier.FromString("System.WorkflowContext");
        public static readonly EntityIdentifier WorkflowActivityInstance = EntityIdentifier.FromString("System.WorkflowActivity");
        public static readonly EntityIdentifier WorkflowTaskInstance = EntityIdentifier.FromString("System.WorkflowTask");
        public static readonly EntityIdentifier UserTaskInstance = EntityIdentifier.FromString("System.UserTask");
        public static readonly EntityIdentifier SystemTaskInstance = EntityIdentifier.FromString("System.SystemTask");
    }
}
