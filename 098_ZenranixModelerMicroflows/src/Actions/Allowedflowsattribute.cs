/*
 * Records which kinds of flow a microflow action class may be used in, and checks an action
 * against the flow that holds it. GetAllowedFlows reads the attribute from the action's runtime
 * type. IsActionAllowed then tests the flag that matches the holding flow's type.
 */
using System;

using RestSharp.Extensions;

namespace Zenranix.Modeler.Microflows.Actions
{
    public class AllowedFlowsAttribute : Attribute
    {
        private readonly AllowedIn allowedIn;

        public AllowedFlowsAttribute(AllowedIn allowedIn)
        {
            this.allowedIn = allowedIn;
        }

        public static AllowedIn GetAllowedFlows(Type actionType)
        {
            var allowAction = actionType.GetAttribute<AllowedFlowsAttribute>();
            // A class without the attribute is allowed in rules and microflows but not in
            // nanoflows.
            return allowAction?.allowedIn ?? AllowedIn.Rules | AllowedIn.Microflows;
        }

        public static bool IsActionAllowed(MicroflowAction action)
        {
            if (action is null)
            {
                // A null action counts as allowed.
                return true;
            }

            AllowedIn allowedFlows = GetAllowedFlows(action.GetType());
            MicroflowBase microflow = action.GetMicroflow();
            // A flow of any other type, or no flow at all, gives false.
            return microflow switch
            {
                Microflow _ => allowedFlows.HasFlag(AllowedIn.Microflows),
                Rule _ => allowedFlows.HasFlag(AllowedIn.Rules),
                Nanoflow _ => allowedFlows.HasFlag(AllowedIn.Nanoflows),
                _ => false
            };
        }
    }
}
