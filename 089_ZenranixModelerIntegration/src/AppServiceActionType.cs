/*
 * Exposes one app service action as an entry in the microflow action list. The constructor
 * captures the action's identifier, name, image and category, and Create later builds a call
 * action that refers back to the action by identifier only.
 */
namespace Zenranix.Modeler.Integration
{
    using System;
    using System.Drawing;
    using Zenranix.Modeler.Microflows;
    using Zenranix.Modeler.Microflows.Actions;

    public class AppServiceActionType : IMicroflowActionType
    {
        public AppServiceActionType(IAppServiceAction appServiceAction, string category)
        {
            // The cast requires the action's identifier to be an AppServiceActionIdentifier; any
            // other identifier type throws InvalidCastException here.
            this.AppServiceActionId = (AppServiceActionIdentifier)appServiceAction.Identifier;
            this.Name = appServiceAction.Name;
            this.CustomIcon = appServiceAction.Image;
            this.Category = category;
        }

        private AppServiceActionIdentifier AppServiceActionId { get; }

        public string Name { get; }

        public Image CustomIcon { get; }
        public Eto.Drawing.Image CustomEtoIcon { get; }

        public string Category { get; }

        public AllowedIn AllowedIn => AllowedIn.Microflows;

        public Type ActionType => typeof(AppServiceCallAction);

        public MicroflowAction Create(ActionActivity container)
        {
            // Only the identifier is passed on, so the new action holds no reference to the action
            // object seen at construction.
            return new AppServiceCallAction(container, this.AppServiceActionId);
        }
    }
}
