/*
 * Describes the modal properties dialog for a scheduled event, with Common, Execution and Timing
 * groups. Documentation, microflow, enabled flag, start, time zone, interval and interval type are
 * bound straight to the event. The name and the repeat choice are held in fields and only applied
 * or enforced in BeforeCommit, which validates everything before renaming.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.ScheduledEvents
{
    public class ScheduledEventForm : DocumentObjectModalPropertiesSpec<ScheduledEvent>
    {
        /// <summary>
        /// This value is not stored on the event. The constructor derives it from Interval &gt; 0,
        /// and on commit it is turned back into Interval and IntervalType.
        /// </summary>
        private bool repeat;
        /// <summary>
        /// The edited name is kept apart from the event, so a rejected name never renames the
        /// document.
        /// </summary>
        private string name;

        public override string Title => $"Scheduled Event '{Element?.Name}'";

        public ScheduledEventForm(ScheduledEvent scheduledEvent) : base(scheduledEvent)
        {
            repeat = scheduledEvent.Interval > 0;
            name = scheduledEvent.Name;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkControl control)
        {
            AddCommonGroup(grp);
            AddExecutionGroup(grp);
            AddTimingGroup(grp);
        }

        private void AddCommonGroup(IGroup grp)
        {
            var commonGroup = grp.AddGroupBox("Common");
            commonGroup.AddTextBox("Name", null, true)
                .Get(() => name)
                .Set(v => name = v);
            commonGroup.AddMultilineTextBox("Documentation", 6)
                .Get(() => Element.Documentation)
                .Set(v => Element.Documentation = v);
        }

        private void AddExecutionGroup(IGroup grp)
        {
            var grpExecution = grp.AddGroupBox("Execution");
            grpExecution.AddIdentifierSelector<MicroflowIdentifier, IMicroflow>(Element, "Microflow",
                currentMicroflow => CommonSelectors.SelectMicroflow(Element, currentMicroflow, new List<NameAndType>(), DataType.Void, ModuleCategory.SystemAndAppStoreAndUser))
                .Get(() => Element.MicroflowId)
                .Set(v => Element.MicroflowId = v);
            grpExecution.AddRadioButtonsBool("Enabled", "Yes", "No")
                .Get(() => Element.Enabled)
                .Set(v => Element.Enabled = v);
            grpExecution.AddLabel("Only applicable when running locally from the Modeler or Eclipse").IndentControlMargin();
        }

        private void AddTimingGroup(IGroup grp)
        {
            var grpTiming = grp.AddGroupBox("Timing");
            grpTiming.AddFormControl("Start date/time", new DateTimeEditController())
                .Get(() => Element.StartDateTime)
                .Set(v => Element.StartDateTime = DateUtils.WithUtcKind(v));
            grpTiming.AddRadioButtonsEnum<TimeZoneEnum>("Time zone", false)
                .Get(() => Element.TimeZone)
                .Set(v => Element.TimeZone = v)
                .ShowLabel(false)
                .IndentControlMargin();
            grpTiming.AddRadioButtonsBool("Repeat", "Yes", "No")
                .Get(() => repeat)
                .Set(v => repeat = v);
            // The interval accepts 0 up to int.MaxValue in steps of 1. Editability is given the
            // value of repeat at the time the controls are collected.
            grpTiming.AddNumericUpDown("Interval", 0, int.MaxValue, 1)
                .Get(() => Element.Interval)
                .Set(v => Element.Interval = v)
                .Editable(repeat);
            grpTiming.AddComboBoxEnum<IntervalType>("Interval type")
                .Get(() => Element.IntervalType)
                .Set(v => Element.IntervalType = v)
                .Editable(repeat);
        }

        /// <summary>
        /// The steps run in order, and any failure returns false: base checks, a check-only rename
        /// with the trimmed name, a required microflow, and a positive interval when repeating. The
        /// real rename comes last, so nothing is renamed when a later check fails.
        /// </summary>
        public override bool BeforeCommit()
        {
            if (!base.BeforeCommit())
            {
                return false;
            }

            var name = this.name.Trim();

            if (!Element.Rename(ActionMode.Check, name, true))
            {
                return false;
            }

            if (Element.MicroflowId == null)
            {
                Dialogs.Error("Please select a microflow.");
                return false;
            }

            // With repeat on, an interval of 0 is rejected. With repeat off, any interval typed in
            // is discarded and the fields reset to 0 minutes, which is what marks an event as
            // non-repeating.
            if (repeat)
            {
                if (Element.Interval == 0)
                {
                    Dialogs.Error("The interval should be a number greater than zero.");
                    return false;
                }
            }
            else
            {
                Element.Interval = 0;
                Element.IntervalType = IntervalType.Minute;
            }

            Element.Rename(ActionMode.Do, name, true);

            return true;
        }
    }
}
