/*
 * Registers scheduled events as a document type. It supplies their interface type, display name,
 * icons, sort weight and resources category, and creates their identifiers, project explorer nodes
 * and modal property editor. It also adds columns to find results and a context menu item that
 * opens the event's microflow.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ScheduledEvents
{
    [Service]
    public class ScheduledEventDocumentType : NamedDocumentTypeWithView<ScheduledEvent>
    {
        public override Type InterfaceType => typeof(IScheduledEvent);
        public override Zenranix.Modeler.Internationalization.LocalizableString Name => "Scheduled event";
        public override System.Drawing.Image Icon => Icons.EventScheduled;
        public override Eto.Drawing.Image EtoIcon => EtoIcons.EventScheduled;
        public override float Weight => 11;
        public override INamedDocumentCategory Category => DocumentTypeRegistry.ResourcesCategory;

        /// <summary>
        /// Identifiers combine the owning module's identifier with the document name.
        /// </summary>
        public override Identifier CreateIdentifier(IModule module, string name)
        {
            return new ScheduledEventIdentifier(module.Identifier, name);
        }

        public override bool EditNewDocument => true;

        protected override ProjectExplorerNode CreateDocumentNode(IExplorerOperations explorerOperations, ScheduledEvent doc, ProjectExplorerTreeInfo info)
        {
            return new ScheduledEventProjectExplorerNode(explorerOperations, doc, info);
        }

        public override bool HasModalEditor => true;

        /// <summary>
        /// The editor wraps a ScheduledEventForm, which validates and applies the edits, in a modal
        /// properties control.
        /// </summary>
        protected override System.Windows.Forms.Control CreateEditor(ScheduledEvent scheduledEvent)
        {
            return new ModalPropertiesEditorControl(scheduledEvent, new ScheduledEventForm(scheduledEvent));
        }

        protected override void CollectFindDocumentColumns(FindDocumentColumnCollector<ScheduledEvent> collector)
        {
            base.CollectFindDocumentColumns(collector);
            // An unset microflow shows as an empty cell. The Start column shows the start
            // date/time followed by the time zone in parentheses.
            collector
                .Column("Microflow", s => s.MicroflowId?.ToString() ?? "")
                .Column("Enabled", s => s.Enabled ? "Yes" : "No")
                .Column("Start", s => $"{s.StartDateTime} ({s.TimeZone})")
                .Column("Repeats", GetRepeatsText);
        }

        /// <summary>
        /// An interval of zero means the event does not repeat, so the text is empty. Otherwise the
        /// enum name is lowercased and pluralized: 5 and Minute give "Every 5 minutes", while 1 and
        /// Minute give "Every 1 minute".
        /// </summary>
        private static string GetRepeatsText(ScheduledEvent s)
        {
            return s.Interval == 0 ? "" : $"Every {s.Interval} {s.IntervalType.ToString().ToLowerInvariant()}" + (s.Interval > 1 ? "s" : "");
        }

        /// <summary>
        /// This explorer node keeps the concrete ScheduledEvent so that its context menu can reach
        /// the linked microflow.
        /// </summary>
        private class ScheduledEventProjectExplorerNode : NamedDocumentNode
        {
            private readonly ScheduledEvent scheduledEvent;
            public ScheduledEventProjectExplorerNode(IExplorerOperations explorerOperations, ScheduledEvent scheduledEvent, ProjectExplorerTreeInfo info) : base(explorerOperations, scheduledEvent, info)
            {
                this.scheduledEvent = scheduledEvent;
            }
            protected override void CollectNamedDocumentContextMenu(IList<MenuItemModel> items)
            {
                base.CollectNamedDocumentContextMenu(items);
                // The microflow shortcut applies to a single event, so when several documents are
                // selected only the base menu items are shown.
                if (explorerOperations.ProjectExplorerManager.MultipleDocumentsSelected)
                {
                    return;
                }
                // The item opens the microflow through DocumentUtil.Edit, and its final argument
                // is whether the event has a microflow set.
                var gotoMicroOpenOrEdit = new ActionMenuItemModel("Go to microflow", () => DocumentUtil.Edit(scheduledEvent.Microflow, default(FocusInfo), false), ImageRegistry.GetEto(typeof(Microflow)), ImageRegistry.Get(typeof(Microflow)), System.Windows.Forms.Keys.None, (scheduledEvent.Microflow != null));
                items.Add(gotoMicroOpenOrEdit);
            }
        }
    }
}
