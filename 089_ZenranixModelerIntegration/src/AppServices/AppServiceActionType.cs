/*
 * Presents an app service action as a microflow action type. Name, icon and category are captured
 * when it is constructed, and Create builds an AppServiceCallAction that refers to the action by
 * its identifier.
 */
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MicroFlows.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.AppServices
{
	public class AppServiceActionType : IMicroflowActionType
	{
		public AppServiceActionType(IAppServiceAction appServiceAction, string category)
		{
			AppServiceActionId = appServiceAction.TypedIdentifier;

			// These values are set only here, so a later rename or icon change of the action is
			// not reflected.
			Name = ((INamedObject)appServiceAction).Name;
			Icon = appServiceAction.Image;
			Category = category;
		}

		private Identifier<IAppServiceAction> AppServiceActionId { get; set; }

		#region IMicroflowActionType Members

		public string Name { get; private set; }
		public Image Icon { get; private set; }
		public string Category { get; private set; }

		/// <summary>
		/// App service calls are always reported as allowed in rules.
		/// </summary>
		public bool AllowedInRules { get { return true; } }

		public MicroflowAction Create(MicroFlows.ActionActivity container)
		{
			return new AppServiceCallAction(container, AppServiceActionId);
		}

		#endregion
	}
}
