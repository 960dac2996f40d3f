/*
 * Puts a grid and a set of text boxes into the two panels of a split container: the grid goes in a
 * group box in the first panel, and seven getter-only text boxes go in the second. The grid's
 * items and its configuration come from a UIFrameworkControlsDemoGrid built once in the
 * constructor with the supplied dialogs service. That same grid helper is therefore reused across
 * every call to CollectControls.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.Test
{
    public class UIFrameworkControlsDemoSplitContainer : IComponentTest
    {
        private readonly UIFrameworkControlsDemoGrid grid;

        public UIFrameworkControlsDemoSplitContainer(IDialogs dialogs)
        {
            grid = new UIFrameworkControlsDemoGrid(dialogs);
        }

        public void CollectControls(IGroup grp)
        {
            var splitContainer = grp.AddSplitContainer();

            var topPartComponent = splitContainer.FirstPanel.AddGroupBox("Top");
            var bottomPartComponent = splitContainer.SecondPanel.AddGroupBox("Bottom");

            topPartComponent.AddLabel("Upper half");
            // Both the item source and the grid configuration are delegated to the helper, and the
            // grid is made resizable inside its panel.
            topPartComponent.AddGrid("Grid", () => grid.GridItems, config => grid.InitGrid(config, true))
                .Resizable(true);

            bottomPartComponent.AddLabel("Lower half");
            bottomPartComponent.AddTextBox("TB1")
                .Get(() => "Text");
            bottomPartComponent.AddTextBox("TB2")
                .Get(() => "Text");
            bottomPartComponent.AddTextBox("TB3")
                .Get(() => "Text");
            bottomPartComponent.AddTextBox("TB4")
                .Get(() => "Text");
            bottomPartComponent.AddTextBox("TB5")
                .Get(() => "Text");
            bottomPartComponent.AddTextBox("TB6")
                .Get(() => "Text");
            bottomPartComponent.AddTextBox("TB7")
                .Get(() => "Text");
        }
    }
}
