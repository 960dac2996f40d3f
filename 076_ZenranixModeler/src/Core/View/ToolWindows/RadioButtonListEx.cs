/*
 * Radio button list that, once loaded, disables each button whose item's Tag appears in the view
 * model's DisabledValues; it expects Content to be a container holding only RadioButtons tagged
 * with ListItems.
 */
using Eto.Forms;
using System;
using System.Linq;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    class RadioButtonListEx : RadioButtonList
    {
        public RadioButtonListEx(PropertiesPropertyRadioButtonViewModel viewModel)
        {
            LoadComplete += (_, _) =>
            {
                foreach (var radioButton in ((Container)Content).Controls.Cast<RadioButton>())
                {
                    radioButton.Enabled = !viewModel.DisabledValues.Contains(((ListItem)radioButton.Tag).Tag);
                }
            };
        }
    }
}
