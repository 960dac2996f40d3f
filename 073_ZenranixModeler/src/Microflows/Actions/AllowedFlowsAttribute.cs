/*
 * Records, per action class, which kinds of flow may contain that action, and checks a given
 * action against the kind of flow that holds it.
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
			// With no attribute on the type, the action counts as allowed in microflows and rules
			// but not in nanoflows.
			return actionType.GetAttribute<AllowedFlowsAttribute>()?.allowedIn
				?? (AllowedIn.Microflows | AllowedIn.Rules);
		}

		public static bool IsActionAllowed(MicroflowAction action)
		{
			// A missing action is treated as allowed.
			if (action == null)
				return true;

			AllowedIn allowedIn = GetAllowedFlows(action.GetType());
			MicroflowBase microflow = action.GetMicroflow();

			switch (microflow)
			{
				case Microflow mf: return allowedIn.HasFlag(AllowedIn.Microflows);
				case Rule rule: return allowedIn.HasFlag(AllowedIn.Rules);
				case Nanoflow nanoflow: return allowedIn.HasFlag(AllowedIn.Nanoflows);
				// Any other flow type is treated as not allowed.
				default: return false;
			}
		}
	}
}
