/*
 * Lets a view edit a 'call App Service' action through its own state instead of writing to the
 * action directly. The constructor pulls the action's variable settings and parameter mappings
 * into this object, and UpdateObjectFromModel writes them back. Each declared parameter of the
 * chosen app service action is paired with its mapping by identifier, and each mapping passes
 * through AsCopy before it is paired. Loading, storing and editing an argument each run inside
 * UndoManager.Do on the action under the same edit label.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.AppServices
{
    public class AppServiceCallActionViewModel : IViewModel
    {
        /// <summary>
        /// Each pair is one parameter of the chosen app service action and its mapping.
        /// BuildParameters rebuilds the list, and StoreParameters reads the mapping half back out.
        /// </summary>
        private readonly List<Tuple<IAppServiceActionParameter, IAppServiceActionParameterMapping>> parameters;

        public AppServiceCallActionViewModel(IAppServiceCallAction appServiceCallAction)
        {
            AppServiceCallAction = appServiceCallAction;
            parameters = new List<Tuple<IAppServiceActionParameter, IAppServiceActionParameterMapping>> ();

            // Loads right away, so Parameters and the variable fields show the action's state as
            // soon as the object exists.
            UpdateModelFromObject();
        }

        public IAppServiceCallAction AppServiceCallAction { get; private set; }

        public bool UseVariable { get; set; }
        public string VariableName { get; set; }

        public Common.DataType VariableDataType
        {
            get
            {
                return AppServiceCallAction.VariableDataType;
            }
        }
        public bool CanUseVariable
        {
            get
            {
                // Only value data types can be kept in a variable. For any other type, UseVariable
                // has no effect on whether a name is required.
                return VariableDataType.IsValue;
            }
        }
        public bool IsVariableNameRequired
        {
            get
            { 
                // For example, UseVariable set to true with a non-value data type gives false
                // here, so no variable name is demanded.
                return CanUseVariable && UseVariable;
            }
        }
        public string VariableDataTypeAsString
        {
            get
            {
                return VariableDataType.ToString();
            }
        }

        public IEnumerable<Tuple<IAppServiceActionParameter, IAppServiceActionParameterMapping>> Parameters
        {
            get
            {
                return parameters;
            }
        }

        public void SetArgument(IAppServiceActionParameterMapping parameterMapping, Zenranix.Modeler.Microflows.Expressions.MicroflowExpression argument)
        {
            // The mapping passed in is normally one of the Item2 values from Parameters, so the
            // change lands on the paired mapping and is recorded as undoable.
            UndoManager.Do(AppServiceCallAction, "edit 'call App Service' action", () => parameterMapping.Argument = argument);
        }

        public void UpdateModelFromObject()
        {
            UndoManager.Do(AppServiceCallAction, "edit 'call App Service' action", () => 
            {
                UseVariable = AppServiceCallAction.UseVariable;
                VariableName = AppServiceCallAction.VariableName;

                BuildParameters();
            });
        }

        public void UpdateObjectFromModel()
        {
            UndoManager.Do(AppServiceCallAction, "edit 'call App Service' action", () =>
            {
                AppServiceCallAction.UseVariable = UseVariable;
                AppServiceCallAction.VariableName = VariableName;

                StoreParameters();
            });
        }

        private void BuildParameters()
        {
            // Clearing first means a reload doesn't duplicate pairs. It also means an action with
            // no app service action ends up with an empty list.
            parameters.Clear();

            IAppServiceAction appServiceAction = AppServiceCallAction.AppServiceAction;
            if (appServiceAction == null)
                return;

            // Runs before the join below, which then reads the action's ParameterMappings as they
            // stand after this call.
            AppServiceCallAction.BuildParameterMappings();

            //join the existing operation parameter mappings with the parameters of the chosen operation 
            var parameterItems = appServiceAction.Parameters
                .Join(AppServiceCallAction.ParameterMappings, 
                    parameter => parameter.TypedIdentifier, 
                    parameterMapping => parameterMapping.ParameterId,
                    (parameter, parameterMapping) => new { Parameter = parameter, ParameterMapping = parameterMapping.AsCopy() });

            // The inner join keeps only parameters whose TypedIdentifier matches a mapping's
            // ParameterId. Unmatched parameters and unmatched mappings are both dropped, and the
            // pairs follow the order of appServiceAction.Parameters.
            foreach (var parameterItem in parameterItems)
            {
                parameters.Add(new Tuple<IAppServiceActionParameter, IAppServiceActionParameterMapping>(parameterItem.Parameter, parameterItem.ParameterMapping));
            }
        }

        private void StoreParameters()
        {
            // Only the mapping half is written back, in the order of Parameters. Mappings dropped
            // by the join in BuildParameters are not passed to SetParameterMappings.
            IEnumerable<IAppServiceActionParameterMapping> operationParameters = parameters.Select(p => p.Item2);

            AppServiceCallAction.SetParameterMappings(operationParameters);
        }
    }
}
