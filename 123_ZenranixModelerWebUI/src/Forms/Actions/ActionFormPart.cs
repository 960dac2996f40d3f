using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    /// <summary>
    /// The part of a widget's form for one of its actions ("On click", "On change", ...): which
    /// action runs, chosen among the registered action kinds, then that action's own settings.
    /// </summary>
    public class ActionFormPart
    {
        private readonly Pointer<ClientAction> action;
        [CanBeNull]
        private readonly Func<IActionFormPartProvider, bool> isOffered;

        /// <param name="action">Reads and writes the action on its element.</param>
        /// <param name="isOffered">Which action kinds are offered; all available ones without it.</param>
        public ActionFormPart(Pointer<ClientAction> action, [CanBeNull] Func<IActionFormPartProvider, bool> isOffered = null)
        {
            this.action = action;
            this.isOffered = isOffered;
        }

        /// <param name="grp">The group the controls go in.</param>
        /// <param name="showDisabledDuringAction">Adds the choice to disable the widget while the action runs (buttons).</param>
        public void CollectControls(IGroup grp, bool showDisabledDuringAction = false)
        {
            var current = action.Get();
            if (current == null)
            {
                return;
            }

            var container = current.Container;
            var config = container.GetActionConfig(current);
            var providers = ClientActionUtil.GetProviders().Where(p => isOffered == null || isOffered(p)).ToList();

            grp.AddComboBox(config.ActionName.ToString(), providers, p => Description.Type(p.ActionType))
                .Get(() => ClientActionUtil.GetProvider(action.Get()))
                .Set(provider => ClientActionUtil.SetAction(action, provider, container));

            ClientActionUtil.GetProvider(current)?.CreateFromPart(current).CollectControls(grp);

            if (showDisabledDuringAction)
            {
                grp.AddCheckBox("Disabled during action")
                    .Get(() => action.Get().DisabledDuringExecution)
                    .Set(v => action.Get().DisabledDuringExecution = v);
            }
        }
    }
}
