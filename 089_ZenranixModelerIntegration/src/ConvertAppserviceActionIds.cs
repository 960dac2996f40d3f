/*
 * Converts each app service call action that still holds an old microflow call into a reference to
 * an action of a consumed app service, then makes sure every consumed app service has its actions
 * built. The project is postprocessed first; then each action activity is checked, and the old
 * call's identifier is split into a service name (its parent's name) and an action name. When both
 * resolve, the new action id is set, new parameter mappings are built, and old arguments are
 * copied across by parameter name. Only then is the old call cleared, so calls that cannot be
 * matched keep their old microflow call.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration.AppServices;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.Integration
{
    public class ConvertAppserviceActionIds : OneTimeConversionBase
    {
        /// <summary>
        /// Identifies this one-time conversion by a fixed string.
        /// </summary>
        public override string Name
        {
            get
            {
                return "ConvertAppserviceActionIds";
            }
        }

        public override void Convert(IProject project)
        {
            // Postprocessing runs before any lookups, so the storage objects queried below are in
            // their processed state.
            ProjectUtil.PostprocessProject(project);

            // ToList takes a snapshot, so changes made to the action activities inside the loop do
            // not disturb the enumeration.
            foreach (var actionActivity in project.GetAllStorageObjects<ActionActivity>().ToList())
            {
                var appCall = actionActivity.Action as AppServices.AppServiceCallAction;
                if (appCall != null)
                {
                    var appCallMicro = appCall.OldMicroFlowCall;
                    if (appCallMicro != null)
                    {
                        var id = appCallMicro.MicroflowId;
                        if (id != null)
                        {
                            // The parent of the old microflow id names the consumed app service; a
                            // call is only converted when a service with exactly that name exists,
                            // and the first match wins if names repeat.
                            var consumedAppserviceName = id.ParentId.Name;
                            var consumedAppservices = project.GetAllStorageObjects<ConsumedAppService>().ToList();
                            var consumedAppService = consumedAppservices.FirstOrDefault(c => c.Name == consumedAppserviceName);

                            if (consumedAppService != null)
                            {
                                var actionName = id.Name;
                                // Build the actions
                                consumedAppService.BuildActions();
                                var actionAppservice = consumedAppService.Actions.FirstOrDefault(a => a.Name == actionName);
                                if (actionAppservice != null)
                                {
                                    appCall.AppServiceActionId = actionAppservice.TypedIdentifier;

                                    var actionParametersService = actionAppservice.Parameters.ToList();
                                    // Building the mappings first creates one mapping per
                                    // parameter of the new action, which the loop below then
                                    // fills. Old arguments are matched by parameter name, then by
                                    // the new parameter's typed identifier; old mappings with no
                                    // same-named parameter are dropped.
                                    appCall.BuildParameterMappings();

                                    foreach (var appMapping in appCallMicro.ParameterMappings)
                                    {
                                        var oldParameterId = appMapping.ParameterId;
                                        var parameter = actionParametersService.FirstOrDefault(p => p.Name == oldParameterId.Name);
                                        if (parameter != null)
                                        {
                                            var newParameter = appCall.ParameterMappings.FirstOrDefault(m => m.ParameterId == parameter.TypedIdentifier);
                                            if (newParameter != null)
                                            {
                                                // try to hook up the old argument again
                                                newParameter.Argument = appMapping.Argument;
                                            }
                                        }
                                    }
                                    // Cleared only after a successful match, so a later run would
                                    // not find this call again.
                                    appCall.OldMicroFlowCall = null;
                                }
                            }
                        }
                    }
                }
            }
            // Services that no call referred to may still have an empty action list; it is built
            // here.
            foreach (var consumedAppService in project.GetAllStorageObjects<ConsumedAppService>())
            {
                if (!consumedAppService.Actions.Any())
                {
                    consumedAppService.BuildActions();
                }
            }
            // FixIDs runs last, after all actions and mappings exist.
            foreach (var app in project.GetAllStorageObjects<ConsumedAppService>())
            {
                this.FixIDs(app);
            }
        }
    }
}
