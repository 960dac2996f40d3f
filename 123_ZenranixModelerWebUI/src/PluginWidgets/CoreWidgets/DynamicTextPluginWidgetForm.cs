/*
 * Builds the properties panel for a dynamic-text plugin widget: an editor for the widget's caption
 * client template, then a combo box for its render mode. The caption template is read once in the
 * constructor and handed to a ClientTemplateFormPart, which adds its own controls to the general
 * group. The render-mode choices come from the widget type's enum property definition, and the
 * combo box reads and writes the widget's renderMode value directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;

namespace Zenranix.Modeler.WebUI.PluginWidgets.CoreWidgets
{
    public class DynamicTextPluginWidgetForm : ConditionallyVisibleWidgetForm<PluginWidget, DynamicTextPluginWidgetView>
    {
        private readonly ClientTemplateFormPart clientTemplateFormPart;

        public DynamicTextPluginWidgetForm(DynamicTextPluginWidgetView view) : base(view)
        {
            ClientTemplate clientTemplate = Element.GetPropertyValue<DynamicTextValue>("caption").Value;
            clientTemplateFormPart = new ClientTemplateFormPart(clientTemplate, true);
        }

        protected override void CollectGeneralControls(IGroup group)
        {
            clientTemplateFormPart.CollectControls(group);
            
            List<PropertyTypes.EnumTypeItem> renderModeItems = Element.Type.GetPropertyType<PropertyTypes.EnumType>("renderMode").Items.ToList();
            IEnumerable<string> keys = renderModeItems.Select(value => value.Key);
            EnumValue renderMode = Element.GetPropertyValue<EnumValue>("renderMode");
            group.AddComboBox("Render mode", keys, key => renderModeItems.First(value => value.Key == key).DisplayValue)
                .Get(() => renderMode.Value).Set(v => renderMode.Value = v)
                .DefaultValue(renderModeItems.First().Key);
        }
    }
}
