/*
 * Replaces every DynamicText widget in a project with a core Text plugin widget that takes over
 * its identity, visibility settings, content and render mode. Convert finds the widgets,
 * CreatePluginWidget builds each replacement, and FixIDs runs once after all replacements are
 * done.
 */
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.PluginWidgets;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;

namespace Zenranix.Modeler.WebUI.Conversions
{
    internal class DynamicTextToPIW : OneTimeConversionBase
    {
        public override string Name => "DynamicTextToPIW";

        public override void Convert(IProject project)
        {
            // ToList collects all matches before any ReplaceChild call, so the loop does not
            // change containers while the project's objects are still being enumerated.
            project.GetAllStorageObjects<DynamicText>().ToList().ForEach(textWidget =>
            {
                textWidget.Container.ReplaceChild(textWidget, new Forms.Widgets.IWidget[] { CreatePluginWidget(textWidget) });
            });

            FixIDs(project);
        }

        private static PluginWidget CreatePluginWidget(DynamicText dynamicText)
        {
            // The new widget gets the old widget's ID, name, class, style and tab index, and it is
            // created in the same container it replaces.
            PluginWidget newPluginWidget = new PluginWidget(dynamicText.Container, "com.zenranix.widget.core.Text", "", false)
            {
                ID = dynamicText.ID,
                Name = dynamicText.Name,
                Class = dynamicText.Class,
                Style = dynamicText.Style,
                TabIndex = dynamicText.TabIndex,
            };

            // Visibility settings are copied only when they exist, and the copy is owned by the
            // new widget.
            if (dynamicText.ConditionalVisibilitySettings != null)
            {
                newPluginWidget.ConditionalVisibilitySettings =
                    dynamicText.ConditionalVisibilitySettings.MakeCopy(newPluginWidget);
            }

            var captionProperty = new PluginWidgetProperty(newPluginWidget) { Key = "caption" };
            // The text content is copied with the caption property as its owner.
            captionProperty.Value = new DynamicTextValue(captionProperty)
            {
                Value = dynamicText.Content.MakeCopy(captionProperty)
            };
            newPluginWidget.Properties.Add(captionProperty);

            var widthProperty = new PluginWidgetProperty(newPluginWidget) { Key = "renderMode" };
            // The render mode is stored as the lowercase string of the enum value.
            widthProperty.Value = new EnumValue(widthProperty)
            {
                Value = dynamicText.RenderMode.ToLowerString()
            };
            newPluginWidget.Properties.Add(widthProperty);

            return newPluginWidget;
        }

    }
}
