/*
 * Supplies the icons for scheduled event documents and opens them in a modal ScheduledEventForm.
 * The form is wrapped in a ModalPropertiesEditorControl.
 */
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.ScheduledEvents;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ModalEditors
{
    /// <summary>
    /// Provides a view for a scheduled event with a modal form.
    /// </summary>
    [Service]
    public class ScheduledEventViewProvider : DocumentViewProviderBase<ScheduledEvent>
    {
        /// <summary>
        /// Two icon properties are needed because callers may ask for a System.Drawing image or an
        /// Eto image.
        /// </summary>
        public override System.Drawing.Image Icon
        {
            get
            {
                return Icons.EventScheduled;
            }
        }

        public override Image EtoIcon
        {
            get
            {
                return EtoIcons.EventScheduled;
            }
        }

        public override bool HasModalEditor
        {
            get { return true; }
        }

        protected override ModalEditorControl CreateModalEditor(ScheduledEvent scheduledEvent, FocusInfo focusInfo, bool isNew = false)
        {
            // The form and its wrapper are both created from the same event on each call, so no
            // editor state carries over between openings.
            return new ModalPropertiesEditorControl(scheduledEvent, new ScheduledEventForm(scheduledEvent));
        }
    }
}
