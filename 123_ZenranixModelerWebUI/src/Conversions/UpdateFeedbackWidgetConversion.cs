/*
 * One-time conversion that sets FeedbackWidgetUpdated in the Web UI settings when no custom widget
 * in the project has the widget ID "SprintrFeedbackWidget.SprintrFeedback".
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.WebUI.Conversions
{
    internal class UpdateFeedbackWidgetConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "UpdateFeedbackWidgetConversion"; }
        }

        public override void Convert(IProject project)
        {
            // All returns true for an empty sequence, so a project with no custom widgets also
            // gets the flag. If any widget matches, the flag is left as it was.
            var checkTask = project.GetAllStorageObjects<CustomWidget>().All(cw => cw.Type.WidgetId != "SprintrFeedbackWidget.SprintrFeedback");
            if (checkTask)
            {
                project.Settings.GetWebUIPart().FeedbackWidgetUpdated = true;   
            }
        }
    }
}
