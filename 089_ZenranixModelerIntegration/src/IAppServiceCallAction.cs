/*
 * Defines the state values and the contract for a microflow action that calls an app service
 * action. The state tells whether the call is valid or what it lacks: no action, a removed action
 * or a removed service. The interface exposes the called action's id, its consumed app service,
 * the parameter mappings, the option to store the result in a variable, and a way to open the
 * service.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Common;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
    public enum AppServiceCallActionState
    {
        Valid,
        NoAction,
        ActionRemoved,
        ServiceRemoved
    }

    public interface IAppServiceCallAction : IMicroflowAction
    {
        IEnumerable<AppServiceActionParameterMapping> ParameterMappings { get; }

        bool UseVariable { get; set; }

        bool CanUseVariable { get; }

        string VariableDataTypeAsString { get; }

        AppServiceActionIdentifier AppServiceActionId { get; }

        /// <summary>
        /// Unlike ParameterMappings, which is a plain enumerable, this list is an UndoAwareList.
        /// </summary>
        UndoAwareList<AppServiceActionParameterMapping> DbParameterMappings { get; }

        bool CanShowAppService { get; }

        string Description { get; }

        IConsumedAppService AppService { get; }

        AppServiceCallActionState State { get; }

        void OpenAppService();
    }
}
