/*
 * Menu execute handler that reports each executed item, with its path and target context, as an
 * analytics event.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Menus;

[Service]
public class SendAnalyticsEventMenuItemExecuteHandler
	: IMenuItemExecuteHandler
{
	private readonly IAnalyticsEventManager analyticsEventManager;

	public SendAnalyticsEventMenuItemExecuteHandler(IAnalyticsEventManager analyticsEventManager)
	{
		this.analyticsEventManager = analyticsEventManager;
	}

	public void HandleItemExecuted(MenuItemModel item, IEnumerable<MenuItemModel> itemPath, object targetContext)
	{
		// Item texts in path order joined by slashes; for example, a path of File then Export
		// gives File/Export.
		var name = string.Join("/",
			itemPath.Select(static i => i.Text));

		// For a collection, the type names of its non-null elements joined by commas, so two Cube
		// objects give Cube, Cube; otherwise the single object's type name.
		var context = targetContext is not IEnumerable elements
			? GetContextName(targetContext)
			: string.Join(", ", elements.OfType<object>().Select(GetContextName));

		analyticsEventManager.SendEvent(() => 
			new ContextMenuActionAnalyticsEvent(name, context));
	}

	private static string GetContextName(object context) => context.GetType().Name;
}
