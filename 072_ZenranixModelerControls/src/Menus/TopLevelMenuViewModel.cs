/*
 * Top-level menu view model, identified by a menu id and labelled with localizable text.
 */
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.Menus;

public class TopLevelMenuViewModel : MenuItemContainerViewModel, ITopLevelMenuViewModel
{
	public TopLevelMenuViewModel(string menuId, LocalizableString text)
	{
		MenuId = menuId;
		LocalizableText = text;
	}

	public string MenuId { get; }
}
