/*
 * Converts legacy on-change, on-enter and on-leave microflow settings on attribute widgets,
 * selectors and reference set selectors into CallMicroflowClientAction objects. For each widget, a
 * setting that names a microflow becomes the matching action, and the old setting is then cleared.
 * FixIDs is called once per widget after its changes.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ReferenceSetSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.ReferenceSelectors;
using Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.ReferenceSelectors;

namespace Zenranix.Modeler.WebUI.Conversions
{
    public class EventToActionConversion : OneTimeConversionBase
    {
        public override string Name => nameof(EventToActionConversion);

        public override void Convert(IProject project)
        {
            foreach (var widget in project.GetAllStorageObjects<AttributeWidget>())
            {
                // The action is built from the old settings before they are nulled below, so this
                // must come first; a setting with no microflow id produces no action and is simply
                // dropped.
                if (widget.OldOnChangeMicroflowSettings?.MicroflowId != null)
                    widget.OnChangeAction = new Forms.Actions.CallMicroflowClientAction(widget, widget.OldOnChangeMicroflowSettings);
                if (widget.OldOnEnterMicroflowSettings?.MicroflowId != null)
                    widget.OnEnterAction = new Forms.Actions.CallMicroflowClientAction(widget, widget.OldOnEnterMicroflowSettings);
                if (widget.OldOnLeaveMicroflowSettings?.MicroflowId != null)
                    widget.OnLeaveAction = new Forms.Actions.CallMicroflowClientAction(widget, widget.OldOnLeaveMicroflowSettings);
                // Cleared for every widget, whether or not an action was created, so a later pass
                // over the same widget finds nothing to convert.
                widget.OldOnChangeMicroflowSettings = null;
                widget.OldOnEnterMicroflowSettings = null;
                widget.OldOnLeaveMicroflowSettings = null;

                base.FixIDs(widget);
            }

            // Selectors and reference set selectors only carry an on-change setting, so only that
            // one is converted.
            foreach (var widget in project.GetAllStorageObjects<SelectorBase>())
            {
                if (widget.OldOnChangeMicroflowSettings?.MicroflowId != null)
                    widget.OnChangeAction = new Forms.Actions.CallMicroflowClientAction(widget, widget.OldOnChangeMicroflowSettings);
                widget.OldOnChangeMicroflowSettings = null;

                base.FixIDs(widget);
            }

            foreach (var widget in project.GetAllStorageObjects<ReferenceSetSelector>())
            {
                if (widget.OldOnChangeMicroflowSettings?.MicroflowId != null)
                    widget.OnChangeAction = new Forms.Actions.CallMicroflowClientAction(widget, widget.OldOnChangeMicroflowSettings);
                widget.OldOnChangeMicroflowSettings = null;

                base.FixIDs(widget);
            }
        }
    }
}
