/*
 * Holds a toolbar label's text and keeps its automation id in step with it.
 */
using Zenranix.Modeler.Controls.UIAutomation;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.ToolBar.ViewModels
{
    public class LabelViewModel : ToolBarItemViewModel
    {
        private LocalizableString text;

        public LabelViewModel(LocalizableString text)
        {
            this.text = text;
        }

        public LocalizableString Text
        {
            get => text;
            set
            {
                // Only a change made through the setter updates AutomationId; the constructor
                // writes the field directly, so no id is set at construction.
                if (SetField(ref text, value))
                    AutomationId = text.OriginalValue.GetAutomationId("label");
            }
        }
    }
}
