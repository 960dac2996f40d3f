/*
 * Builds a tab control whose first page, "Dynamic", lists labels from the model, followed by one
 * page per caption in model.TabsList. The buttons change only the model, adding or removing labels
 * and tab captions, and the pages change when the controls are collected again. Because the
 * Dynamic page occupies index 0, tab page indexes are one higher than TabsList indexes.
 */
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.Test
{
    public class UIFrameworkControlsDemoTabControl : IComponentTest
    {
        private readonly TabControlDemoModel model = new TabControlDemoModel();

        public void CollectControls(IGroup grp)
        {
            var childTabControl = grp.AddTabControl();

            var dynamicTabPage = childTabControl.AddTabPage("Dynamic");
            dynamicTabPage.AddLabel("Use this tab to check how the tab control size changes as we add more controls to the tab page.");

            // row with buttons to add/remove the label dynamically
            var dynamicButtonRow = dynamicTabPage.AddTable();
            // A random caption can be null, so an empty string is used in its place.
            dynamicButtonRow.AddColumn().AddButton(@"Add new label", () => { model.DynamicLabels.Add(DemoClass.Random().Caption ?? ""); });
            dynamicButtonRow.AddColumn(ColumnWidth.ControlMargin);
            dynamicButtonRow.AddColumn().AddButton(@"Remove label", () =>
            {
                // First() throws on an empty list, so removal is skipped when there are no labels;
                // otherwise the oldest label is removed.
                if (model.DynamicLabels.Any())
                {
                    model.DynamicLabels.Remove(model.DynamicLabels.First());
                }
            });

            foreach (var dynamicLabel in model.DynamicLabels)
                dynamicTabPage.AddLabel(dynamicLabel);

            // add all other tab pages
            foreach (var caption in model.TabsList)
            {
                var tabpageComponent = childTabControl.AddTabPage(caption);
                tabpageComponent.AddLabel("This is " + caption);
            }

            grp.AddTable().AddColumn().AddTextBox("New Tab Prefix").Get(() => model.NewTabPrefix).Set(s => model.NewTabPrefix = s);

            var buttonsRow = grp.AddTable();
            buttonsRow.AddColumn().AddButton(@"Add new tab", () => { model.TabsList.Add(model.NewTabPrefix + " " + DemoClass.Random().Caption); });
            buttonsRow.AddColumn(ColumnWidth.ControlMargin);
            buttonsRow.AddColumn().AddButton(@"Delete selected tab", () =>
            {
                // Index 0 is the Dynamic page and is never deleted; selecting index 2, for
                // example, removes TabsList[1].
                if (childTabControl.SelectedIndex != null && childTabControl.SelectedIndex > 0)
                    model.TabsList.RemoveAt(childTabControl.SelectedIndex.Value - 1);
            }).Enabled(model.TabsList.Count > 0);
            buttonsRow.AddColumn(ColumnWidth.ControlMargin);
            // Enabled only with two or more tabs, which also keeps First() from running on an
            // empty list.
            buttonsRow.AddColumn().AddButton(@"Swap first and second tabs", () =>
            {
                ListUtil.MoveDown(model.TabsList, model.TabsList.First());
            }).Enabled(model.TabsList.Count > 1);
        }
    }
}
