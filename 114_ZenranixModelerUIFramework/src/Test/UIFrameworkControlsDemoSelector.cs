/*
 * Builds a demo page with a text box and three selectors for DemoClass values, each bound to its
 * own property. Every selector uses Select, which ignores the current value and wraps a fresh
 * random DemoClass in a SelectorResult. Two selectors add a show callback that opens an info
 * dialog with the selected value's caption. A button resets all three selections to null.
 */
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Test;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.Test
{
    public class UIFrameworkControlsDemoSelector : IComponentTest
    {
        private string Text { get; set; } = "This is a text";

        /// <summary>
        /// Starts as null, unlike the other two, which start with a random value.
        /// </summary>
        private DemoClass SelectedClass1 { get; set; }
        private DemoClass SelectedClass2 { get; set; } = DemoClass.Random();
        private DemoClass SelectedClass3 { get; set; } = DemoClass.Random();

        private static SelectorResult<DemoClass> Select(DemoClass demoClass)
        {
            return SelectorResult.New(DemoClass.Random());
        }

        public void CollectControls(IGroup grp)
        {
            grp.AddTextBox("This is a TextBox")
                .Get(() => Text)
                .Set(v => Text = v);

            grp.AddSelector<DemoClass>("Select random value", Select)
                .Get(() => SelectedClass1)
                .Set(v => SelectedClass1 = v);

            grp.AddSelector<DemoClass>(
                    "With show button",
                    Select,
                    demoClass => DialogsServiceLocator.ObsoleteInstance.Info(
                        Localizations.NotI18n("The selected value is: " + demoClass.Caption)))
                .Get(() => SelectedClass2)
                .Set(v => SelectedClass2 = v);

            // Same selector and show callback as the previous one, with Editable(false) added.
            grp.AddSelector<DemoClass>(
                    "Not editable",
                    Select,
                    demoClass => DialogsServiceLocator.ObsoleteInstance.Info(
                        Localizations.NotI18n("The selected value is: " + demoClass.Caption)))
                .Get(() => SelectedClass3)
                .Set(v => SelectedClass3 = v)
                .Editable(false);

            grp.AddButton(@"Clear Selections", ClearSelection);
        }

        private void ClearSelection()
        {
            SelectedClass1 = null;
            SelectedClass2 = null;
            SelectedClass3 = null;
        }
    }
}
