/*
 * Properties form for the title view, adding nothing to its conditional-visibility base form.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.Titles
{
    internal class TitleForm : ConditionallyVisibleWidgetForm<Title, TitleView>
    {
        public TitleForm(TitleView view)
            : base(view)
        {
        }
    }
}
