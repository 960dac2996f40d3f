/*
 * Shows a four-page tab control in which pages 1 and 4 let the user append and remove text labels,
 * each page keeping them in its own TabControlDemoModel. The add and remove buttons only change
 * the model's DynamicLabels list. Labels are created from that list by the loop at the end of each
 * page when CollectControls runs, so a change shows only when controls are collected again. Pages
 * 2 and 3 hold fixed content.
 */
using System.Linq;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework.Test
{
    public class UIFrameworkTabControlDemo: DefaultFormSpec
    {
        public override string Title => Localizations.NotI18n("UIFramework Tab Control Demo");

        /// <summary>
        /// Two separate models keep the label lists of pages 1 and 4 independent.
        /// </summary>
        private readonly TabControlDemoModel model1;
        private readonly TabControlDemoModel model4;

        public UIFrameworkTabControlDemo()
        {
            model1 = new TabControlDemoModel();
            model4 = new TabControlDemoModel();
        }
        
        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var tabs = grp.AddTabControl();
            var tab1 = tabs.AddTabPage(Localizations.NotI18n("Tab1"));
            tab1.AddLabel(Localizations.NotI18n("Use the buttons below to add and remove labels from this page."), 0, false);
            var grp2 = tab1.AddTable();
            // A random demo object supplies the text; a null Caption is stored as an empty string.
            grp2.AddColumn(ColumnWidth.AutoExpand).AddButton(Localizations.NotI18n("Add new label"), () => model1.DynamicLabels.Add(DemoClass.Random().Caption ?? ""));
            grp2.AddSpacing();
            grp2.AddColumn(ColumnWidth.AutoExpand).AddButton(Localizations.NotI18n("Remove label"), () =>
            {
                // Guards the empty list, where First would throw; otherwise the first label in the
                // list is removed.
                if (model1.DynamicLabels.Any())
                {
                    model1.DynamicLabels.Remove(model1.DynamicLabels.First());
                }
            });
            foreach (var s in model1.DynamicLabels)
            {
                tab1.AddLabel(s, 0, false);
            }

            var tab2 = tabs.AddTabPage(Localizations.NotI18n("Tab2"));
            tab2.AddLabel(Localizations.NotI18n("This is tab page 2"), 0, false);
            // Shows the constant text Textbox with no label and cannot be edited.
            tab2.AddTextBox(Localizations.NotI18n("Textbox")).Get(()=> "Textbox").ShowLabel(false).Editable(false);
            tab2.AddButton(Localizations.NotI18n("Button 1"), () => { });
            tab2.AddLabel(Localizations.NotI18n("Label 1"));
            tab2.AddButton(Localizations.NotI18n("Button 2"), () => { });
            tab2.AddLabel(Localizations.NotI18n("Label 2"));

            var tab3 = tabs.AddTabPage(Localizations.NotI18n("Tab3"));
            tab3.AddLabel(Localizations.NotI18n("This is tab page 3"), 0, false);

            var tab4 = tabs.AddTabPage(Localizations.NotI18n("Tab4"));
            tab4.AddLabel(Localizations.NotI18n("Use the buttons below to add and remove labels from this page."), 0, false);
            var grp4 = tab4.AddTable();
            grp4.AddColumn(ColumnWidth.AutoExpand).AddButton(Localizations.NotI18n("Add new label"), () => model4.DynamicLabels.Add(DemoClass.Random().Caption ?? ""));
            grp4.AddSpacing();
            grp4.AddColumn(ColumnWidth.AutoExpand).AddButton(Localizations.NotI18n("Remove label"), () =>
            {
                if (model4.DynamicLabels.Any())
                {
                    model4.DynamicLabels.Remove(model4.DynamicLabels.First());
                }
            });
            foreach (var s in model4.DynamicLabels)
            {
                tab4.AddLabel(s, 0, false);
            }

        }
    }
}
