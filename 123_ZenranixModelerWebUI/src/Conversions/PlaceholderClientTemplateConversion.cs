/*
 * Moves each placeholder widget's old plain text into a client template: every
 * AttributeWidgetWithPlaceholder gets a new ClientTemplate owned by that widget and seeded with
 * OldPlaceholderText, and FixIDs then runs on the widget.
 */
using System;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;

namespace Zenranix.Modeler.WebUI.Conversions
{
    public class PlaceholderClientTemplateConversion : OneTimeConversionBase
    {
        public override String Name
        {
            get { return "PlaceholderClientTemplateConversion"; }
        }

        public override void Convert(IProject project)
        {
            EnumerableUtil.ForEach(project.GetAllStorageObjects<AttributeWidgetWithPlaceholder>(),
                   widget =>
                   {
                       // No widget is filtered out, so any template already set is replaced.
                       widget.PlaceholderTemplate = new ClientTemplate(widget).WithTemplate(widget.OldPlaceholderText);
                       FixIDs(widget);
                   });
        }
    }
}
