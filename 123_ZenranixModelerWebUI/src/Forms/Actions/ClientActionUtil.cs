using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    /// <summary>
    /// The page editor's handling of a widget's action: the action kinds (one registered
    /// IActionFormPartProvider each), the tasks that change the action, and the action a dropped
    /// document gives.
    /// </summary>
    public static class ClientActionUtil
    {
        /// <summary>
        /// The available action kinds, lightest first.
        /// </summary>
        public static IEnumerable<IActionFormPartProvider> GetProviders()
        {
            return ServiceLocator.ResolveAll<IActionFormPartProvider>()
                .Where(p => p.IsAvailable)
                .OrderBy(p => p.Weight);
        }

        [CanBeNull]
        public static IActionFormPartProvider GetProvider([CanBeNull] ClientAction action)
        {
            return action == null ? null : GetProviders().FirstOrDefault(p => p.ActionType == action.GetType());
        }

        /// <summary>
        /// Gives the element a new action of the provider's kind (nothing when it has that kind
        /// already); when the new action's first settings are cancelled, nothing changes.
        /// </summary>
        public static void SetAction(Pointer<ClientAction> pointer, [CanBeNull] IActionFormPartProvider provider, IActionContainer container)
        {
            if (provider == null || provider.ActionType == pointer.Get()?.GetType())
            {
                return;
            }

            UndoManager.DoConditionally(container, Localizations.I18n("set action"), () =>
            {
                var newAction = provider.CreateAction(container);
                pointer.Set(newAction);
                return provider.OnEnter(newAction);
            });
        }

        /// <summary>
        /// Registers a task per action kind that sets the action (the current kind checked), under
        /// a menu named after the action unless omitActionName is set, then the current action's
        /// own tasks.
        /// </summary>
        public static void RegisterTasks(TaskRegistry registry, Pointer<ClientAction> pointer, bool omitActionName)
        {
            var current = pointer.Get();
            if (current == null)
            {
                return;
            }

            var container = current.Container;
            var menu = omitActionName ? registry : registry.RegisterMenu("", container.GetActionConfig(current).ActionName);
            foreach (var provider in GetProviders())
            {
                var p = provider;
                menu.RegisterToggleAction(Localizations.NotI18n(Description.Type(p.ActionType)),
                    () => SetAction(pointer, p, container), p.ActionType == current.GetType());
            }

            GetProvider(current)?.RegisterTasks(registry, current, omitActionName);
        }

        /// <summary>
        /// The action a document dropped on the element gives: a microflow or nanoflow is called,
        /// a page is opened; null for anything else.
        /// </summary>
        [CanBeNull]
        public static ClientAction CreateActionFrom(IActionContainer container, object dropped)
        {
            switch (dropped)
            {
                case Microflow microflow:
                    return new CallMicroflowClientAction(container, microflow.Identifier);
                case Nanoflow nanoflow:
                    return new CallNanoflowClientAction(container, nanoflow.Identifier);
                case Page page:
                    return new OpenPageClientAction(container, page.Identifier);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Asks for the entity (path) of a new create-object action and sets it; no value when
        /// the choice is cancelled.
        /// </summary>
        public static SelectorResult<EntityPath> SelectAndSetEntityPath(CreateObjectClientAction action)
        {
            return CreateObjectClientActionFormPart.SelectAndSetEntityPath(action);
        }
    }
}
